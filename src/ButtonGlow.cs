using UnityEngine;
using com.ixsarix.common;

public class ButtonGlow : MonoBehaviour {
    private void OnEnable()
    {
        // Snaps to transparent, then fades in and out every 0.75 s forever, one full pulse per 1.5
        // s.
        LeanTween.alpha(gameObject.GetRectTransform(), 0, 0);
        Glow();
    }

    void OnDisable()
    {
        
    }

    void Glow()
    {
        LeanTween.alpha(gameObject.GetRectTransform(), 1, 0.75f).setOnComplete(UnGlow);
    }

    void UnGlow()
    {
        LeanTween.alpha(gameObject.GetRectTransform(), 0, 0.75f).setOnComplete(Glow);
    }
}
