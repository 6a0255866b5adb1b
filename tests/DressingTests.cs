/*
 * Tests dressing and judging in two ways: some boot a scene, drive it with scripted taps and
 * waits, and read the log and the dumped scene tree, while others call WardrobeKeeper directly.
 * The wardrobe holds worn items in the order they were kept. Judging turns them into a score and a
 * saved grade, and the result carries back to the book scene through prefs.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DressingTests : GameTest
{
    /// <summary>
    /// Tries the eight item types 0 to 7 in turn and returns the first item with this id; First
    /// throws if none has it.
    /// </summary>
    static Item It(string id) =>
        Enumerable.Range(0, 8).Select(t => ItemManager.GetItem((ItemType)t, id)).First(i => i != null);

    static string[] Worn() => WardrobeKeeper.wardrobe.Select(i => i.id).ToArray();

    /// <summary>
    /// Opens the tab for the item type by its number, waits for the icons, then taps the icon named
    /// by the id.
    /// </summary>
    static void Wear(ItemType tab, string id) =>
        Run($"tap Scripts DressingSceneScript.ShowItems {(int)tab}\nwait 0.1\ntap {id} ItemIcon.ItemClick");

    /// <summary>
    /// Gives the first quoted textUI value in a dump, or an empty string if there is none.
    /// </summary>
    static string Text(string look) => Regex.Match(look, "textUI \"([^\"]*)\"").Groups[1].Value;

    /// <summary>
    /// Gives -1 when the key is missing, so an unsaved value is told apart from a saved 0.
    /// </summary>
    static int Saved(string key) => PlayerPrefs.GetInt(key, -1);

    [Fact]
    public void DoneNeedsClothesThenGoesToJudging()
    {
        Boot("DressingScene");
        // Pressing Done with nothing on shows the incomplete-dress dialog, which offers Dress_16;
        // tapping it there wears it, and Done then moves on.
        Run("wait 1\ntap Scripts DressingSceneScript.Done\nwait 0.5");
        Assert.Contains("UncompleteDressDialog(Clone)", Look());
        Assert.Contains("  Dress_16 [Dress_16] (on)", Look());
        Run("tap Dress_16 ItemIcon.ItemClick");
        Assert.Contains("dressLayer [Dress_16]\n", Look());
        Assert.Contains("[scene] JudgingScene", Run("tap Scripts DressingSceneScript.Done\nwait 1"));
    }

    [Fact]
    public void TabsShowOnlyOwnedItemsOfTheirCategory()
    {
        Boot("DressingScene");
        string look = Run("wait 1\nlook");
        Assert.DoesNotContain("  Dress_1 [", look); // ALICE is locked
        Reg.unlockedStory[2] = true;
        look = Run("tap Scripts DressingSceneScript.ShowItems 1\nwait 1\nlook");
        Assert.Contains("  Dress_7 [Dress_7] (on)", look);
        look = Run("tap Scripts DressingSceneScript.ShowItems 0\nwait 1\nlook");
        Assert.Contains("  Hair_8 [Hair_8] (on)", look);
        Assert.DoesNotContain("Dress_16", look);
    }

    [Fact]
    public void RetapTakesOffDressExcludesTopAndBottomRemovedHairFallsBack()
    {
        Boot("DressingScene");
        Run("wait 1");
        Wear(ItemType.TOP, "Top_6");
        Wear(ItemType.BOTTOM, "Bottom_7");
        // The dress replaces the top and bottom already on; wearing a top again then takes the
        // dress off.
        Wear(ItemType.DRESS, "Dress_16");
        string look = Look();
        Assert.Contains("dressLayer [Dress_16]\n  topLayer\n  bottomLayer\n", look);
        Wear(ItemType.TOP, "Top_6");
        Assert.Contains("dressLayer\n  topLayer [Top_6]\n", Look());
        // Tapping the worn top takes it off; the bottom left with the dress, so nothing is worn.
        Run("tap Top_6 ItemIcon.ItemClick");
        Assert.Contains("  topLayer\n", Look());
        Assert.Empty(Worn());
        Wear(ItemType.HAIR, "Hair_2");
        // Taking off Hair_2 puts back Hair_1, front and back, and Hair_1 counts as worn.
        Run("tap Hair_2 ItemIcon.ItemClick");
        look = Look();
        Assert.Contains("hairLayer [Hair_1]\n", look);
        Assert.Contains("hairLayerBack [Hair_1_Back]\n", look);
        Assert.Equal(new[] { "Hair_1" }, Worn());
    }

    [Fact]
    public void AccessoriesPerLayerOutfitKeptIntoNextSceneUntilReset()
    {
        Boot("DressingScene");
        Run("wait 1");
        Wear(ItemType.HAIR, "Hair_2");
        Wear(ItemType.DRESS, "Dress_16");
        Wear(ItemType.ACCESSORIES, "Acc_20");
        Assert.Contains("headLayer [Acc_20]", Look());
        Assert.Contains("headLayerBack [Acc_20_Back]", Look());
        // Acc_21 goes on the bag layer, while Acc_23 replaces Acc_20 on the head and has no back
        // piece, so headLayerBack ends empty.
        Wear(ItemType.ACCESSORIES, "Acc_21");
        Wear(ItemType.ACCESSORIES, "Acc_23");
        string look = Run("load DressingScene\nwait 1\nlook");
        Assert.Contains("hairLayer [Hair_2]\n  dressLayer [Dress_16]\n", look);
        Assert.Contains("headLayer [Acc_23]\n", look);
        Assert.Contains("bagLayer [Acc_21]\n", look);
        Assert.Contains("  headLayerBack\n", look);
        // After a reload the outfit is still on; ResetModel empties the dress and bag layers and
        // the wardrobe but leaves Hair_2 showing.
        look = Run("tap Scripts DressingSceneScript.ResetModel\nlook");
        Assert.Contains("hairLayer [Hair_2]\n  dressLayer\n", look);
        Assert.Contains("  bagLayer\n", look);
        Assert.Empty(Worn());
    }

    [Fact]
    public void ScreenshotSavesAPngAndSaysSo()
    {
        Boot("DressingScene");
        string log = Run("wait 1\ntap Scripts DressingSceneScript.TakeScreenshot\nwait 0.1");
        // The name is Screenshot_, eight digits, an underscore, six digits and .png, under the
        // persistent data path.
        Assert.Matches(@"\[screenshot\] .*Screenshot_\d{8}_\d{6}\.png", log);
        Assert.Contains(Path.Combine(Application.persistentDataPath, "Screenshot_"), log);
        Assert.Contains("ScreenshotCompleteDialog(Clone)", Look());
    }

    [Fact]
    public void RewardedVideoGivesTheStoryThreeHintsOncePerVideo()
    {
        Story.currentStory = 5;
        Boot("DressingScene");
        Run("wait 1\npause\nresume");
        Assert.Equal(0, Reg.unlockedHints[5]);
        string log = Run("show RewardedVideoAdsHintConfirmation\nwait 0.1\ntap RewardedVideoAdsHintConfirmation RewardedVideoAdsHintConfirmation.SHowVideo\nwait 0.5");
        Assert.Contains("[ad] rewarded video", log);
        string look = Look();
        Assert.Contains("GotHintsFromRewardedVideo(Clone)", look);
        Assert.DoesNotContain("RewardedVideoAdsHintConfirmation", look);
        Assert.Equal(3, Saved("unlockedHints_5"));
        Assert.Equal(1, Saved("miniGamesPlayed_5"));
    }

    [Fact]
    public void KeeperReplacesSameTypeDressAgainstTopBottomAccessoryPerLayer()
    {
        // Top_2 replaces Top_6 and is appended after Bottom_7; a top and a bottom count as
        // complete.
        foreach (var id in new[] { "Top_6", "Bottom_7", "Top_2" }) WardrobeKeeper.Keep(It(id));
        Assert.Equal(new[] { "Bottom_7", "Top_2" }, Worn());
        Assert.True(WardrobeKeeper.WearingCompleteClothes());
        // A dress replaces both and counts as complete on its own.
        WardrobeKeeper.Keep(It("Dress_16"));
        Assert.Equal(new[] { "Dress_16" }, Worn());
        Assert.True(WardrobeKeeper.WearingCompleteClothes());
        // Bottom_7 replaces the dress, Acc_23 replaces Acc_20 on the head and Acc_21 stays on the
        // bag; a bottom alone is not complete.
        foreach (var id in new[] { "Bottom_7", "Acc_20", "Acc_21", "Acc_23" }) WardrobeKeeper.Keep(It(id));
        Assert.Equal(new[] { "Bottom_7", "Acc_21", "Acc_23" }, Worn());
        Assert.False(WardrobeKeeper.WearingCompleteClothes());
    }

    [Fact]
    public void ScoreIsTheTruncatedAverage()
    {
        Story.currentStory = 0;
        foreach (var id in new[] { "Dress_16", "Shoes_9", "Hair_1" }) WardrobeKeeper.Keep(It(id));
        WardrobeKeeper.Keep(new Item("X", Chapter.GENERAL, ItemType.SOCKS, Book.EXTRA_MINIGAMES, Vector2.zero, AccessoriesType.NONE, false));
        // The sum 250 over 4 is 62.5, and the score is cut to 62 rather than rounded to 63.
        Assert.Equal(62, WardrobeKeeper.CalculateScore()); // (100 + 50 + 0 + 100) / 4
    }

    [Fact]
    public void JudgingGradesTypesAndEndsThroughEmptySceneInBookScene()
    {
        Boot("DressingScene");
        Run("wait 1\ntap Dress_16 ItemIcon.ItemClick\ntap Scripts DressingSceneScript.Done\nwait 1");
        // Dress_16 alone earns grade 1 and the perfect result; in these tests lower scores give
        // higher grade numbers.
        Assert.Equal(1, Saved("grades_0"));
        string typed = Text(Run("wait 1.5\nlook"));
        Run("tap Scripts JudgingScene.NextDialogue\nwait 0.1");
        string line = Text(Look());
        // Either of two lines may come up, so the test accepts both.
        Assert.Contains(line, new[] { "Wow.... i'm just speechless! It's just perfect!",
            "Huh, who are you? Oh! is that you Camilla? It's like you're the character in the story itself." });
        // At 1.5 s the line is still typing: the text shown is longer than five characters and is
        // a proper start of the full line.
        Assert.True(typed.Length > 5 && typed.Length < line.Length && line.StartsWith(typed), typed);
        Assert.Contains("PerfectResultAnimation(Clone)", Look());
        Assert.Equal(1, Saved("storyPlayed_0"));
        // Closing the result goes back to the book through EmptyScene within three seconds.
        string log = Run("wait 1\ntap PerfectResultAnimation(Clone) ResultAnimation.CloseResult\nwait 3");
        Assert.Contains("[scene] EmptyScene", log);
        Assert.Contains("[scene] BookScene", log);
    }

    [Theory]
    [InlineData("Dress_16 Shoes_9", 2, "AwesomeResultAnimation")] // 75
    [InlineData("Dress_18", 3, "GoodResultAnimation")] // 50
    [InlineData("Dress_1", 4, "TryAgainResult")] // 0
    [InlineData("", 3, "GoodResultAnimation")] // no score: 45
    public void GradeFollowsTheScore(string ids, int grade, string result)
    {
        // RemoveEmptyEntries leaves the empty row with no items kept at all.
        foreach (var id in ids.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) WardrobeKeeper.Keep(It(id));
        Boot("JudgingScene");
        Run("wait 1\ntap Scripts JudgingScene.NextDialogue\nwait 0.1");
        Assert.Equal(grade, Saved("grades_0"));
        Assert.Contains(result + "(Clone)", Look());
    }

    [Fact]
    public void BookUnlocksAtTheJudgingOfItsLastStory()
    {
        // With stories 0 to 2 played, judging story 3 saves it as played and unlocks story index
        // 2.
        Reg.storyPlayed[0] = Reg.storyPlayed[1] = Reg.storyPlayed[2] = true;
        Story.currentStory = 3;
        WardrobeKeeper.Keep(It("Dress_20"));
        Boot("JudgingScene");
        Run("wait 1\ntap Scripts JudgingScene.NextDialogue");
        Assert.Equal(1, Saved("storyPlayed_3"));
        Assert.Equal(1, Saved("unlockedStory_2"));
        string log = Run("tap Scripts JudgingScene.GotoBookScene\nwait 6");
        Assert.Contains("[scene] EmptyScene", log);
        // The book then shows CharaIcon2's lock playing its unlock animation.
        Assert.Contains("CharaIcon2\n      Lock\n        LockAnim <unlock>\n", Look());
    }

    [Fact]
    public void AliceUnlocksNothing()
    {
        Reg.storyPlayed[17] = Reg.storyPlayed[18] = Reg.storyPlayed[19] = true;
        Story.currentStory = 19;
        // Judging story 19 after 17 and 18 raises no exception and sets no unlock from index 2 on.
        Assert.DoesNotContain("[exception]", Boot("JudgingScene") + Run("wait 1"));
        Assert.DoesNotContain(Reg.unlockedStory.Skip(2), u => u);
    }
}
