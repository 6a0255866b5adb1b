/*
 * Runs a stacking round. Books drop into one of three lanes at fixed frame intervals, and
 * releasing a mouse press on either half of the view shifts the character and the carried stack
 * one lane. Each book added to the stack is compared by sprite name with firstBook to keep a live
 * count. Spawning and the 30-second countdown only run once MakeGameStart or DestroyInstruction
 * enables needToAddBook. The round ends at ten stacked books or at timeout, and GenerateScore
 * turns the matches into up to three hints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MiniGame6Script : MonoBehaviour {
  public GameObject chara;
  public GameObject firstBook;
  public GameObject topDestroyer;
  /// <summary>
  /// Books landed on the stack, in landing order; its count sets sorting orders and ends the round
  /// at ten.
  /// </summary>
  public List<GameObject> mountedBooks = new List<GameObject>();

  float gap = 2f;
  /// <summary>
  /// Lane index, kept within -1..1 by OnMouseUp.
  /// </summary>
  int bodyPos;

  bool needToAddBook;
  /// <summary>
  /// Counted in frames, not seconds: a new book every 80 Update calls, about 1.3 s at 60 fps.
  /// </summary>
  int originalTimer = 80;
  int timer = 80;

  public GameObject resultPanel;
  public RectTransform resultBg;
  public Text resultText;
  public Text targetText;

  bool allowUpdateTimer = true;
  /// <summary>
  /// Starts at 31 so the first truncated value shown is 30.
  /// </summary>
  float gameTimer = 31f;
  public Text timerText;
  int gameTimerInt;

  /// <summary>
  /// Lets GenerateScore run only once, since both the timeout and the tenth book call it.
  /// </summary>
  bool scoreGenerated = false;

  /// <summary>
  /// Live display count starting at 1; GenerateScore does its own recount.
  /// </summary>
  int correctBook = 1;

  public int rightBookCode = 1;

  bool needTutorial = true;
  [SerializeField] Image book1, book2, book3, book4;
  [SerializeField] GameObject instructionPanel;

  void Start() {
    Scenes.FadeOut();

    SoundManager.PlayDubbing("voiceover/game/stackTheFallingBooks");

  }

  void Update() {
    UpdateTimer();

    if (!needToAddBook) {
      return;
    }
    // Spawning stops as soon as the end of the round clears needToAddBook.
    timer--;

    if (timer <= 0) {
      AddFallingBook();
      timer = originalTimer;
    }
  }

  void UpdateTimer() {
    // The countdown is tied to spawning, so it stays frozen until the game starts.
    if (!needToAddBook) {
      return;
    }
    // If timer shouldn't update
    if (!allowUpdateTimer) {
      return;
    }
    gameTimer -= Time.deltaTime;

    // If gametimer ended
    if (gameTimer <= 0) {
      // Stop timer
      allowUpdateTimer = false;
      // Stop generating book
      needToAddBook = false;
      gameTimer = 0;
      // Show book -destroyer
      topDestroyer.SetActive(true);
      GenerateScore();
    }


    // Still runs on the final frame, so the clock ends showing 0.
    gameTimerInt = (int)gameTimer;
    timerText.text = gameTimerInt.ToTimeFormat();

  }

  void AddFallingBook() {
    // Range(-1, 2) gives -1, 0 or 1, and doubling gives x -2, 0 or 2, matching the three lanes at
    // gap 2.
    int rand = Random.Range(-1, 2) * 2;
    GameObject go = Resources.Load<GameObject>("Prefabs/FallingBook");
    go.GetComponent<FallingBook>().mounted = false;
    go.GetComponent<FallingBook>().firtBook = false;
    // Kept ten above the stack size so the falling book draws in front of every stacked one.
    go.GetSpriteRenderer().sortingOrder = mountedBooks.Count + 10;

    Vector3 pos = new Vector3(rand, 10f, -1);
    Instantiate(go, pos, Quaternion.identity);




  }

  public void AddToMountedBook(GameObject book) {
    mountedBooks.Add(book);

    // Set sprite layer
    mountedBooks[mountedBooks.Count - 1].GetSpriteRenderer().sortingOrder = mountedBooks.Count - 1;

    // Check right book
    if (book != firstBook && book.GetSpriteRenderer().sprite.name == firstBook.GetSpriteRenderer().sprite.name) {
      correctBook++;
      targetText.text = correctBook + "/10";
    }

    // The tenth stacked book ends the round just as the timeout does.
    if (mountedBooks.Count == 10) {
      // Its latest book
      // Limit book keep generating
      needToAddBook = false;

      // Allow to genrate book destroyer
      topDestroyer.SetActive(true);

      GenerateScore();

    }



  }

  void GenerateScore() {
    if (scoreGenerated) {
      return;
    }
    scoreGenerated = true;
    // A local recount over the whole stack, which includes firstBook if it is in the list.
    int correctBook = 0;
    for (int i = 0; i < mountedBooks.Count; i++) {
      if (mountedBooks[i].GetSpriteRenderer().sprite.name == firstBook.GetSpriteRenderer().sprite.name) {
        correctBook++;
      }
    }

    int rewardPoint = (correctBook - 1) / 3;

    #region Generate score & Show result
    Reg.hintCount = rewardPoint;
    // Shrinks the result box to zero at once; ShowPopUp grows it back after one second.
    LeanTween.scale(resultBg, Vector3.zero, 0f);
    StartCoroutine(ShowPopUp());

    string result = string.Empty;

    // Generate reward point for each correct book amount
    if (correctBook >= 9) {
      rewardPoint = 3;
      result = "PERFECT!\nYou just unlocked 3 hints";
    }
    else if (correctBook >= 5) {
      rewardPoint = 2;
      result = "GREAT!\nYou just unlocked 2 hints";
    }
    else if (correctBook >= 2) {
      rewardPoint = 1;
      result = "GOOD!\nYou just unlocked 1 hint";
    }
    else {
      // Fewer than two matches shows game over and returns before the sound and the save, so no
      // hints are stored.
      rewardPoint = 0;
      result = "GAME OVER!\nSorry you got nothing";
      resultText.text = result;
      return;
    }
    resultText.text = result;
    SoundManager.PlaySFXDelay(SoundManager.instance.longStars, 1f, 0.5f);

    // Save data
    Reg.unlockedHints[Story.currentStory] = rewardPoint;
    GameData.Save();

    #endregion

  }

  IEnumerator ShowPopUp() {
    yield return new WaitForSeconds(1f);
    resultPanel.SetActive(true);
    LeanTween.scale(resultBg, Vector3.one, 0.7f).setEaseOutBounce();
  }

  // Keep detect mouse up and check pos to moving character
  void OnMouseUp() {
    // A release over a UI element is ignored, so button taps don't move the character.
    if (EventSystem.current.IsPointerOverGameObject()) {
      return;
    }

    Vector2 mouse = Input.mousePosition;
    // Only the sign of the world x matters: below 0 moves left, anything else moves right.
    mouse = Camera.main.ScreenToWorldPoint(mouse);

    // Left
    if (mouse.x < 0) {
      // Checking if can move left
      if (bodyPos > -1) {
        bodyPos--;
        LeanTween.moveLocalX(chara, chara.transform.position.x - gap, 0.15f).setEaseOutBack();
        // Sends every stacked book to the same target x so the stack moves with the character.
        MoveBooks(chara.transform.position.x - gap);
        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.2f);
      }
    }

    // Right
    else {
      // Checking if can move right
      if (bodyPos < 1) {
        bodyPos++;
        LeanTween.moveLocalX(chara, chara.transform.position.x + gap, 0.15f).setEaseOutBack();
        MoveBooks(chara.transform.position.x + gap);
        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.2f);
      }
    }
  }

  void MoveBooks(float pos) {
    for (int i = 0; i < mountedBooks.Count; i++) {
      LeanTween.moveLocalX(mountedBooks[i], pos, 0.15f).setEaseOutBack();
    }

  }

  // Go to next scene
  public void GotoNextScene() {
    SoundManager.PlayButtonClick();
    try {
      Scenes.instance.Goto("BookScene");
    }
    catch (System.Exception) {
      // In case no Scenes instance appear, load the scene by this way
      SceneManager.LoadScene("BookScene");
    }
  }

  /// <summary>
  /// All four images get the BookTower sprite numbered rightBookCode, showing which book to
  /// collect.
  /// </summary>
  public void ShowInstuction() {
    instructionPanel.SetActive(true);
    // Assign sprite
    Sprite sprite = Resources.Load<Sprite>("Graphics/Minigames/BookTower/Book" + rightBookCode);
    book1.sprite = sprite;
    book2.sprite = sprite;
    book3.sprite = sprite;
    book4.sprite = sprite;
  }

  public void DestroyInstruction() {
    SoundManager.PlayButtonClick();

    Destroy(instructionPanel);
    // With needTutorial set, spawning is not enabled here; it starts only when MakeGameStart runs.
    if (needTutorial) {
      // Instantiate tutorial panel
      GameObject go = Resources.Load<GameObject>("Prefabs/ui/Game3TutorialHand");
      Instantiate(go);
    }
    else {
      // Allow to genrate book
      needToAddBook = true;
    }
  }

  public void MakeGameStart() {
    Debug.Log("Start Game 6");
    // Enabling needToAddBook starts both spawning and the countdown.
    needToAddBook = true;
  }
}
