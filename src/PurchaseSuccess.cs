/*
 * Purchase confirmation popup whose text and close behavior depend on the code set through
 * SetText.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseSuccess : MonoBehaviour
{
    [SerializeField]
    RectTransform bg;
    [SerializeField]
    Text popUpText;
    int code;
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
    /// <summary>
    /// Code 1 loads BookScene after the shrink tween; any other code only destroys the popup.
    /// </summary>
    void PanelClosed()
    {
        if(code == 1)
        {
            Scenes.instance.Goto("BookScene");
        }
        Destroy(gameObject);
    }
    /// <summary>
    /// Code 1 shows the generic success text, and every other code shows the ad-removal text.
    /// Without a SetText call, code stays 0 and the text stays as authored.
    /// </summary>
    public void SetText(int _code)
    {
        code = _code;
        if (code == 1)
        {


            popUpText.text = "PURCHASE\nSUCCESS";

        }
        else
        {        
        popUpText.text = "PURCHASE SUCCESS\nYou just removed ads from the\ngame";

        }

    }
}
