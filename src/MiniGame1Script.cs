/*
 * Runs a memory game of twelve cards in six pairs, laid out in a three-by-four grid. The cards
 * show their pictures for about nine seconds and then flip down one after another. Only when the
 * last card has flipped does the 30-second timer start and tapping become allowed. Each Card
 * reports its flip through AddActiveCard, and two open cards either score as a pair or flip back
 * after a short pause. The result opens once, either when all six pairs are found or when time
 * runs out, and stores half the score as hints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame1Script : MonoBehaviour
{
    /// <summary>
    /// Card checks this before it accepts a tap; it stays false during the preview and while two
    /// open cards are being resolved.
    /// </summary>
    [HideInInspector]
    public bool allowTap = false;
    [HideInInspector]
    public bool isChecking2Card = false;
    bool allowUpdateTime;
    bool resultOpened = false;
    List<int> randomNum = new List<int>();
    //contain gameobject "Card"
    List<GameObject> cardArray = new List<GameObject>();
    //contain card that are flipped micely after user tap on the card (contain 2 card is true , contain 1 card is user has tap on only one card)
    [HideInInspector]
    public List<GameObject> activeCards = new List<GameObject>();
    //time counter
    float originalTimer = 30;
    /// <summary>
    /// Counts down in seconds from 30, starting once the last card has flipped down.
    /// </summary>
    float timer = 30;
    int score = 0;

    //const num;
    int cardCount = 12;
    int maxColumn = 3;
    float cardGap = 2.15f;
    //ui result
    public RectTransform resultMainPanel, resultTextBG;
    public Text resultText;
    //ui score timer
    public Text scoreText, timerText;
    // Start is called before the first frame update
    void Start()
    {
        Scenes.FadeOut();
        SetRandomNum();
        GanerateCards();
        FlipAllCard();
       SoundManager.PlayDubbing("voiceover/game/rememberPictureInBox",1f,0);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTimer();
    }
    void UpdateTimer()
    {
        if(!allowUpdateTime)
        {
            return;
        }
        timer -= Time.deltaTime;
        // The cast truncates, so 0.9 seconds left already counts as 0 and ends the game.
        int curTime = (int)timer;
        if(curTime <= 0)
        {
            curTime = 0;
            allowUpdateTime = false;
            ShowResult();
            //GameOver
        }
        timerText.text = curTime.ToTimeFormat();
        
    }
    //generate random number list
    void SetRandomNum()
    {
        List<int> initialNum = new List<int>();
        for (int i = 1; i <= cardCount; i++)
        {
            // Integer division gives 1,1,2,2,...,6,6, so each picture number appears on exactly
            // two cards.
            initialNum.Add((i + 1)/2);

        }
        for(int i = 0; i < initialNum.Count; i++)
        {
            int t = initialNum[i];
            // Swaps each slot with a random slot from itself to the end, a Fisher-Yates shuffle,
            // then copies the settled value into randomNum.
            int random = Random.Range(i,initialNum.Count);
            initialNum[i] = initialNum[random];
            initialNum[random] = t;
            randomNum.Add(initialNum[i]);
        }
    }
    void GanerateCards()
    {


        GameObject obToLoad = Resources.Load<GameObject>("Prefabs/Card");
        //calc spawn pos
        int column = 1;
        // Integer division makes maxColumn / 2 equal 1. With a 2.15 gap, the columns sit at x
        // -2.15, 0 and 2.15, and the rows at y 2, -0.15, -2.3 and -4.45.
        float xPos = -cardGap * (maxColumn / 2);
        float startXPos = xPos;
        float yPos = 2f;

        for(int i = 1; i <= cardCount; i++)
        {
            //reset pos;
            if(column > maxColumn)
            {
                column = 1;
                yPos -= cardGap;
                xPos = startXPos;
            }
            //spawn card
            {
                //set num for card ;
                obToLoad.GetComponent<Card>().num = randomNum[i-1];
                //set blankSprite
                obToLoad.GetComponent<Card>().SetBlankSprite(Resources.Load<Sprite>("Graphics/Minigames/MemoryGame/blankCard"));
                //set orginalSprite;
                obToLoad.GetComponent<Card>().SetOriginalSprite(Resources.Load<Sprite>("Graphics/Minigames/MemoryGame/card"+obToLoad.GetComponent<Card>().num));
                // These values are written onto the loaded prefab just before it is copied, so
                // each copy carries the number, sprites and manager set in this pass.
                obToLoad.GetComponent<Card>().gameScript = GetComponent<MiniGame1Script>();
                GameObject obj = Instantiate(obToLoad,new Vector3(xPos,yPos,0),Quaternion.identity);
                cardArray.Add(obj);
            }
            column++;
            xPos += cardGap;
        }
    }
    //anim at have started only , then allow user to tap on it
    void FlipAllCard()
    {
        //gap between each card's delay time
        float timeGap = 0.05f;
        //card flip down anim after 9 seconds
        float timeDelay = 9f;
        for(int i = 0; i < cardArray.Count; i++)
        {
            GameObject go = cardArray[i];
            // Delays grow by 0.05 per card from 9, so the twelfth card flips at 9.55 seconds, and
            // only its coroutine starts the timer and allows taps.
            if(i == cardArray.Count - 1)
            {
                StartCoroutine(FlipCardDown(go,timeDelay,true));
            }
            else
            {
                StartCoroutine(FlipCardDown(go,timeDelay));
            }
            timeDelay += timeGap;
        }
    }
    //flip down a single card after a few second delay;
    IEnumerator FlipCardDown(GameObject go, float delayTime , bool last = false)
    {
        yield return new WaitForSeconds(delayTime);
        go.GetComponent<Card>().FlipDown();
        if(last)
        {
            allowUpdateTime = true;
            allowTap = true;
        }
    } 

    //card tell manager that they had been flipped
    public void AddActiveCard(GameObject go)
    {
        activeCards.Add(go);
        // Blocking taps once two cards are open keeps a third card from opening before the pair is
        // resolved.
        if(activeCards.Count == 2)
        {
            allowTap = false;
            if(activeCards[0].GetComponent<Card>().num == activeCards[1].GetComponent<Card>().num)
            {
                score += 1;
                // Matched cards stay face up because Card.opened remains true; the reset only
                // empties the list.
                StartCoroutine(ResetActiveCards());
                EffectManager.AddStarsEffect(activeCards[0].transform.position,1);
                EffectManager.AddStarsEffect(activeCards[1].transform.position,1);
                SoundManager.PlaySFX(SoundManager.instance.changeClothes,0.7f);
            }
            else
            {
                StartCoroutine(ResetActiveCards(true));
                
            }
        }

    }
    IEnumerator ResetActiveCards(bool needToBeFlippedDown = false)
    {
        // The 0.6-second wait lets the second picture be seen. Mismatched cards are then flipped
        // back with opened cleared, so they can be tapped again.
        yield return new WaitForSeconds(0.6f);
        for (int i = activeCards.Count - 1 ; i >= 0; i--)
        {
            if(needToBeFlippedDown)
            {
                activeCards[i].GetComponent<Card>().opened = false;
                activeCards[i].GetComponent<Card>().FlipDown();
            }
            activeCards.Remove(activeCards[i]);
        }
        //reset list activeCards;
        activeCards = new List<GameObject>();
        //allow tap
        allowTap = true;
        scoreText.text = score + "/6";
        // Six pairs fill the whole board, so the game ends here before the timer runs out.
        if(score == 6)
        {
            ShowResult();
        }
    }
    public void GotoNextScene()
    {
        SoundManager.PlayButtonClick();
        // Falls back to loading the scene directly if the Scenes helper throws.
        try
        {
            Scenes.instance.Goto("BookScene");
        }
        catch(System.Exception e)
        {
            SceneManager.LoadScene("BookScene");
        }
    }
    void ShowResult()
    {
        // Both the timer and a full score reach this method, so the flag keeps the panel from
        // opening twice.
        if(resultOpened)
        {
            return;
        }
        resultOpened = true;
        allowUpdateTime = false;
        resultMainPanel.gameObject.SetActive(true);
        LeanTween.scale(resultTextBG,new Vector3(0.01f,0.01f,1),0f);
        LeanTween.scale(resultTextBG,new Vector3(1,1,1),1).setEaseOutBounce();
        SoundManager.PlaySFX(SoundManager.instance.swhoops,0.5f);

        float solvedPercent = (float)score/6 * 100;
        Debug.Log("solved "+solvedPercent+"%");
        // Hints are half the pairs, rounded down: 5 pairs give 2 hints, and a single pair gives 0
        // and the game-over text.
        int hint = score / 2;
        if(hint == 0)
        {
            resultText.text = "GAME OVER!\nSorry you got nothing";
        }
        else
        {
            resultText.text = "CONGRATULATION!\nYou just unlocked "+hint+" hints";
            SoundManager.PlaySFX(SoundManager.instance.longStars,.5f);
            EffectManager.AddStarsUIEffect(Vector3.zero,1);
            
        }
        // The hint count is saved for the current story in every outcome, including zero.
        Reg.hintCount = hint;
        Reg.unlockedHints[Story.currentStory] = Reg.hintCount;
        GameData.Save();

    }

}
