/*
 * Confirmation for playing without hints that looks up BookScene's script and plays a voiceover on
 * Start.
 */
using UnityEngine;

public class PlayWithoutHintsConfirmation : MonoBehaviour {
    BookScene script;
    bool gotoComic = false;
    // Start is called before the first frame update
    void Start() {

        gameObject.name = "PlayWithoutHintsConfirmation";
        script = GameObject.Find ("Scripts").GetComponent<BookScene> ();

        SoundManager.PlayDubbing("voiceover/game/areYouSure_withoutHints", 1, 0);

    }

    public void YesClick () {

        gotoComic = true;

        gameObject.GetComponent<BasePopUp>().Hide();


    }

    /// <summary>
    /// The comic opens only once the object is destroyed, and only if YesClick set gotoComic, so
    /// AdsClick or any other close skips it.
    /// </summary>
    void OnDestroy () {

        if (gotoComic) {
            script.GoAndShowComic();
        }

    }


    public void AdsClick () {

        script.ShowVideoAdsConfirmation1 ();
        Destroy (gameObject);

    }

}
