/*
 * Runs a word scramble. One of five words is picked, its letters are shuffled onto buttons, and
 * the player taps them in order to spell the word shown by a picture. Each LetterButton passes its
 * tap to SetAnswer, which disables the button and appends its letter; DeleteAnswer undoes the last
 * tap by re-enabling the button that held that slot. CheckAnswer costs a heart for each wrong
 * word. After a short delay, ShowResult awards one hint per heart left, or ends the game after
 * three misses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame2Script : MonoBehaviour
{
    /// <summary>
    /// These words are 4 to 6 letters long, and every one of those lengths has a layout below.
    /// </summary>
    string[] words ={ "Apple", "Book", "Fairy", "Flower", "Shoe" };
    List<string> answer = new List<string>();
    List<Button> arrButton = new List<Button>();
    string originalText = "apple";
    /// <summary>
    /// Each posN holds one anchored position per letter for an N-letter word, in rows of at most
    /// four that sit 100 units apart.
    /// </summary>
    Vector2[] pos3 = { new Vector2(-100, -150), new Vector2(0, -150), new Vector2(100, -150) };
    Vector2[] pos4 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150) };
    Vector2[] pos5 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                    new Vector2(0, -250) };
    Vector2[] pos6 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                     new Vector2(-50, -250), new Vector2(50, -250) };      
    Vector2[] pos7 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                     new Vector2(-100, -250), new Vector2(0, -250), new Vector2(100, -250) };
    Vector2[] pos8 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                    new Vector2(-150, -250), new Vector2(-50, -250), new Vector2(50, -250), new Vector2(150, -250) };
    Vector2[] pos9 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                    new Vector2(-100, -250), new Vector2(0, -250), new Vector2(100, -250),
                     new Vector2(-50, -350), new Vector2(50, -350)};
    Vector2[] pos10 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                    new Vector2(-150, -250), new Vector2(-50, -250), new Vector2(50, -250), new Vector2(150, -250),
                     new Vector2(-50, -350), new Vector2(50, -350)
    };
    Vector2[] pos11 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                    new Vector2(-150, -250), new Vector2(-50, -250), new Vector2(50, -250), new Vector2(150, -250),
                    new Vector2(-100, -350), new Vector2(0, -350), new Vector2(100, -350) };
    Vector2[] pos12 = { new Vector2(-150, -150), new Vector2(-50, -150), new Vector2(50, -150), new Vector2(150, -150),
                    new Vector2(-150, -250), new Vector2(-50, -250), new Vector2(50, -250), new Vector2(150, -250),
                    new Vector2(-150, -350), new Vector2(-50, -350), new Vector2(50, -350), new Vector2(150, -350)};
    [SerializeField] Text answerText;
    public Button checkButton;
    public GameObject heart1, heart2, heart3;
    Button letterButton;
    /// <summary>
    /// Hearts break from heart3 down to heart1, and the number left becomes the number of hints.
    /// </summary>
    int heartLeft = 3;
    //ui result
    public GameObject resultPanel, resultPopUp ,hint;

    public Text resultText;
    // Start is called before the first frame update
    void Start()
    {
        Scenes.FadeOut();
        letterButton = Resources.Load<Button>("Prefabs/LetterButton");
        GenerateButton();
        checkButton.interactable = false;
       SoundManager.PlayDubbing("voiceover/game/pleaseArrangeLettersBelow",1f,0);
    }
    void AddButton(Vector2 pos, string letter)
    {
        // Raises every button by 10 units, so (-150, -150) lands at (-150, -140).
        pos.y += 10;
        Button btn = Instantiate(letterButton,Vector3.zero,Quaternion.identity);
        btn.transform.SetParent(GameObject.Find("ButtonCanvas").transform);
        btn.GetComponent<RectTransform>().anchoredPosition = pos;
        btn.GetComponent<LetterButton>().buttonText.text = letter;
        LeanTween.scale(btn.GetComponent<RectTransform>(),Vector3.one,0);
        arrButton.Add(btn);
    }
    void GenerateButton()
    {
        int random = Random.Range(0, words.Length);
        originalText = words[random].ToLower();
        
        // The lowercased word doubles as the sprite name for the picture hint.
        hint.GetSpriteRenderer().sprite = Resources.Load<Sprite>("Graphics/Minigames/Hangman/"+originalText);

        char[] characters = originalText.ToCharArray();
        //randomize charachter
        for (int i = 0; i < characters.Length; i++)
        {
            char t = characters[i];
            // Swaps each letter with a random one from its own slot to the end, so every order of
            // the letters is equally likely.
            int random2 = Random.Range(i, characters.Length);
            characters[i] = characters[random2];
            characters[random2] = t;
        }

        // GetPosArray returns null for lengths outside 3 to 12; the shown words stay inside that
        // range.
        Vector2[] usePos = GetPosArray(characters.Length);
        //add 
        for (int i = 0; i < characters.Length; i++)
        {
            AddButton(usePos[i],characters[i].ToString().ToUpper());
        }
       
    }

    public void SetAnswer(Button selectedButton)
    {
        // A disabled button both blocks a second tap, through LetterButton, and counts as used in
        // AllButtonClicked.
        selectedButton.interactable = false;
        answer.Add(selectedButton.gameObject.GetComponent<LetterButton>().buttonText.text);
        string answerContext = string.Empty;
        for (int i = 0; i < answer.Count; i++)
        {
            answerContext += answer[i];
        }
        answerText.text = answerContext;


        // Records the 0-based slot of this letter in the answer so that DeleteAnswer can find the
        // button to restore.
        selectedButton.gameObject.GetComponent<LetterButton>().myIndex = answer.Count - 1;
        //check all clicked then active button "Check";
        if (AllButtonClicked())
        {
            checkButton.interactable = true;
        }
        else
        {
            checkButton.interactable = false;
        }
    }
    //delete st at anser list anhd set pos text again;
    public void DeleteAnswer()
    {
        if(answer.Count <= 0)
        {
            return;
        }
        SoundManager.PlaySFX(SoundManager.instance.pop,0.5f);
        // Only the last letter can be removed, so an answer unwinds in the reverse order of the
        // taps.
        answer.RemoveAt(answer.Count - 1);
        string answerContext = string.Empty;
        for (int i = 0; i < answer.Count; i++)
        {
            answerContext += answer[i];
        }
        answerText.text = answerContext;

        //deactivate "check" button
        checkButton.interactable = false;
        //active match letter that were deleted from the answer
        for (int i = 0; i < arrButton.Count; i++)
        {
            // After the removal, answer.Count equals the removed letter's slot. With "B" and "O"
            // entered, removing "O" leaves a count of 1, which matches the button recorded with
            // index 1.
            if (arrButton[i].GetComponent<LetterButton>().myIndex == answer.Count)
            {
                arrButton[i].GetComponent<Button>().interactable = true;
                // Resetting the index to 100 keeps this button from matching a later slot number.
                arrButton[i].GetComponent<LetterButton>().myIndex = 100;
                LeanTween.scale(arrButton[i].gameObject,new Vector3(0.5f,0.5f,1),0);
                LeanTween.scale(arrButton[i].gameObject,new Vector3(1,1,1),0.3f).setEaseOutBack();
                // Stops after one button, since each slot is recorded on exactly one letter.
                return;
            }
        }

    }
    public void CheckAnswer()
    {
        string an = string.Empty;
        for (int i = 0; i < answer.Count; i++)
        {
            an += answer[i];
        }
        // Comparing the upper-case forms ignores case; the button letters are upper case while the
        // stored word is lower case.
        if (an.ToUpper() == originalText.ToUpper())
        {
            Debug.Log("Right answer");
            hint.GetSpriteRenderer().sprite = Resources.Load<Sprite>("Graphics/Minigames/Hangman/"+originalText+"_Unlocked");
            LeanTween.scale(hint,new Vector3(0.5f,0.5f,1),0);
            LeanTween.scale(hint,Vector3.one,1.0f).setEaseOutBounce();
            
            // The result waits 1.5 seconds so the unlocked picture's bounce can play first.
            StartCoroutine(DelayResult(1.5f));
            EffectManager.AddStarsEffect(hint.transform.position,1.0f);
            SoundManager.PlaySFX(SoundManager.instance.longStars,0.5f);
        }
        else
        {
            // The first miss breaks heart3 and the second breaks heart2; any later miss breaks
            // heart1 and ends the game.
            if(heartLeft == 3)
            {
                heart3.GetComponent<Animator>().Play("break");
                heartLeft--;
                
            }
            else if(heartLeft == 2)
            {
                heart2.GetComponent<Animator>().Play("break");
                heartLeft--;
            }
            else
            {
                heart1.GetComponent<Animator>().Play("break");
                heartLeft--;
                Debug.Log("GameOver");

                // With heartLeft now 0, the result shows after half a second and awards nothing.
                StartCoroutine(DelayResult(0.5f,true));
            }
            SoundManager.PlaySFX(SoundManager.instance.failed,0.6f);

        }
    }

    /// <summary>
    /// True only when every letter button is disabled, which means every letter has been placed in
    /// the answer.
    /// </summary>
    bool AllButtonClicked()
    {
        int count = 0;
        for (int i = 0; i < arrButton.Count; i++)
        {
            if (!arrButton[i].GetComponent<Button>().interactable)
                count += 1;
        }
        if (count == arrButton.Count)
            return true;
        return false;
    }

    IEnumerator DelayResult(float delay , bool getNothing = false)
    {
        yield return new WaitForSeconds(delay);
        ShowResult(getNothing);
    }
    //result pop up ui
    void ShowResult(bool getNothing = false)
    {
        resultPopUp.GetComponent<RectTransform>().localScale = Vector2.zero;
        resultPanel.SetActive(true);
        LeanTween.scale(resultPopUp,new Vector3(1,1,1),0.6f).setEaseOutBounce();
        SoundManager.PlaySFX(SoundManager.instance.swhoops,0.5f);

        // Game over forces heartLeft to 0 and writes nothing to Reg or GameData.
        if(getNothing)
        {
            heartLeft = 0;
            resultText.text = "GAME OVER!\nSorry, you got nothing";
        }
        else
        {
            // One wrong try leaves two hearts, so two hints are stored for the current story and
            // saved.
            resultText.text = "CONGRATULATION!\nYou just unlocked "+heartLeft+" hints";
            Reg.hintCount = heartLeft;
            Reg.unlockedHints[Story.currentStory] = Reg.hintCount;
            GameData.Save();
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


    //get list of pos of each letter accourding to number of word
    Vector2[] GetPosArray(int num)
    {
        if (num == 3)
            return pos3;
        if (num == 4)
            return pos4;
        if (num == 5)
            return pos5;
        if (num == 6)
            return pos6;
        if (num == 7)
            return pos7;
        if (num == 8)
            return pos8;
        if (num == 9)
            return pos9;
        if (num == 10)
            return pos10;
        if (num == 11)
            return pos11;
        if (num == 12)
            return pos12;
        return null;
    }

}
