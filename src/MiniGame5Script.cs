/*
 * Runs a 4×4 sliding puzzle. Fifteen shuffled pieces fill the grid and the last cell is left
 * empty. CheckGrid, given a world position, slides the piece there into an adjacent empty cell.
 * Only four pieces carry the picture quarters p1–p4 of a randomly chosen set; the rest are blank,
 * and the round is won when those four sit in the central 2×2 block in order. puzlePieces mirrors
 * the layout as [column][row], and GetGridPos and ConvertToPos translate between it and world
 * positions. A 120-second countdown ends the round as a loss, while a win turns the seconds left
 * into one to three hints, saved per story.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGame5Script : MonoBehaviour {
  /// <summary>
  /// Running cursor used only while GeneratePuzzlePieces lays out the grid.
  /// </summary>
  int column, row;
  // Distance between each puzzle piece
  float gap = 1.18f;
  // Starting piece position
  float firstX = -1.75f;
  float firstY = -0.26f;
  // Used to calcultate the grid
  int dimension = 4;
  // All box amount in the game
  int boxCount = 15;

  // The grid
  GameObject[][] puzlePieces = new GameObject[4][];
  public GameObject example;

  List<int> numList = new List<int>();

  bool gameOver;

  void Start() {
    Scenes.FadeOut();

    // Assign box number randomly
    SetRandomNumber();
    // Must follow SetRandomNumber, since the layout reads the shuffled numList.
    GeneratePuzzlePieces();

  }

  void GeneratePuzzlePieces() {
    // Set random number for sprite used
    int rand = Random.Range(1, 6);
    example.GetSpriteRenderer().sprite = Resources.Load<Sprite>("Graphics/MiniGames/BoxPuzzle/Set" + rand + "/example");

    // Set null for all puzzle
    for (int y = 0; y < dimension; y++) {
      puzlePieces[y] = new GameObject[dimension];
      for (int x = 0; x < dimension; x++) {
        puzlePieces[y][x] = null;
      }
    }

    GameObject go = Resources.Load<GameObject>("Prefabs/PuzzleBase");
    Sprite sprite;

    float resetX = firstX;
    float resetY = firstY;
    // Create grid
    for (int i = 1; i <= boxCount; i++) {
      // Only create puzzke piece with p1-p4 (sprite file have p1-p4)
      if (numList[i - 1] <= 4) {
        // Numbers 1–4 get picture quarters and 5–15 get the blank base, so only four pieces matter
        // for winning.
        sprite = Resources.Load<Sprite>("Graphics/MiniGames/BoxPuzzle/Set" + rand + "/p" + numList[i - 1]);
      }
      else {// Load blank puzzle
        sprite = Resources.Load<Sprite>("Graphics/MiniGames/BoxPuzzle/PuzzleBase");
      }
      // Change sprite
      go.GetSpriteRenderer().sprite = sprite;

      // Reset X
      if (column > dimension - 1) {
        resetX = firstX;
        resetY -= gap;
        column = 0;
        row++;
      }
      // Set puzzle pie num
      go.GetComponent<PuzzleBase>().puzzleNum = numList[i - 1];
      GameObject puzzle = Instantiate(go, new Vector3(resetX, resetY, 1f), Quaternion.identity);
      // Assign it to grid array
      puzlePieces[column][row] = puzzle;

      resetX += gap;
      column++;
    }
  }

  void SetRandomNumber() {
    // Assign 1-15
    for (int i = 0; i < boxCount; i++) {
      numList.Add(i + 1);
    }
    // Mix the number randomly
    for (int i = 0; i < numList.Count; i++) {
      int temp = numList[i];
      int rnd = Random.Range(i, numList.Count);
      numList[i] = numList[rnd];
      numList[rnd] = temp;
    }
  }


  Vector2 GetGridPos(Vector3 pos) {
    // Inverse of the layout: column = floor(x / gap) + 2, row = -floor(y / gap) - 1. For (-1.75,
    // -0.26) that gives floor(-1.48) + 2 = 0 and -floor(-0.22) - 1 = 0, cell [0][0]; for (1.79,
    // -3.80) it gives 1 + 2 = 3 and 4 - 1 = 3.
    return new Vector2(Mathf.FloorToInt(pos.x / gap) + 2, -Mathf.FloorToInt(pos.y / gap) - 1);
  }

  Vector2 ConvertToPos(Vector2 pos) {
    // Gives column c the x of column c - 1 and row r its own y: x = firstX + (c - 1) * gap, y =
    // firstY - r * gap. For (3, 1) that is 0.61, -1.44, the centre of cell [2][1].
    Vector2 ret = pos;
    ret.x -= 1;
    ret.y *= -1;

    ret.x = firstX + ret.x * gap;
    ret.y = firstY + ret.y * gap;


    return ret;
  }

  public void CheckGrid(Vector3 pos) {
    if (gameOver) {
      return;
    }
    // Neighbours are tried in the order row - 1, row + 1, column + 1, column - 1, and the first
    // empty one wins; positions outside the 4×4 grid match none.
    Vector2 getGrid = GetGridPos(pos);

    int currPosX = (int)getGrid.x;
    int currPosY = (int)getGrid.y;

    bool move_down = false;
    bool move_up = false;
    bool move_right = false;
    bool move_left = false;


    // If position is avaiable in upper side
    if (currPosX >= 0 && currPosX <= dimension - 1 && currPosY >= 1 && currPosY <= dimension - 1 &&
        puzlePieces[currPosX][currPosY - 1] == null) {
      move_down = true;
    }
    // If position is avaiable in lower side
    else if (currPosX >= 0 && currPosX <= dimension - 1 && currPosY >= 0 && currPosY < dimension - 1 &&
    puzlePieces[currPosX][currPosY + 1] == null) {
      move_up = true;
    }
    // If position is avaiable in right side
    else if (currPosX >= 0 && currPosX < dimension - 1 && currPosY >= 0 && currPosY <= dimension - 1 &&
    puzlePieces[currPosX + 1][currPosY] == null) {
      move_right = true;
    }
    // If position is avaiable in left side
    else if (currPosX >= 1 && currPosX <= dimension - 1 && currPosY >= 0 && currPosY <= dimension - 1 &&
      puzlePieces[currPosX - 1][currPosY] == null) {
      move_left = true;
    }



    // Row - 1 lies above on screen; ConvertToPos's x is one column off here, but only its y is
    // used.
    if (move_down) {

      Vector2 moveTo = ConvertToPos(new Vector2(currPosX, currPosY - 1));

      // Moving object
      LeanTween.moveY(puzlePieces[currPosX][currPosY], moveTo.y, 0.1f);
      // Assigning changes
      puzlePieces[currPosX][currPosY - 1] = puzlePieces[currPosX][currPosY];
      puzlePieces[currPosX][currPosY] = null;
    }
    else if (move_up) {

      Vector2 moveTo = ConvertToPos(new Vector2(currPosX, currPosY + 1));
      LeanTween.moveY(puzlePieces[currPosX][currPosY], moveTo.y, 0.1f);

      puzlePieces[currPosX][currPosY + 1] = puzlePieces[currPosX][currPosY];
      puzlePieces[currPosX][currPosY] = null;
    }
    else if (move_right) {

      // Passes column + 2 because ConvertToPos subtracts one, which yields column + 1's x; the
      // left case passes the current column for the same reason.
      Vector2 moveTo = ConvertToPos(new Vector2(currPosX + 2, currPosY));
      LeanTween.moveX(puzlePieces[currPosX][currPosY], moveTo.x, 0.1f);

      puzlePieces[currPosX + 1][currPosY] = puzlePieces[currPosX][currPosY];
      puzlePieces[currPosX][currPosY] = null;
    }
    else if (move_left) {

      Vector2 moveTo = ConvertToPos(new Vector2(currPosX, currPosY));
      LeanTween.moveX(puzlePieces[currPosX][currPosY], moveTo.x, 0.1f);

      puzlePieces[currPosX - 1][currPosY] = puzlePieces[currPosX][currPosY];
      puzlePieces[currPosX][currPosY] = null;
    }
    else {
      Debug.Log("Impossible to move");
      return;
    }

    // Check puzzle then stop if its all right
    CheckPuzzle();
  }

  void CheckPuzzle() {

    // Played before the check, so it sounds on every slide.
    SoundManager.PlaySFX(SoundManager.instance.puttingStuff);
    int winCount = 0;

    // Count correct picce
    if (puzlePieces[1][1] != null && puzlePieces[1][1].GetSpriteRenderer().sprite.name == "p1") {
      winCount++;
    }
    if (puzlePieces[2][1] != null && puzlePieces[2][1].GetSpriteRenderer().sprite.name == "p2") {
      winCount++;
    }
    if (puzlePieces[1][2] != null && puzlePieces[1][2].GetSpriteRenderer().sprite.name == "p3") {
      winCount++;
    }
    if (puzlePieces[2][2] != null && puzlePieces[2][2].GetSpriteRenderer().sprite.name == "p4") {
      winCount++;
    }

    // Hooray winner. Game clear
    if (winCount == 4) {
      EffectManager.AddStarsEffect(puzlePieces[1][1].transform.position);
      EffectManager.AddStarsEffect(puzlePieces[1][2].transform.position);
      EffectManager.AddStarsEffect(puzlePieces[2][1].transform.position);
      EffectManager.AddStarsEffect(puzlePieces[2][2].transform.position);
      SoundManager.PlaySFX(SoundManager.instance.longStars, 0.5f);
      // gameOver blocks further slides, and stopping the timer prevents a later timeout loss.
      gameOver = true;
      allowUpdateTimer = false;
      StartCoroutine(ShowResult());
    }

  }

  /// <summary>
  /// Scans column by column for the first piece whose sprite is named p1 and returns its
  /// [column][row]. Errors from a cell, such as an empty one, are skipped, and (100, 100) means
  /// none was found.
  /// </summary>
  Vector2 GetPuzzlePieceNo1() {

    for (int i = 0; i < puzlePieces.Length; i++) {
      for (int j = 0; j < puzlePieces[i].Length; j++) {

        try {
          string textureName = puzlePieces[i][j].GetSpriteRenderer().sprite.name;
          if (textureName == "p1") {
            return new Vector2(i, j);
          }
        }
        catch (System.Exception) { }

      }
    }
    return new Vector2(100, 100);
  }

  public void GotoNextScene() {
    try {
      Scenes.instance.Goto("BookScene");
    }
    catch (System.Exception) {
      // In case no Scenes instance appear, load the scene by this way
      SceneManager.LoadScene("BookScene");
    }
  }

  public GameObject panel;
  public RectTransform textBG;
  public Text resultText;
  public Text timerText;

  /// <summary>
  /// Starts at 121 so the first truncated value shown is 120.
  /// </summary>
  float timer = 121f;
  int timerInt = 100;
  bool allowUpdateTimer = true;
  IEnumerator ShowResult(bool failed = false) {
    yield return new WaitForSeconds(2f);

    SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);

    textBG.transform.localScale = Vector3.zero;
    panel.SetActive(true);
    LeanTween.scale(textBG, Vector3.one, 0.5f).setEaseOutBounce();

    if (failed) {
      resultText.text = "GAME OVER!\nSorry, you got nothing";
      Reg.hintCount = 0;
    }
    else {
      int hintsNum = 1;
      // Hints follow the seconds left: above 40 gives 3, 16–40 gives 2, and 15 or fewer gives 1.
      // Finishing with 50 s left gives 3; with 30 left it gives 2.
      if (timerInt > 40) {
        hintsNum = 3;
      }
      else if (timerInt > 15) {
        hintsNum = 2;
      }

      resultText.text = "CONGRATULATION!\nYou just unlocked " + hintsNum + " hints";
      Reg.hintCount = hintsNum;
    }
    // Save data
    Reg.unlockedHints[Story.currentStory] = Reg.hintCount;
    GameData.Save();
  }

  void Update() {
    UpdateTimer();
  }

  void UpdateTimer() {
    if (!allowUpdateTimer) {
      return;
    }
    timer -= Time.deltaTime;
    timerInt = (int)timer;
    // The text only updates while the value is non-negative.
    if (timerInt >= 0) {
      timerText.text = timerInt.ToTimeFormat();
    }

    // Because of truncation the round ends once less than a second remains: timer 0.9 gives
    // timerInt 0.
    if (timerInt <= 0) {
      // On game over 
      gameOver = true;
      allowUpdateTimer = false;
      StartCoroutine(ShowResult(true));
    }
  }
}
