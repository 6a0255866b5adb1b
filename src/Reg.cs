/*
 * Static game state shared across scenes: unlock flags, per-index play records, hints and grades,
 * the current book and page, and a random minigame launcher. AddPopUpMessage replaces any existing
 * pop-up message with a new prefab instance, but only while needPopUpMessage is true.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reg
{

    public static bool blockAds = false;

    public static bool allStoriesUnlocked = false;
    public static bool allHintsUnlocked = false;

    /// <summary>
    /// Story unlock flags, with the first two unlocked from the start.
    /// </summary>
    public static bool[] unlockedStory = new bool[]{ 
        true,
        true,
        false,
        false,
        false,
        false,
        false,
    };

    public static bool[] miniGamesPlayed = new bool[20];
    public static bool[] storyPlayed = new bool[20];
    public static int[] unlockedHints = new int[20];
    public static int[] grades = new int[20];
    public static bool watchIntro = false;
    
    public static int newUnlockedBook = 0;

    public static int hintCount = 0;
    public static bool fromMiniGames = false;


    public static Book currentBook = Book.REDHOOD;
    public static int currentBookPage = 1;

    private static bool needPopUpMessage = false;
    

    public static void GotoMiniGames(){
        // With int bounds, Random.Range excludes the maximum, giving 1 to 6; 5 is remapped to 1,
        // so 1 comes up twice as often and 5 never does.
        int minigame = Random.Range(1, 7);
        if (minigame == 5) minigame = 1;
        
        string minigameName = "MiniGame"+minigame;

        fromMiniGames = true;

        // If the Scenes route throws, the scene is loaded directly instead.
        try{
            Scenes.instance.Goto(minigameName);
        }
        catch(System.Exception){
           SceneManager.LoadScene(minigameName);
        }
    }

    public static void AddPopUpMessage(string msg){
        if (!needPopUpMessage) return;
            
        // Any existing object named PopUpMessage is destroyed, so the new instance replaces it.
        GameObject obj = GameObject.Find("PopUpMessage");
        if (obj != null) Object.Destroy(obj);

        GameObject prefab = Resources.Load<GameObject>("Prefabs/ui/PopUpMessage");
        GameObject inst = Object.Instantiate(prefab);
        inst.name = "PopUpMessage";
        inst.GetComponent<PopUpMessage>().SetMessage(msg);
    }
}
