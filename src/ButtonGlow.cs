using UnityEngine;
using com.ixsarix.common;

public class ButtonGlow : MonoBehaviour {
    LTDescr glow;

    private void OnEnable()
    {
        // Snaps to transparent, then fades in and out every 0.75 s while enabled, one full pulse per
        // 1.5 s.
        LeanTween.alpha(gameObject.GetRectTransform(), 0, 0);
        Glow();
    }

    void OnDisable()
    {
        // OnEnable starts the pulse again, so only one runs at a time.
        LeanTween.cancel(glow.id);
    }

    void Glow()
    {
        glow = LeanTween.alpha(gameObject.GetRectTransform(), 1, 0.75f).setOnComplete(UnGlow);
    }

    void UnGlow()
    {
        glow = LeanTween.alpha(gameObject.GetRectTransform(), 0, 0.75f).setOnComplete(Glow);
    }
}
