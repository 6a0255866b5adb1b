/*
 * Dialog closed by DestroyGameObject, which plays a click and destroys it.
 */
using UnityEngine;

public class ScreenshotCompleteDialog : MonoBehaviour
{
    public void DestroyThis()
    {

    }

    public void DestroyGameObject()
    {

        SoundManager.PlayButtonClick();
        Destroy(this.gameObject);

    }
}
