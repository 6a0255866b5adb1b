using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent scene changer, made once by the boot scene. Goto fades a full-screen black image in
/// before loading; each scene's Start calls FadeOut to clear it again.
/// </summary>
public class Scenes : MonoBehaviour {

    public static Scenes instance;

    [SerializeField] Image blackImage;
    [SerializeField] float fadeTime = 0.5f;

    string sceneAfterEmpty;
    bool fadeAfterEmpty;

    void Awake() {
        // Only the first copy lives on; the copy a revisited boot scene makes removes itself.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        blackImage.color = new Color(0, 0, 0, 0);
    }

    public void Goto(string scene) {
        LeanTween.alpha(blackImage.GetComponent<RectTransform>(), 1, fadeTime).setOnComplete(() => SceneManager.LoadScene(scene));
    }

    public static void FadeOut() {
        if (instance == null) return;
        LeanTween.alpha(instance.blackImage.GetComponent<RectTransform>(), 0, instance.fadeTime);
    }

    /// <summary>
    /// Goes through "EmptyScene" first, so the scene left is unloaded before the next one is built.
    /// EmptyScene then calls ArrivedAtEmptyScene.
    /// </summary>
    public void GotoEmptyScene(string scene, bool fade) {
        sceneAfterEmpty = scene;
        fadeAfterEmpty = fade;

        if (fade)
            Goto("EmptyScene");
        else
            SceneManager.LoadScene("EmptyScene");
    }

    public void ArrivedAtEmptyScene() {
        if (fadeAfterEmpty)
            Goto(sceneAfterEmpty);
        else
            SceneManager.LoadScene(sceneAfterEmpty);
    }
}
