/*
 * Runs a round where horizontal swipes shift the player two units left or right, with an animation
 * and a sound. The swipe handler is registered with LeanTouch while the component is enabled and
 * removed when it is disabled. Buttons can leave for the book scene or restart the dressing scene,
 * and each falls back to a direct scene load if the transition helper throws.
 */
using UnityEngine;
using UnityEngine.UI;
using Lean.Touch;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class MiniGame4Script : MonoBehaviour {
  public GameObject player;
  float movementSpeed = 0.5f;
  float direction;
  float swipeSpeed = 2f;
  [HideInInspector] public bool allowMovement = true;

  public Text resultText;
  public bool allowUpdate;

  void Start() {
    Scenes.FadeOut();
    SoundManager.PlayDubbing("voiceover/game/runAndCollect");
  }

  /// <summary>
  /// Pairs with OnDisable so the static event never keeps a handler for a disabled or destroyed
  /// component and never gets it added twice.
  /// </summary>
  protected virtual void OnEnable() {
    // Hook into the events we need
    LeanTouch.OnFingerSwipe += OnFingerSwipe;
  }

  protected virtual void OnDisable() {
    // Unhook the events
    LeanTouch.OnFingerSwipe -= OnFingerSwipe;
  }

  void Update() {

  }

  void UpdateMovement() {
    // If pressing wasd
    if (Input.GetKey(KeyCode.A)) {
      direction = -1f;
    }
    if (Input.GetKey(KeyCode.D)) {
      direction = 1f;
    }
    if (Input.GetKeyUp(KeyCode.A)) {
      direction = 0f;
    }
    if (Input.GetKeyUp(KeyCode.D)) {
      direction = 0f;
    }

    direction = Input.acceleration.x;
    player.PlusX(direction * movementSpeed);

  }

  // Go to next scene
  public void GotoNextScene() {
    try {
      Scenes.instance.Goto("BookScene");
    }
    catch (System.Exception) {
      // In case no Scenes instance appear, load the scene by this way
      SceneManager.LoadScene("BookScene");
    }


  }

  public void OnFingerSwipe(LeanFinger finger) {

    Vector2 delta = finger.SwipeScreenDelta;

    // A swipe counts as left only when its horizontal movement outweighs the vertical: (-50, 20)
    // qualifies because -50 < -20, while (-20, 50) does not.
    if (delta.x < -Mathf.Abs(delta.y)) {

      Debug.Log("You swiped left!");
      // Tweens from the current x over 0.15 s with no bounds check, so repeated swipes can carry
      // the player any distance.
      LeanTween.moveX(player, player.transform.position.x - swipeSpeed, 0.15f);
      player.GetComponent<Animator>().Play("kiri");
      SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.3f);
    }
    if (delta.x > Mathf.Abs(delta.y)) {

      Debug.Log("You swiped right!");
      LeanTween.moveX(player, player.transform.position.x + swipeSpeed, 0.15f);
      player.GetComponent<Animator>().Play("kanan");
      SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.3f);
    }
    if (delta.y < -Mathf.Abs(delta.x)) {

    }
    if (delta.y > Mathf.Abs(delta.x)) {

    }
  }

  /// <summary>
  /// Plays the click, then loads DressingScene through the transition helper, or directly if that
  /// throws.
  /// </summary>
  public void RestartLevel() {
    SoundManager.PlayButtonClick();

    try {
      Scenes.instance.Goto("DressingScene");
    }
    catch (System.Exception) {
      // In case no Scenes instance appear, load the scene by this way
      SceneManager.LoadScene("DressingScene");
    }
  }
}
