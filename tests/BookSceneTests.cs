/*
 * Drives the book scene through scripts of timed waits and taps on named objects, then checks the
 * printed log and the dumped scene tree. The tests cover picking a chara and a chapter, locks and
 * their pop-ups, and hints unlocked by an ad or a minigame. They also cover the comic that leads
 * into dressing. Some tests set Reg flags or PlayerPrefs before booting, so the scene starts with
 * saved progress.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BookSceneTests : GameTest
{
    /// <summary>
    /// Opens the chapter pick for the chara on show: four seconds for the scene to settle, a tap on
    /// EnterTheBook, then two seconds for the panel.
    /// </summary>
    const string Chapters = "wait 4\ntap Scripts BookScene.EnterTheBook\nwait 2\n";
    const string Turn = "tap Scripts BookScene.ChangeComicPage\n";

    /// <summary>
    /// Repeats a tap on the given BookScene method and a one-second wait, times over; Next(2) gives
    /// two such pairs. In these tests an argument of -1 steps forward, to CINDERELLA or to the next
    /// chapter, and 1 steps back.
    /// </summary>
    static string Next(int times, string method = "NextChara -1")
    {
        return string.Concat(Enumerable.Repeat("tap Scripts BookScene." + method + "\nwait 1\n", times));
    }

    [Fact]
    public void CharaPickBrowsesNamesLocksAndOpensChapters()
    {
        // With this flag set, ALICE, five steps on, shows no lock, while CINDERELLA, one step on,
        // stays locked.
        Reg.unlockedStory[6] = true;
        Boot("BookScene");
        string log = Run("wait 4\n" + Next(1));
        string look = Look();
        Assert.Contains("[sound] CINDERELLA", log);
        Assert.Contains("CharaNameText \"CINDERELLA\"", look);
        Assert.Contains("CharaIcon2 alpha=0.5", look);
        Assert.Contains("PrevCharaButton (on)", look);
        Assert.Contains("unlockStoryButton", look);
        Run(Next(4));
        look = Look();
        Assert.Contains("CharaNameText \"ALICE\"", look);
        // On ALICE, the last chara, there is no next button, and because she is unlocked her icon
        // prints no alpha and there is no unlock button.
        Assert.DoesNotContain("CharaIcon6 alpha", look);
        Assert.DoesNotContain("NextCharaButton", look);
        Assert.DoesNotContain("unlockStoryButton", look);
        Run("tap Scripts BookScene.EnterTheBook\nwait 2");
        Assert.Contains("ChapterCharaName \"ALICE\"", Look());
    }

    [Fact]
    public void FirstCharaHidesPrevCharaButton()
    {
        Boot("BookScene");
        Run("wait 4");
        Assert.DoesNotContain("PrevCharaButton", Look());
        Run(Next(1) + Next(1, "NextChara 1"));
        string look = Look();
        Assert.Contains("CharaNameText \"REDHOOD\"", look);
        Assert.DoesNotContain("PrevCharaButton", look);
    }

    /// <summary>
    /// The first locked chara offers an unlock by ad and the third asks for other stories to be
    /// finished first; neither opens the chapter pick.
    /// </summary>
    [Theory]
    [InlineData(1, "UnlockCharacterConfirmation")]
    [InlineData(3, "FinishOtherStories")]
    public void LockedCharaOffersItsPopUp(int steps, string popUp)
    {
        Boot("BookScene");
        Run("wait 4\n" + Next(steps) + "tap Scripts BookScene.EnterTheBook\nwait 1");
        string look = Look();
        // The leading newline matches the pop-up only at the start of a line, where no indentation
        // comes before it.
        Assert.Contains("\n" + popUp, look);
        Assert.DoesNotContain(popUp == "FinishOtherStories" ? "UnlockCharacterConfirmation" : "FinishOtherStories", look);
        Assert.DoesNotContain("pickChapterPanel", look);
    }

    [Fact]
    public void AdUnlocksCharaWithAnimationAndSaves()
    {
        Boot("BookScene");
        string log = Run("wait 4\n" + Next(1) + "tap Scripts BookScene.EnterTheBook\nwait 0.5\n" +
            "tap Scripts BookScene.ShowAdsToUnlockCharacter\nwait 0.5");
        string look = Look();
        Assert.Contains("[ad] rewarded video", log);
        Assert.Contains("LockAnim <unlock>", look);
        Assert.DoesNotContain("UnlockCharacterConfirmation", look);
        Assert.DoesNotContain("unlockStoryButton", look);
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedStory_2"));
    }

    [Fact]
    public void ChapterPickBrowsesChaptersAndGoesBack()
    {
        Boot("BookScene");
        Assert.Contains("[sound] REDHOOD_EVERYDAY", Run(Chapters));
        string look = Look();
        Assert.Contains("ChapterIcon [1]", look);
        Assert.Contains("ChapterTitleText \"A Day in the Village\"", look);
        Assert.Contains("Hint1 [Locked]", look);
        Assert.Contains("minigameButton", look);
        Assert.Contains("NextChapterButton", look);
        Assert.DoesNotContain("PrevChapterButton", look);
        // Three steps forward reach chapter 4, the last, where only the back button shows.
        Run(Next(3, "NextChapter -1"));
        look = Look();
        Assert.Contains("ChapterIcon [4]", look);
        Assert.Contains("ChapterTitleText \"A Party in the Garden\"", look);
        Assert.Contains("PrevChapterButton", look);
        Assert.DoesNotContain("NextChapterButton", look);
        Run("tap Scripts BookScene.BackToCharaPickMenu\nwait 1.5");
        look = Look();
        Assert.Contains("CharaNameText \"REDHOOD\"", look);
        Assert.DoesNotContain("pickChapterPanel", look);
        Run("tap Scripts BookScene.EnterTheBook\nwait 2");
        float Glow() => GameObject.Find("chapterGlow").GetComponent<UnityEngine.UI.Image>().color.a;
        float last = Glow();
        // Fifteen samples 0.1 s apart cover 1.5 s; any step of more than 0.15 in alpha between
        // samples fails.
        for (int i = 0; i < 15; i++) // one pulse, not the one before it as well
        {
            Run("wait 0.1");
            Assert.InRange(System.Math.Abs(Glow() - last), 0, 0.15f);
            last = Glow();
        }
    }

    [Fact]
    public void SavedHintsAndGradeShowOnTheirChapterOnly()
    {
        // The _1 keys belong to the chapter one step on from the first, so the first chapter shows
        // no grade.
        PlayerPrefs.SetInt("watchIntro", 1);
        PlayerPrefs.SetInt("unlockedHints_1", 2);
        PlayerPrefs.SetInt("grades_1", 3);
        Boot("Home");
        Run("wait 1\ntap Scripts MainMenuScript.GotoBookScene\nwait 1\n" + Chapters);
        Assert.DoesNotContain("chapterGrade", Look());
        Run(Next(1, "NextChapter -1"));
        string look = Look();
        Assert.Contains("chapterGrade [3]", look);
        // Two saved hints show by number with hint 3 still locked, and the minigame button is
        // hidden.
        Assert.Contains("Hint2 [2]", look);
        Assert.Contains("Hint3 [Locked]", look);
        Assert.DoesNotContain("minigameButton", look);
        Run(Next(1, "NextChapter 1"));
        look = Look();
        Assert.Contains("Hint1 [Locked]", look);
        Assert.DoesNotContain("chapterGrade", look);
    }

    [Fact]
    public void MiniGameHintsSavedAndShownOnReturn()
    {
        Boot("BookScene");
        string log = Run(Chapters + Next(1, "NextChapter -1") + "tap Scripts BookScene.ShowMiniGameConfirmation\nwait 0.5\n" +
            "tap MiniGamesConfirmation MiniGamesConfirmation.YesClick\nwait 1");
        Assert.Contains("[scene] MiniGame3", log);
        Assert.Equal(1, PlayerPrefs.GetInt("miniGamesPlayed_1"));
        // Five items put in the bin, then two seconds, raise the chapter's saved hints to 3.
        Run(string.Concat(Enumerable.Repeat("tap Scripts MiniGame3Script.ItemToBin\n", 5)) + "wait 2");
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedHints_1"));
        // Six seconds cover the way back to the book, which reopens on the same chapter with hint
        // 3 shown.
        log = Run("tap Scripts MiniGame3Script.GotoNextScene\nwait 6");
        string look = Look();
        Assert.Contains("[sound] congrats_unlockHints", log);
        Assert.Contains("ChapterTitleText \"Playing in the Meadow\"", look);
        Assert.Contains("Hint3 [3]", look);
    }

    [Fact]
    public void VideoAdGivesChapterAllHints()
    {
        Boot("BookScene");
        // Watching the ad for the first chapter unlocks all three of its hints at once.
        string log = Run(Chapters + "tap Scripts BookScene.ShowVideoAdsConfirmation1\nwait 0.5\n" +
            "tap RewardedVideoAdsHintConfirmation RewardedVideoAdsHintConfirmation.SHowVideo\nwait 0.5");
        string look = Look();
        Assert.Contains("[ad] rewarded video", log);
        Assert.Contains("Hint1 [1]", look);
        Assert.Contains("Hint3 [3]", look);
        Assert.DoesNotContain("minigameButton", look);
        Assert.DoesNotContain("RewardedVideoAdsHintConfirmation", look);
        Assert.Equal(3, PlayerPrefs.GetInt("unlockedHints_0"));
        Run("tap Scripts BookScene.ShowVideoAdsConfirmation1\nwait 0.5");
        Assert.DoesNotContain("RewardedVideoAdsHintConfirmation", Look());
    }

    [Fact]
    public void AllHintsUnlockedHidesUnlockAllHintsButton()
    {
        Reg.unlockedHints = Enumerable.Repeat(3, 20).ToArray();
        Boot("BookScene");
        Run(Chapters);
        Assert.DoesNotContain("unlockAllHintsButton", Look());
    }

    [Fact]
    public void ComicTypesTurnsFadesAndEndsInDressing()
    {
        Boot("BookScene");
        Run(Chapters + "tap Scripts BookScene.PlayWithoutHintsConfirmation\nwait 0.5");
        Assert.Contains("\nPlayWithoutHintsConfirmation", Look());
        Run("tap PlayWithoutHintsConfirmation PlayWithoutHintsConfirmation.YesClick\nwait 1");
        string look = Look();
        // One second in, the first page is still typing: it has begun with R but not reached the
        // end of its sentence, and there is no skip button on a first read.
        Assert.Contains("comicText \"R", look);
        Assert.DoesNotContain("village.", look);
        Assert.DoesNotContain("skipComicButton", look);
        // A turn tap during typing shows the whole page instead of turning it.
        Run(Turn);
        Assert.Contains("comicText \"Red Hood wakes up early in her little village.\"", Look());
        // Half a second after the second turn the next picture is still fading in, so an alpha is
        // printed beside it, and the second page's text shows.
        Run(Turn + "wait 4\n" + Turn + "wait 0.5");
        look = Look();
        Assert.Contains("comicIcon [1] alpha=", look);
        Assert.Contains("comicText \"Mother asks her to fetch bread from the baker.\"", look);
        Run("wait 5");
        look = Look();
        // Five seconds on, with no tap, the third text is up and the picture line ends at its
        // sprite, with no alpha printed.
        Assert.Contains("comicIcon [2]\n", look);
        Assert.Contains("comicText \"She waves to her friends all along the road.\"", look);
        // A turn on the last page ends the comic, loads the dressing scene and marks the story
        // played.
        string log = Run(Turn + "wait 1");
        Assert.Contains("Comic End", log);
        Assert.Contains("[scene] DressingScene", log);
        Assert.True(Reg.storyPlayed[0]);
    }

    [Fact]
    public void ComicWithHintsOpensAtOnceAndReadOneCanSkip()
    {
        // With one hint and a played story, the tap skips the confirmation and the skip button
        // shows at once.
        Reg.unlockedHints[0] = 1;
        Reg.storyPlayed[0] = true;
        Boot("BookScene");
        Run(Chapters + "tap Scripts BookScene.PlayWithoutHintsConfirmation\nwait 1");
        string look = Look();
        Assert.DoesNotContain("PlayWithoutHintsConfirmation", look);
        Assert.Contains("comicPanel", look);
        Assert.Contains("skipComicButton", look);
    }
}
