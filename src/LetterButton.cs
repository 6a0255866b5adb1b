/*
 * Hands a tap on a letter to the MiniGame2Script on the "Scripts" object, and ignores taps while
 * the button is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class LetterButton : MonoBehaviour
{
    public Text buttonText;
    MiniGame2Script gameScript;
    /// <summary>
    /// Holds this letter's slot in the answer; 100 marks a letter that is not placed.
    /// </summary>
    public int myIndex = 100;
    // Start is called before the first frame update
    void Start()
    {
        gameScript = GameObject.Find("Scripts").GetComponent<MiniGame2Script>();
    }

    public void OnButtonClick()
    {
        if(!gameObject.GetComponent<Button>().interactable)
        {
            return;
        }
        SoundManager.PlaySFX(SoundManager.instance.cring,0.5f);
        gameScript.SetAnswer(gameObject.GetComponent<Button>());

    }
}
