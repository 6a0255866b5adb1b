using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour {


  // Use this for initialization
  void Start() {
    StartCoroutine(GotoNextScene());
  }

  /// <summary>
  /// Shows this screen for 3.5 s, then loads the "Splash" scene.
  /// </summary>
  IEnumerator GotoNextScene() {
    yield return new WaitForSeconds(3.5f);
    SceneManager.LoadScene("Splash");
  }
  // Update is called once per frame
  void Update() {
  }
}
