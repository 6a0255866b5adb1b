/*
 * Transient message that shows for 1.5 s, fades its panel's alpha to 0 over 0.4 s, and destroys
 * itself as the fade ends, 1.9 s after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopUpMessage : MonoBehaviour
{
    [SerializeField]
    RectTransform popUp;
    [SerializeField]
    Text messageText;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(HoldPopUp(1.5f));
    }

    IEnumerator HoldPopUp(float delay)
    {

        yield return new WaitForSeconds(delay);
        FadeOut();
    }
    void FadeOut()
    {

        LeanTween.alpha(popUp, 0, 0.4f);
        Destroy(gameObject, 0.4f);
    }
    public void SetMessage(string msg)
    {
        messageText.text = msg;
    }
}
