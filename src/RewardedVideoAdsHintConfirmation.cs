/*
 * Popup offering a rewarded video to unlock hints. It pops in and stops any playing voiceover; on
 * confirm it hands off to the BookScene or DressingScene script.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class RewardedVideoAdsHintConfirmation : MonoBehaviour {

    [SerializeField]
    RectTransform bg;
    // Start is called before the first frame update
    void Start() {

        gameObject.name = "RewardedVideoAdsHintConfirmation";
        bg.localScale = Vector3.zero;
        LeanTween.scale (bg, Vector3.one, 0.4f).setEaseOutBack ();
        SoundManager.PlaySFX (SoundManager.instance.swhoops, 0.5f);
        SoundManager.StopDubbing();

    }

    public void Hide () {

        SoundManager.PlayButtonClick ();
        SoundManager.PlaySFX (SoundManager.instance.swhoops, 0.5f);
        LeanTween.scale (bg, Vector3.zero, 0.4f).setEaseInBack ().setOnComplete (PanelClosed);
    }

    void PanelClosed () {
        Destroy (gameObject);
    }

    /// <summary>
    /// Dispatches by active scene name to that scene's script on the object named "Scripts". In any
    /// other scene nothing happens, and the popup itself is not closed here.
    /// </summary>
    public void SHowVideo() {

        if ( SceneManager.GetActiveScene().name == "BookScene"){

                BookScene script = GameObject.Find ("Scripts").GetComponent<BookScene> ();
                script.ShowVideoToUnlockHints();
        }

        if ( SceneManager.GetActiveScene().name == "DressingScene"){

                DressingSceneScript script = GameObject.Find ("Scripts").GetComponent<DressingSceneScript>();
                script.ShowVideoAdsToUnlockHints ();

        }


    }

}
