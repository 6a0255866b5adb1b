using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// One memory card; it shows its picture, flips to blank, and reports to MiniGame1Script when
/// tapped open.
/// </summary>
public class Card : MonoBehaviour
{
    [HideInInspector]
    public bool opened = false;
    [HideInInspector]
    public int num;
    [HideInInspector]
    public Sprite originalSprite;
    [HideInInspector]
    public Sprite blankSprite;
    [HideInInspector]
    public MiniGame1Script gameScript;
    bool flippedDown = false;

    public void SetOriginalSprite(Sprite os)
    {
        //set picture for specific card
        gameObject.GetSpriteRenderer().sprite = os;
        originalSprite = os;
    }
    public void SetBlankSprite(Sprite bs)
    {
        //assign sprite for UnFlip pos
        gameObject.GetSpriteRenderer().sprite = bs;
        blankSprite = bs;
    }
    //other method wrap sprite change;
    private void SetSprite(Sprite spr)
    {
        gameObject.GetSpriteRenderer().sprite = spr;
    }
    private void OnMouseDown() {

        //prevent click through UI
        if(EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }
        //nt allowed to tap
        if(!gameScript.allowTap)
        {
            return;
        }
        //card had been opend
        if(opened)
        {
            return;
        }

        // A card can only be opened after its first flip down, so taps during the opening preview
        // do nothing.
        if(flippedDown)
        {
           FlipUp();
        }
    }
    public void FlipDown()
    {
        //do animation
        LeanTween.scaleX(gameObject,0.01f,0.15f).setOnComplete(CompleteFlipDown).setEaseInBack();
        flippedDown = true;
    }
    //anim flip down completed , change to unFlipped sprite and pop up
    void CompleteFlipDown()
    {
        SetSprite(blankSprite);
        LeanTween.scaleX(gameObject,1f,0.15f).setEaseOutBack();
    }
    public void FlipUp()
    {
        // Set before the animation so a second tap during the flip is ignored.
        opened = true;
        //do animation
        LeanTween.scaleX(gameObject,0.01f,0.15f).setOnComplete(CompleteFliUp).setEaseInBack();
        // Reported at once, not after the animation, so a pair is judged without waiting for the
        // flip.
        gameScript.AddActiveCard(gameObject);
        SoundManager.PlaySFX(SoundManager.instance.puttingStuff,1);
    }
    //anim flip up completed , change to original sprite and pop up
    void CompleteFliUp()
    {
        SetSprite(originalSprite);
        LeanTween.scaleX(gameObject,1,0.15f).setEaseOutBack();
        flippedDown = false;
    }
}
