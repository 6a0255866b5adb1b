/*
 * Dialog whose background pops in from zero scale over 0.3 s on Awake. CloseDialog shrinks it,
 * plays sounds, and destroys the object once the shrink completes.
 */
using UnityEngine;

public class UncompleteDressDialog : MonoBehaviour
{

    public RectTransform bgImage;


    void Awake()
    {

        bgImage.localScale = Vector3.zero;
        LeanTween.scale (bgImage, Vector3.one, 0.3f).setEaseOutBack ();


    }

    public void CloseDialog()
    {

        LeanTween.scale(bgImage, Vector3.zero, 0.3f).setEaseInBack().setOnComplete(DestroyThis);

        SoundManager.PlaySFX(SoundManager.instance.swhoops, .3f);
        SoundManager.PlayButtonClick();
    }

    void DestroyThis()
    {

        Destroy(gameObject);
    }
}
