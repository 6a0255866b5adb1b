/*
 * Popup that pops in with a 0.4 s ease-out-back scale and a whoosh. On Hide it stops voiceover,
 * shrinks with ease-in-back, and destroys itself when that tween completes.
 */
using UnityEngine;

public class FinishOtherStories : MonoBehaviour
{
    [SerializeField]
    RectTransform bg;
    // Start is called before the first frame update
    void Start()
    {
        bg.localScale = Vector3.zero;
        LeanTween.scale(bg, Vector3.one, 0.4f).setEaseOutBack();

        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);
    }

    public void Hide()
    {

        SoundManager.PlayButtonClick();
        SoundManager.StopDubbing();
        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);
        LeanTween.scale(bg, Vector3.zero, 0.4f).setEaseInBack().setOnComplete(PanelClosed);
    }
    void PanelClosed()
    {
        Destroy(gameObject);
    }
}
