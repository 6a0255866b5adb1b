/*
 * Drive the Home scene through text commands and check both the printed log and the scene dump.
 * The tests cover the startup sounds and loaded progress, the pulsing start label, and the start
 * route, which leads to Intro or BookScene depending on watchIntro. They also cover the wipe of
 * saved data, the mini-game buttons, the settings panel and the exit popup. Because Boot restarts
 * the game at a scene, a test can save progress, change Reg in memory, then boot again to see
 * which values came from the saved file.
 */
using UnityEngine;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void HomeShowsTextsPulsesAndLoadsProgress()
    {
        // Saving with the flag set and then clearing it in memory means the assert after Boot can
        // only pass if Boot loaded the saved file.
        Reg.watchIntro = true;
        GameData.Save();
        Reg.watchIntro = false;
        string log = Boot("Home");
        Assert.Contains("[scene] Home", log);
        // Both sounds must appear on adjacent log lines in this order.
        Assert.Contains("[sound] MAINMENU\n[sound] magicalStories_fairyTale", log);
        Assert.True(Reg.watchIntro);
        Run("wait 1");
        string look = Look();
        // The look is taken one second after boot; the later looks at two and three seconds show
        // the label scale swinging between 1.19 and 1.01 each second.
        Assert.Contains("versionText \"Ver 0.7.0\"", look);
        // The expected year comes from the clock, so the assert holds in any year.
        Assert.Contains("copyrightText \"(c) " + System.DateTime.Now.Year + " Developed and Published by Melletia\"", look);
        Assert.Contains("tapToStart scale=(1.19, 1.19)", look);
        Run("wait 1");
        Assert.Contains("tapToStart scale=(1.01, 1.01)", Look());
        Run("wait 1");
        Assert.Contains("tapToStart scale=(1.19, 1.19)", Look());
    }

    [Fact]
    public void StartGoesToIntroFirstThenToBookScene()
    {
        Boot("Home");
        // At 0.4 s after the tap the click sound has played but no scene has loaded, while the
        // next 0.2 s brings Intro, so the load falls between 0.4 and 0.6 s. A new user's progress
        // has watchIntro false, which sends the start button to Intro.
        string log = Run("tap Scripts MainMenuScript.GotoBookScene\nwait 0.4");
        Assert.Contains("[sound] cring", log);
        Assert.DoesNotContain("[scene]", log);
        Assert.Contains("[scene] Intro", Run("wait 0.2"));

        Reg.watchIntro = true;
        Boot("Home");
        Assert.Contains("[scene] BookScene", Run("tap Scripts MainMenuScript.GotoBookScene\nwait 1"));
    }

    [Fact]
    public void LeftShiftWipesProgressAndSavedFile()
    {
        Reg.watchIntro = true;
        Reg.unlockedStory[3] = true;
        GameData.Save();
        Boot("Home");
        // Music is muted before the wipe so that the reboot can show the mute outlives the reset.
        Run("tap Setting Setting.MusicClick");
        Assert.Contains("RESET ALL DATA", Run("key LeftShift"));
        Assert.False(Reg.watchIntro);
        Assert.False(Reg.unlockedStory[3]);
        // Setting the flags again in memory and rebooting shows that the wipe also rewrote the
        // saved file: Load brings back unlockedStory[3] false, and watchIntro false still routes
        // the start button to Intro.
        Reg.watchIntro = Reg.unlockedStory[3] = true;
        Boot("Home");
        Assert.False(Reg.unlockedStory[3]);
        Assert.Contains("icon [musicOffSprite]", Look());
        Assert.Contains("[scene] Intro", Run("tap Scripts MainMenuScript.GotoBookScene\nwait 1"));
    }

    [Fact]
    public void MoreGamesShowsPublisherPanel()
    {
        Boot("Home");
        Assert.Contains("[more games]", Run("tap Scripts MainMenuScript.MoregamesClicked"));
    }

    [Fact]
    public void MiniGameButtonsLoadTheirSceneOnlyForOneToSix()
    {
        // n runs from 0 to 7, one value past each end of the accepted range 1 to 6.
        for (int n = 0; n <= 7; n++)
        {
            Boot("Home");
            string log = Run("tap Scripts MainMenuScript.GotoMiniGame " + n + "\nwait 1");
            if (n >= 1 && n <= 6) Assert.Contains("[scene] MiniGame" + n, log);
            else Assert.DoesNotContain("[scene]", log);
        }
    }

    [Fact]
    public void SettingsOpenCloseMuteCreditsAndLeave()
    {
        Boot("Home");
        Run("tap Setting Setting.SettingClicked\ntap Setting Setting.SettingClicked\nwait 0.6");
        Assert.Contains("blackBG", Look()); // the second click came mid-animation: ignored
        // A third tap after the animation closes the panel that the first tap opened.
        Run("tap Setting Setting.SettingClicked\nwait 0.6");
        Assert.DoesNotContain("blackBG", Look());

        Run("tap Setting Setting.MusicClick\ntap Setting Setting.SoundClick");
        Assert.Contains("icon [musicOffSprite]", Look());
        Assert.Contains("icon [soundOffSprite]", Look());
        // With sound muted, closing the panel logs no sound at all.
        Assert.DoesNotContain("[sound]", Run("tap Setting Setting.SettingClicked\nwait 0.6"));

        Assert.DoesNotContain("magicalStories", Boot("Home")); // a restart keeps both switches
        Assert.Contains("icon [musicOffSprite]", Look());
        Assert.Contains("icon [soundOffSprite]", Look());
        Run("tap Setting Setting.MusicClick\ntap Setting Setting.SoundClick");
        Assert.Contains("icon [musicOnSprite]", Look());
        // Once sound is back on, opening the credits plays the button click and adds the credits
        // screen as a root object.
        Assert.Contains("[sound] buttonClick", Run("tap Setting Setting.CreditsClick\nwait 0.6"));
        Assert.Contains("CreditScreen(Clone)\n  bgImage\n", Look());
        Run("tap CreditScreen(Clone) CreditsScreen.Hide\nwait 0.6");
        Assert.DoesNotContain("CreditScreen", Look());

        Assert.Contains("[scene] Intro", Run("tap Setting Setting.GotoIntro\nwait 1"));
        Boot("BookScene");
        // Setting also answers in BookScene, where its home button returns to Home.
        Assert.Contains("[scene] Home", Run("tap Setting Setting.HomeClick\nwait 1"));
    }

    [Fact]
    public void ExitPopupPausesOnceOpenNoResumesYesQuits()
    {
        Boot("Home");
        Run("show ExitPopup\nwait 0.3");
        // At 0.3 s the popup is still opening and time still runs; by 0.6 s the game is paused, so
        // the pause waits for the opening to finish.
        Assert.Equal(1, Time.timeScale);
        Run("wait 0.3");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ExitPopup\n  popupBase\n", Look());
        Run("tap ExitPopup ExitPopup.ClickNo\nwait 0.4");
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain("ExitPopup", Look());

        Boot("Home");
        // Yes quits only once the popup has had 0.6 s to open.
        Assert.Contains("[quit]", Run("show ExitPopup\nwait 0.6\ntap ExitPopup ExitPopup.ClickYes"));
    }
}
