using UnityEngine;
using UnityEngine.UI;

// The prefab table: every path src passes to Resources.Load<GameObject> (or Load<Button>). Each
// root is named after the path's last segment; unset serialized fields get the host's placeholders.
public static partial class Host
{
    static void RegisterPrefabs()
    {
        // Mini game pieces.
        PrefabOf("Prefabs/Card", typeof(Card));
        PrefabOf("Prefabs/LetterButton", typeof(Button), typeof(LetterButton));
        PrefabOf("Prefabs/PuzzleBase", typeof(PuzzleBase));
        Prefab("Prefabs/FallingBook", () => FallingBookObj("FallingBook"));
        for (int i = 1; i <= 9; i++)
            PrefabOf("Prefabs/BouncingItem" + i, typeof(Rigidbody2D));
        string[] shelves = { "Obs1", "Obs1A", "Obs1B", "Obs2", "Obs2A", "Obs3", "Obs3A" };
        for (int i = 0; i < shelves.Length; i++)
        {
            string name = shelves[i];
            int code = i + 1;
            Prefab("Prefabs/bookshelves/" + name, () => Shelf(name, code));
        }
        Prefab("Prefabs/MovingFloor", Floor);

        // Effects; StarsUI2's child 0 holds the Canvas, whose child 0 is the stars.
        PrefabOf("Prefabs/Effects/Stars");
        PrefabOf("Prefabs/Effects/StarsUI");
        Prefab("Prefabs/Effects/StarsUI2", () =>
        {
            var go = Obj("StarsUI2");
            var canvas = Obj("Canvas", go);
            Add<Canvas>(canvas);
            Obj("Stars", canvas);
            return go;
        });

        // Intro parts: child/child/child holds the Animator; part 5 also the guardian's face.
        for (int i = 1; i <= 5; i++)
        {
            int part = i;
            Prefab("Intro/Intro_Part_" + part, () =>
            {
                var go = Obj("Intro_Part_" + part);
                Add<Animator>(Obj("Art", Obj("Panel", Obj("Canvas", go))));
                if (part == 5)
                    Add<Animator>(Obj("BookGuardianFace", go));
                return go;
            });
        }

        // Pop-ups, dialogs and result animations.
        PrefabOf("Prefabs/ui/PopUpMessage", typeof(PopUpMessage));
        PrefabOf("Prefabs/ui/CreditScreen", typeof(CreditsScreen));
        PrefabOf("Prefabs/ui/IAPPopUp", typeof(IAPPopUp));
        PrefabOf("Prefabs/ui/FinishOtherStories", typeof(FinishOtherStories));
        PrefabOf("Prefabs/ui/UnlockCharacterConfirmation", typeof(BasePopUp));
        PrefabOf("Prefabs/ui/MiniGamesConfirmation", typeof(MiniGamesConfirmation), typeof(BasePopUp));
        PrefabOf("Prefabs/ui/PlayWithoutHintsConfirmation", typeof(PlayWithoutHintsConfirmation), typeof(BasePopUp));
        PrefabOf("Prefabs/ui/RewardedVideoAdsHintConfirmation", typeof(RewardedVideoAdsHintConfirmation));
        PrefabOf("Prefabs/ui/PurchaseSuccess", typeof(PurchaseSuccess));
        PrefabOf("Prefabs/ui/PaperFlipAnim", typeof(PaperFlip));
        foreach (var result in new[] { "PerfectResultAnimation", "AwesomeResultAnimation", "GoodResultAnimation", "TryAgainResult" })
            PrefabOf("Prefabs/ui/" + result, typeof(ResultAnimation));
        PrefabOf("Prefabs/ui/Game3Tutorial");
        PrefabOf("Prefabs/ui/Game3TutorialHand");
        PrefabOf("Prefabs/ui/ItemIcon", typeof(ItemIcon), typeof(Image), typeof(Button));
        PrefabOf("Prefabs/ui/UncompleteDressDialog", typeof(UncompleteDressDialog));
        PrefabOf("Prefabs/ui/ScreenshotCompleteDialog", typeof(ScreenshotCompleteDialog));
        PrefabOf("Prefabs/ui/GotHintsFromRewardedVideo", typeof(GotHintsFromRewardedVideo));
    }

    // A prefab whose root, named after the path's last segment, holds these components.
    static void PrefabOf(string path, params System.Type[] components)
    {
        Prefab(path, () =>
        {
            var go = Obj(path.Substring(path.LastIndexOf('/') + 1));
            foreach (var t in components)
                AddOf(go, t);
            return go;
        });
    }

    // A bookshelf of the runner (MiniGame4), its code telling which shelves may follow it.
    static GameObject Shelf(string name, int code)
    {
        var go = Obj(name);
        go.tag = "ObstacleParent";
        Add<MiniGame4Obstacle>(go).code = code;
        Add<BoxCollider2D>(go);
        return go;
    }

    // A floor piece of the runner.
    static GameObject Floor()
    {
        var go = Obj("MovingFloor");
        go.tag = "MovingFloor";
        Add<BoxCollider2D>(go);
        return go;
    }

    // A book of the tower (MiniGame6), with FallingBook's defaults.
    static GameObject FallingBookObj(string name)
    {
        var go = Obj(name);
        Add<FallingBook>(go);
        Add<Rigidbody2D>(go);
        Add<BoxCollider2D>(go);
        Add<SpriteRenderer>(go);
        return go;
    }
}
