/*
 * Follow the Intro narration by the clock, checking each line of dialogue and the matching part
 * object, then the save of watchIntro and the move to BookScene. Also check that the skip button
 * shows only when watchIntro is already set.
 */
using Xunit;

public class IntroTests : GameTest
{
    [Fact]
    public void NarrationChangesTextAndPartsThenSavesAndOpensBook()
    {
        Boot("Intro");
        Assert.DoesNotContain("skip", Look()); // only for those who watched it
        var steps = new (float at, int part, string text)[]
        {
            (2.5f, 1, "Waaaa, what a huge library!"),
            (10f, 2, "Eh? What is this?"),
            (22f, 3, "Oh no! Why are the pages flying around?"),
            (37.5f, 4, "I've been sleeping here for hundred of years  before you woke me up"),
            (44.6f, 5, "[CAMILLA] : So you came from this book?"),
        };
        // now holds the time since boot, so each wait covers only the gap to the next step, for
        // example 10 - 2.5 = 7.5 s.
        float now = 0;
        foreach (var s in steps)
        {
            Run("wait " + (s.at - now));
            now = s.at;
            string look = Look();
            Assert.Contains("dialogText \"" + s.text + "\"", look);
            Assert.Contains("Intro_Part_" + s.part + "\n", look);
            // The previous part must be gone, so parts replace each other instead of stacking.
            Assert.DoesNotContain("Intro_Part_" + (s.part - 1), look);
        }
        // At 44.6 + 47 = 91.6 s the guardian face is showing and the flag is still unset; 21 s
        // later the scene has ended.
        Run("wait 47");
        Assert.Contains("BookGuardianFace <pet_2>", Look());
        Assert.False(Reg.watchIntro);
        string log = Run("wait 21");
        Assert.Contains("END\n", log);
        Assert.Contains("[scene] BookScene", log);
        // Clearing the flag and loading proves that the intro wrote true to the saved file and did
        // not just set it in memory.
        Reg.watchIntro = false;
        GameData.Load();
        Assert.True(Reg.watchIntro);
    }

    [Fact]
    public void SkipGoesHome()
    {
        Reg.watchIntro = true;
        Boot("Intro");
        Assert.Contains("skip", Look());
        Assert.Contains("[scene] Home", Run("tap Scripts IntroSceneScript.BackToHome\nwait 1"));
    }
}
