/*
 * Confirmation that plays a voiceover on Start and, on Yes, calls GotoMiniGames on the BookScene
 * script found on the object named "Scripts".
 */
using UnityEngine;

public class MiniGamesConfirmation : MonoBehaviour
{
    BookScene script;
    // Start is called before the first frame update
    void Start()
    {

        gameObject.name = "MiniGamesConfirmation";
        script = GameObject.Find("Scripts").GetComponent<BookScene>();
        SoundManager.PlayDubbing("voiceover/game/doYouWantToPlayMinigameToUnlockHints", 1, 0);

    }

    public void YesClick()
    {

        script.GotoMiniGames();
    }
}
