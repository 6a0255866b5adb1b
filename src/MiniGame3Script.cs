/*
 * Runs a catch-and-sort round. The player walks left and right between fixed borders, and the
 * camera and a background layer follow. A creature previews an item, then throws it as a physics
 * object one second later. When ItemToBin delivers an item, numbers 1–6 count as right and 7–9
 * break a heart. The round ends after five right items, after three wrong ones, or when the
 * countdown started by StartGame runs out. The score is turned into zero to three hints, saved per
 * story on success.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Game method : 
// When the new item is ready, we pre-generate the item to show and after the animation completes we really throw the item.
// With this we can easily tell when the thrown item is hit or not so we can generate a new item.
public class MiniGame3Script : MonoBehaviour {
  public GameObject player;
  public GameObject bg1, bg2;
  public GameObject creature;
  public GameObject itemSprite;
  public GameObject bin;
  public GameObject heart1, heart2, heart3;
  /// <summary>
  /// The thrown item now in play; AddItem refuses to start another while this still refers to a
  /// live object.
  /// </summary>
  [HideInInspector]public GameObject activeObject;
  /// <summary>
  /// True from the moment AddItem picks an item until ThrowItemDelay spawns it, so a second AddItem
  /// within that one-second window is ignored.
  /// </summary>
  bool creatureHoldingItem;
  /// <summary>
  /// Kept after the throw so ItemToBin can judge the item: 1–6 count as right, 7–9 as wrong.
  /// </summary>
  int currentItemNumber;

  [HideInInspector] public bool cameraFollow = true;
  bool needTutorial = true;
  /// <summary>
  /// Units per frame, not per second, so walking speed follows the frame rate.
  /// </summary>
  float movementSpeed = 0.1f;
  float bg1Speed = 0.02f;
  float bg2Speed = 0.01f;
  float leftBorder = -6.5f;  // To set limit to player's coordinate
  float rightBorder = 5f;

  float direction;

  public Text timerText;
  /// <summary>
  /// Starts one second above 90 so the first truncated value shown is 90.
  /// </summary>
  float timer = 91f;
  int timerInt;

  bool allowTimer;

  int heartLeft = 3;

  void Start() {

    Scenes.FadeOut();

    // Instantiate tutorial panel
    if (needTutorial) {
      GameObject go = Resources.Load<GameObject>("Prefabs/ui/Game3Tutorial");
      Instantiate(go);

    }
    SoundManager.PlayDubbing("voiceover/game/catchTheObject");

  }

  /// <summary>
  /// Until this is called the countdown stays frozen, so time alone never ends the round.
  /// </summary>
  public void StartGame() {
    allowTimer = true;
  }

  void Update() {
    UpdateMovement();
    UpdateTime();
  }

  public void AddItem() {
    // A destroyed Unity object tests false here, as null does, so the check passes again once the
    // previous item is gone.
    if (activeObject || creatureHoldingItem) {
      return;
    }

    // Integer Range excludes its upper bound, so rand is 1, 2 or 3: one throw in three picks a
    // wrong item 7–9 and the rest pick 1–6.
    int rand = Random.Range(1, 4);
    int itemNumber;
    if (rand == 1) {
      itemNumber = Random.Range(7, 10);
    }
    else {
      itemNumber = Random.Range(1, 7);
    }
    Sprite sprite = Resources.Load<Sprite>("Graphics/Minigames/BounceBook/BouncingItem" + itemNumber);
    itemSprite.GetSpriteRenderer().sprite = sprite;
    // Snaps the preview to a tenth of its size, then grows it to 1.25 over 0.4 s; the negative x
    // keeps the sprite mirrored.
    LeanTween.scale(itemSprite, new Vector3(-0.1f, 0.1f, 0.1f), 0f);
    LeanTween.scale(itemSprite, new Vector3(-1.25f, 1.25f, 1f), 0.4f).setEaseOutBack();
    creatureHoldingItem = true;
    // The real throw happens a second later in a coroutine, so setting currentItemNumber after
    // this call still comes before the throw.
    ThrowItem(itemNumber);
    currentItemNumber = itemNumber;
  }

  void ThrowItem(int itemNumber) {
    StartCoroutine(ThrowItemDelay(itemNumber));
  }
  IEnumerator ThrowItemDelay(int itemNumber) {
    // The wait leaves time for the preview to pop in before the real item replaces it.
    yield return new WaitForSeconds(1f);

    if (activeObject != null) {
      Destroy(activeObject);
      activeObject = null;
    }

    // Clears the preview so it doesn't show beside the spawned physics item.
    itemSprite.GetSpriteRenderer().sprite = null;
    GameObject go = Resources.Load<GameObject>("Prefabs/BouncingItem" + itemNumber);
    activeObject = Instantiate(go, itemSprite.transform.position, Quaternion.identity);
    Rigidbody2D rb2d = activeObject.GetComponent<Rigidbody2D>();
    // Uses the default ForceMode2D.Force, tossing the item right and upward; the arc then depends
    // on the prefab's mass and gravity.
    rb2d.AddForce(new Vector2(75f, 250f));

    creature.transform.GetChild(0).GetComponent<Animator>().Play("throw");

    // Only from here may AddItem run again, and only once activeObject is gone as well.
    creatureHoldingItem = false;

  }

  void UpdateMovement() {

    if (direction == 0) {
      return;
    }
    Vector3 pos = player.transform.position;
    pos.x += direction * movementSpeed;
    // Clamps to the borders: at x 4.95 moving right, 4.95 + 0.1 = 5.05 is pulled back to 5.
    if (pos.x <= leftBorder) {
      pos.x = leftBorder;
    }
    if (pos.x >= rightBorder) {
      pos.x = rightBorder;
    }

    player.SetX(pos.x);

    if (cameraFollow) {
      Camera.main.gameObject.SetX(pos.x);
    }

    // The background scrolls against the walk only while strictly inside the borders, so it halts
    // when the player is pinned at an edge.
    if (pos.x > leftBorder && pos.x < rightBorder && direction != 0 && cameraFollow) {
      bg1.PlusX(bg1Speed * -direction);
    }

  }

  /// <summary>
  /// Expects -1, 0 or 1; any other value still sets direction but plays no animation.
  /// </summary>
  public void ChangeDirection(int dir) {
    direction = dir;

    Animator anim = player.transform.GetChild(0).GetComponent<Animator>();
    // Play animation
    if (dir == 0) {
      anim.Play("idle");
    }
    else if (dir == 1) {
      anim.Play("lari");
      // A positive x scale faces right and the branch below makes it negative; zero duration makes
      // scaleX an instant flip.
      if (player.transform.localScale.x < 0) {
        LeanTween.scaleX(player, player.transform.localScale.x * -1f, 0f);
      }
         
    }
    else if (dir == -1) {
      anim.Play("lari");
      // Flip scale to right
      if (player.transform.localScale.x > 0) {
        LeanTween.scaleX(player, player.transform.localScale.x * -1f, 0f);
      }
    }
  }

  void UpdateTime() {
    if (!allowTimer) {
      return;
    }
    timer -= Time.deltaTime;
    // The cast truncates, so 0.7 seconds left shows as 0.
    timerInt = (int)timer;

    timerText.text = timerInt.ToTimeFormat();
    
    // Compares the float, so the round ends when time actually reaches zero and scores whatever
    // was collected.
    if (timer <= 0f) {
      // On game over 
      allowTimer = false;
      CalculateScore(false);
    }
  }

  public void ItemToBin() {
    // Pops the bin to 1.2 and bounces it back to 1 over half a second on every delivery.
    LeanTween.scale(bin, new Vector3(1.2f, 1.2f, 1.2f), 0f);
    LeanTween.scale(bin, new Vector3(1f, 1f, 1f), 0.5f).setEaseOutBounce();
    // If item is not clothes
    if (currentItemNumber < 7) {
      RightItem();
    }
    else {
      WrongItem();
    }

  }

  int itemCount;
  public Text itemCountText;
  void RightItem() {
    SoundManager.PlaySFX(SoundManager.instance.changeClothes);
    itemCount++;
    itemCountText.text = "Item : " + itemCount;
    try {
      // Any exception from placing the effect is swallowed, so the count still stands.
      EffectManager.AddStarsEffect(activeObject.transform.position);
    }
    catch (System.Exception) {
    }


    // Five right items end the round early with a score.
    if (itemCount >= 5) {

      allowTimer = false;
      CalculateScore(false);

    }
  }

  void WrongItem() {

    // Play sound & animation according to hurt count
    SoundManager.PlaySFX(SoundManager.instance.forbidden, 0.5f);
    // Hearts break from the third down; the third wrong item breaks heart1 and ends the round as a
    // loss.
    if (heartLeft == 3) {
      heart3.GetComponent<Animator>().Play("break");
      heartLeft--;
    }
    else if (heartLeft == 2) {
      heart2.GetComponent<Animator>().Play("break");
      heartLeft--;
    }
    else {
      heart1.GetComponent<Animator>().Play("break");
      heartLeft--;
      allowTimer = false;
      CalculateScore(true);
    }


  }

  int unlockedHints;
  void CalculateScore(bool gotNothing = false) {

    // Integer division gives one hint per two items, rounding up: 0→0, 1→1, 2→1, 3→2, 4→2, 5→3.
    // The cap holds the result at three.
    unlockedHints = (itemCount + 1) / 2;
    if (itemCount == 1) {// To avoid only one score
      unlockedHints = 1;
    }
    if (unlockedHints > 3) {
      unlockedHints = 3;
    }
    // Results appear after a one-second pause.
    StartCoroutine(DelayResult(1f, gotNothing));
  }

  public GameObject resultPanel;
  public GameObject resultPopUp;
  public Text resultText;
  IEnumerator DelayResult(float delay, bool gotNothing = false) {
    yield return new WaitForSeconds(delay);
    ShowResult(gotNothing);
  }
  void ShowResult(bool gotNothing = false) {

    // Starts the pop-up at zero scale so the tween below grows it in.
    resultPopUp.GetComponent<RectTransform>().localScale = Vector2.zero;
    resultPanel.SetActive(true);
    // Animate result show
    LeanTween.scale(resultPopUp, new Vector3(1f, 1f, 1f), 0.6f).setEaseOutBounce();
    SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);

    // A loss shows game over even if hints were earned, and nothing is written to the saved
    // per-story hints.
    if (unlockedHints == 0 || gotNothing) {
      resultText.text = "GAME OVER!\nSorry, you got nothing";
      Reg.hintCount = 0;
    }
    else {
      SoundManager.PlaySFX(SoundManager.instance.longStars, 0.5f);
      resultText.text = "CONGRATULATION!\nYou just unlocked " + unlockedHints + " hints";
      Reg.hintCount = unlockedHints;


      // Save data
      Reg.unlockedHints[Story.currentStory] = Reg.hintCount;
      GameData.Save();
    }

  }

  // Go to next scene
  public void GotoNextScene() {
    SoundManager.PlayButtonClick();

    // Any exception from the transition is caught, not only a missing instance, and the scene is
    // then loaded directly.
    try {
      Scenes.instance.Goto("BookScene");
    }
    catch (System.Exception) {
      // In case no Scenes instance appear, load the scene by this way
      SceneManager.LoadScene("BookScene");
    }


  }
}
