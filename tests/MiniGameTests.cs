/*
 * Play each of the six mini-games through commands, reading the screen back with regexes over the
 * Look dump. A winning path must show the hint count and save it under unlockedHints_ plus the
 * current story, and a losing path must give nothing. Tests pick a nonzero Story.currentStory to
 * see which key a win writes; otherwise GameTest leaves it at 0. Losing tests preset
 * Reg.unlockedHints[0] and read key 0, where -1 means nothing was written. Helpers turn what is on
 * screen into input: the word's button order, the catch item's number, and the fewest slides for
 * the puzzle, found by a breadth-first search.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
    // The sprite of each root object of that name, in order.
    static string[] Sprites(string name, string look = null) =>
        Regex.Matches(look ?? Look(), "^" + Regex.Escape(name) + @" \[(\w+)\]", RegexOptions.Multiline)
            .Select(m => m.Groups[1].Value).ToArray();

    /// <summary>
    /// World x of the object that GameObject.Find returns for that name.
    /// </summary>
    static float X(string name) => GameObject.Find(name).transform.position.x;

    /// <summary>
    /// Every object from Engine.All(false) whose name is exactly the falling-book clone name.
    /// </summary>
    static GameObject[] Books() => Engine.All(false).Where(g => g.name == "FallingBook(Clone)").ToArray();

    /// <summary>
    /// The -1 default tells a key that was never written apart from a saved count of 0.
    /// </summary>
    static int Saved(int story) => PlayerPrefs.GetInt("unlockedHints_" + story, -1);

    [Fact]
    public void MemoryPairsStayOpenAndAllSixGiveThreeHints()
    {
        Story.currentStory = 4;
        Boot("MiniGame1");
        // After a click on card 1, the look still lists all 12 faces while they are shown at the
        // start.
        string[] faces = Sprites("Card(Clone)", Run("wait 1\nclick Card(Clone)#1\nlook"));
        // Twelve cards with six distinct faces.
        Assert.Equal(12, faces.Distinct().Count() * 2);
        // At 8.9 s the faces are still shown; by 10.5 s every card is blank, so the preview ends
        // in between.
        Assert.Equal(faces, Sprites("Card(Clone)", Run("wait 7.9\nlook")));
        Run("wait 1.6");
        Assert.All(Sprites("Card(Clone)"), s => Assert.Equal("blankCard", s));
        // Grouping card numbers 1 to 12 by face gives the six pairs; each pair is opened by its
        // first and last card, with 0.7 s to settle.
        foreach (var pair in Enumerable.Range(1, 12).GroupBy(i => faces[i - 1]))
            Run($"click Card(Clone)#{pair.First()}\nclick Card(Clone)#{pair.Last()}\nwait 0.7");
        // Matched pairs stay face up.
        Assert.Equal(faces, Sprites("Card(Clone)"));
        Assert.Contains("scoreText \"6/6\"", Look());
        Assert.Contains("resultText \"CONGRATULATION!\\nYou just unlocked 3 hints\"", Look());
        // Story 4 was set at the start, so the count lands under key 4.
        Assert.Equal(3, Saved(4));
    }

    [Fact]
    public void MemoryMismatchFlipsBackAndTimerEndsWithHalfThePairs()
    {
        Boot("MiniGame1");
        string[] faces = Sprites("Card(Clone)", Run("wait 0.5\nlook"));
        Run("wait 9.5");
        // b is the 1-based number of the first card whose face differs from card 1, so the two
        // clicks are sure to mismatch.
        int a = 1, b = System.Array.FindIndex(faces, f => f != faces[0]) + 1;
        Run($"click Card(Clone)#{a}\nclick Card(Clone)#{b}\nwait 0.3");
        // The mismatched card still shows its face 0.3 s after the clicks and is blank by 1.0 s.
        Assert.Equal(faces[0], Sprites("Card(Clone)")[0]);
        Run("wait 0.7");
        Assert.Equal("blankCard", Sprites("Card(Clone)")[0]);
        // Only three of the six pairs are matched before the timer runs out.
        foreach (var pair in Enumerable.Range(1, 12).GroupBy(i => faces[i - 1]).Take(3))
            Run($"click Card(Clone)#{pair.First()}\nclick Card(Clone)#{pair.Last()}\nwait 0.7");
        Run("wait 30");
        Assert.Contains("timerText \"0:00\"", Look());
        // Three pairs out of six give 1 hint, where all six gave 3.
        Assert.Contains("You just unlocked 1 hints", Look());
        Assert.Equal(1, Saved(0));
    }

    // MiniGame2: taps the letter buttons (1-based) in order.
    static void Spell(IEnumerable<int> buttons) =>
        Run(string.Join("\n", buttons.Select(i => $"tap LetterButton(Clone)#{i} LetterButton.OnButtonClick")));

    /// <summary>
    /// Reads the target word from the hint sprite name, uppercased, and the letters from the button
    /// texts in screen order. For each letter of the word it takes the first button with that
    /// letter that is not used yet, so repeated letters use different buttons. The result is
    /// 1-based: word ABA with buttons B, A, A gives 2, 1, 3.
    /// </summary>
    static int[] RightOrder(string look)
    {
        string word = Regex.Match(look, @"hint \[(\w+)\]").Groups[1].Value.ToUpper();
        var letters = Regex.Matches(look, "buttonText \"(\\w)\"").Select(m => m.Groups[1].Value[0]).ToList();
        var order = new List<int>();
        foreach (char c in word)
            order.Add(Enumerable.Range(0, letters.Count).First(i => letters[i] == c && !order.Contains(i + 1)) + 1);
        return order.ToArray();
    }

    [Fact]
    public void WordRightAnswerGivesTheHeartsLeft()
    {
        Story.currentStory = 2;
        Boot("MiniGame2");
        int[] right = RightOrder(Run("wait 1\nlook"));
        // Spelling the word backwards is treated as a wrong answer.
        Spell(right.Reverse());
        Run("tap Scripts MiniGame2Script.CheckAnswer");
        // One wrong check breaks the third heart.
        Assert.Contains("heart3 <break>", Look());
        // One delete per letter empties the answer.
        Run(string.Concat(Enumerable.Repeat("tap Scripts MiniGame2Script.DeleteAnswer\n", right.Length)));
        Assert.Contains("answerText \"\"", Look());
        Spell(right);
        // With one heart broken the right answer is worth 2 hints, and 1.6 s is enough for the
        // result to appear.
        Assert.Contains("Right answer", Run("tap Scripts MiniGame2Script.CheckAnswer\nwait 1.6"));
        Assert.Contains("You just unlocked 2 hints", Look());
        Assert.Equal(2, Saved(2));
    }

    [Fact]
    public void WordCheckWaitsForAllLettersAndThreeWrongChecksGiveNothing()
    {
        // Presetting a count shows the loss leaves it alone and saves nothing.
        Reg.unlockedHints[0] = 1;
        Boot("MiniGame2");
        int[] wrong = RightOrder(Run("wait 1\nlook")).Reverse().ToArray();
        Spell(wrong.SkipLast(1));
        // The check button stays off until every letter is placed.
        Assert.Contains("checkButton (off)", Look());
        Spell(wrong.TakeLast(1));
        Assert.Contains("checkButton (on)", Look());
        Run("tap Scripts MiniGame2Script.DeleteAnswer");
        Assert.Contains("checkButton (off)", Look());
        // Deleting the last letter switches the check button off and turns exactly one letter
        // button back on.
        Assert.Single(Regex.Matches(Look(), @"LetterButton\(Clone\) \(on\)"));
        Spell(wrong.TakeLast(1));
        // Two wrong checks break two hearts without ending the game; the third one ends it.
        Run("tap Scripts MiniGame2Script.CheckAnswer\ntap Scripts MiniGame2Script.CheckAnswer");
        Assert.DoesNotContain("resultText", Look());
        Run("tap Scripts MiniGame2Script.CheckAnswer\nwait 0.6");
        Assert.Contains("heart1 <break>", Look());
        Assert.Contains("resultText \"GAME OVER!\\nSorry, you got nothing\"", Look());
        Assert.Equal(1, Reg.unlockedHints[0]);
        Assert.Equal(-1, Saved(0));
    }

    // MiniGame3: one throw landing in the bin; gives the item's number.
    static int Throw()
    {
        // The item needs 1.1 s after AddItem to appear. Its clone name is BouncingItem, one digit,
        // then (Clone).
        string item = Regex.Match(Run("tap Scripts MiniGame3Script.AddItem\nwait 1.1\nlook"), @"BouncingItem\d\(Clone\)").Value;
        Run("trigger bin " + item + "\nwait 0.1");
        // Index 12 is that digit, the first character after the 12 letters of BouncingItem. Tests
        // count items numbered below 7 as right.
        return item[12] - '0';
    }

    [Fact]
    public void CatchTimerMovesAndThrows()
    {
        Boot("MiniGame3");
        Run("wait 1\ntap Scripts MiniGame3Script.StartGame\ntap Scripts MiniGame3Script.ChangeDirection 1\nwait 3");
        // Three seconds moving right put the player at x 5, and the camera follows it.
        Assert.Equal(5f, X("player"));
        Assert.Equal(5f, X("Main Camera"));
        Assert.Contains("timerText \"1:28\"", Look());
        Run("tap Scripts MiniGame3Script.ChangeDirection -1\nwait 6");
        // Turning left mirrors the player through scale x -1.
        Assert.Equal(-6.5f, X("player"));
        Assert.Contains("player scale=(-1, 1)\n  anim <lari>\n", Look());
        string look = Run("tap Scripts MiniGame3Script.AddItem\nwait 1.1\nlook");
        Assert.Matches(@"BouncingItem\d\(Clone\)", look);
        // Each AddItem makes the creature play its throw animation.
        Assert.Contains("creature\n  anim <throw>", look);
    }

    [Fact]
    public void CatchFiveRightItemsEndWithThreeHints()
    {
        Story.currentStory = 3;
        Boot("MiniGame3");
        // The loop keeps throwing until four right items are caught, skipping wrong ones; the item
        // count then reads 4 and no result shows.
        for (int right = 0; right < 4; ) if (Throw() < 7) right++;
        Assert.Contains("itemCountText \"Item : 4\"", Look());
        Assert.DoesNotContain("resultText", Look());
        // The fifth right item ends the game, and 1.1 s later 3 hints are saved under story 3.
        while (Throw() >= 7) { }
        Run("wait 1.1");
        Assert.Contains("CONGRATULATION!\\nYou just unlocked 3 hints", Look());
        Assert.Equal(3, Saved(3));
    }

    [Fact]
    public void CatchTimerEndsWithAHintPerTwoItems()
    {
        Boot("MiniGame3");
        // Three right items are caught before StartGame.
        for (int right = 0; right < 3; ) if (Throw() < 7) right++;
        Run("tap Scripts MiniGame3Script.StartGame");
        // At 89 s there is still no result; by 93 s the timer reads 0:00 and the three items have
        // given 2 hints.
        Run("wait 89");
        Assert.DoesNotContain("resultText", Look());
        Run("wait 4");
        Assert.Contains("timerText \"0:00\"", Look());
        Assert.Contains("You just unlocked 2 hints", Look());
        Assert.Equal(2, Saved(0));
    }

    [Fact]
    public void OverManyThrowsAWrongItemComesAndThreeBreakAllHearts()
    {
        Reg.unlockedHints[0] = 1;
        UnityEngine.Random.InitState(1); // three wrong items before five right ones
        Boot("MiniGame3");
        int tries = 0;
        while (Throw() < 7) Assert.True(++tries < 20, "no wrong item in 20 throws");
        // One wrong item breaks the third heart.
        Assert.Contains("heart3 <break>", Look());
        while (!Look().Contains("heart1 <break>")) Throw();
        // More throws continue until the first heart breaks, which ends the game.
        Run("wait 1.1");
        Assert.Contains("resultText \"GAME OVER!\\nSorry, you got nothing\"", Look());
        Assert.Equal(-1, Saved(0));
    }

    [Fact]
    public void RunnerSwipesChangeLaneSpawnerStacksAndRestartGoesToDressing()
    {
        Boot("Home");
        Run("tap Scripts MainMenuScript.GotoMiniGame 4\nwait 1");
        // After one second of loading, the black fade image is fully transparent.
        Assert.Contains("blackImage alpha=0", Look());
        // A 100-unit swipe to the right moves the player one lane, to x 2, and shows the kanan
        // sprite.
        Run("swipe 100 0\nwait 0.3");
        Assert.Equal(2f, X("player"));
        Assert.Contains("player <kanan>", Look());
        // Two left swipes with small vertical drift take the player from 2 to -2. The diagonal 50,
        // 50 swipe does not move it back right.
        Run("swipe -100 20\nwait 0.3\nswipe -100 -20\nwait 0.3\nswipe 50 50\nwait 0.3");
        Assert.Equal(-2f, X("player"));
        Assert.Contains("player <kiri>", Look());
        // Letting the first shelf leave the spawner's trigger adds one new shelf, Obs1, Obs1A or
        // Obs1B, as a root object.
        Run("untrigger ObstacleSpawner Obs1");
        Assert.Matches(@"\nObs1[AB]?\(Clone\)\n", Look());
        Assert.Contains("[scene] DressingScene", Run("tap Scripts MiniGame4Script.RestartLevel\nwait 1"));
    }

    [Fact]
    public void RunnerShelvesFollowTheirCodesAndFloorsFloors()
    {
        // next lists, for each shelf code, the codes allowed to follow it.
        var next = new Dictionary<string, string[]> {
            ["Obs1"] = new[] { "Obs1", "Obs1A", "Obs1B" }, ["Obs1A"] = new[] { "Obs2" }, ["Obs1B"] = new[] { "Obs3" },
            ["Obs2"] = new[] { "Obs2", "Obs2A" }, ["Obs2A"] = new[] { "Obs1" },
            ["Obs3"] = new[] { "Obs3", "Obs3A" }, ["Obs3A"] = new[] { "Obs1" } };
        Boot("MiniGame4");
        string last = "Obs1", target = "Obs1";
        for (int i = 0; i < 25; i++)
        {
            // Each pass makes the newest shelf leave the spawner and reads the names of all shelf
            // clones in the look, oldest first.
            string[] shelves = Regex.Matches(Run($"untrigger ObstacleSpawner {target}\nlook"), @"^(Obs\w+)\(Clone\)$", RegexOptions.Multiline)
                .Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(i + 1, shelves.Length);
            // Each new shelf must be one that next allows after the previous one.
            Assert.Contains(shelves[i], next[last]);
            last = shelves[i];
            // The newest clone is picked by its count among clones of that name; for example, a
            // third Obs2 gives Obs2(Clone)#3.
            target = $"{last}(Clone)#{shelves.Count(s => s == last)}";
        }
        // The MovingFloor leaving the spawner makes a new MovingFloor clone.
        Assert.Contains("\nMovingFloor(Clone)\n", Run("untrigger ObstacleSpawner MovingFloor\nlook"));
        Assert.Contains("[scene] BookScene", Run("tap Scripts MiniGame4Script.GotoNextScene\nwait 1"));
    }

    // MiniGame5: the fewest clicks (cells row * 4 + column) putting p1 p2 / p3 p4 in the centre.
    static List<int> Solve(int[] p, int empty)
    {
        // Packs the state into one int, 4 bits per cell: p1 to p4 first, then the empty cell.
        int Key(int[] s) => s.Aggregate(0, (k, v) => k * 16 + v);
        // from links each reached state to its parent key and the cell clicked to reach it; the
        // start state has parent -1.
        var from = new Dictionary<int, (int prev, int cell)> { [Key(p.Append(empty).ToArray())] = (-1, -1) };
        var queue = new Queue<int[]>(new[] { p.Append(empty).ToArray() });
        // Breadth-first, so the first state that reaches the goal has the fewest clicks. The loop
        // has no exit other than reaching the goal.
        while (true)
        {
            int[] s = queue.Dequeue();
            // Cells 5, 6, 9 and 10 are the centre 2 by 2 of the 4 by 4 board.
            if (s[0] == 5 && s[1] == 6 && s[2] == 9 && s[3] == 10)
            {
                var path = new List<int>();
                // Walks the parent links back from the goal, inserting at the front so the clicks
                // come out in play order.
                for (int k = Key(s); from[k].prev != -1; k = from[k].prev) path.Insert(0, from[k].cell);
                return path;
            }
            int e = s[4];
            // The neighbours of the empty cell; e % 4 stops left and right moves from wrapping
            // rows. Empty at 15 gives 11 and 14, since 19 falls off the board and 15 sits in the
            // last column.
            foreach (int n in new[] { e - 4, e + 4, e % 4 > 0 ? e - 1 : -1, e % 4 < 3 ? e + 1 : -1 })
            {
                if (n < 0 || n > 15) continue;
                // Clicking n slides its piece into e; if the piece is one of p1 to p4, its cell
                // becomes e. Other pieces are not tracked.
                int[] t = s.Select(v => v == n ? e : v).ToArray();
                t[4] = n;
                // TryAdd only adds unseen states, so each state is queued once.
                if (from.TryAdd(Key(t), (Key(s), n))) queue.Enqueue(t);
            }
        }
    }

    // The clicks, each with time for its slide, that solve the puzzle on screen.
    static List<string> SolvingClicks()
    {
        // The 15 piece clones are listed in clone order.
        string[] pieces = Sprites("PuzzleBase(Clone)", Run("wait 0.5\nlook"));
        Assert.Equal(15, pieces.Length);
        // Clone k is assumed to start at cell k - 1, with cell 15 empty; 0 marks the empty cell.
        int[] at = Enumerable.Range(1, 15).Append(0).ToArray(); // clone number at each cell
        int empty = 15;
        var clicks = new List<string>();
        foreach (int cell in Solve(new[] { "p1", "p2", "p3", "p4" }.Select(n => System.Array.IndexOf(pieces, n)).ToArray(), 15))
        {
            // Each click targets the clone currently at that cell, which changes as pieces slide.
            clicks.Add($"click PuzzleBase(Clone)#{at[cell]}\nwait 0.15");
            (at[empty], at[cell], empty) = (at[cell], 0, cell);
        }
        return clicks;
    }

    [Fact]
    public void PuzzleSlidesUntilTheCentreIsRightForThreeHints()
    {
        Story.currentStory = 7;
        Boot("MiniGame5");
        foreach (string click in SolvingClicks()) Assert.DoesNotContain("Impossible", Run(click));
        Run("wait 2.1");
        Assert.Contains("resultText \"CONGRATULATION!\\nYou just unlocked 3 hints\"", Look());
        Assert.Equal(3, Saved(7));
    }

    [Fact]
    public void PuzzleRefusesAFarPieceAndTheTimerEndsWithNothing()
    {
        Reg.unlockedHints[0] = 2;
        Boot("MiniGame5");
        List<string> clicks = SolvingClicks();
        // Clone 1 starts at cell 0, far from the empty cell 15.
        Assert.Contains("Impossible to move", Run("click PuzzleBase(Clone)#1"));
        foreach (string click in clicks.SkipLast(1)) Run(click);
        while (!Look().Contains("timerText \"0:00\"")) Run("wait 0.5");
        Assert.DoesNotContain("resultText", Look());
        Run(clicks.Last() + "\nwait 3"); // the last slide comes too late
        Assert.Contains("resultText \"GAME OVER!\\nSorry, you got nothing\"", Look());
        // After this loss the key holds 0.
        Assert.Equal(0, Saved(0));
    }

    [Fact]
    public void TowerFirstBookSetsTheTargetAndClicksMoveTheStack()
    {
        Boot("MiniGame6");
        string look = Run("wait 0.5\nlook");
        // The first book's sprite is the target, and book4 shows the same sprite.
        string target = Sprites("FirstBook", look)[0];
        Assert.Contains($"book4 [{target}]", look);
        Run("tap Scripts MiniGame6Script.DestroyInstruction\ntap Scripts MiniGame6Script.MakeGameStart\nwait 2.7");
        Assert.DoesNotContain("instructionPanel", Look());
        // The first falling book appears after 2.7 s in one of the lanes -2, 0 or 2.
        Assert.Contains(X("FallingBook(Clone)"), new[] { -2f, 0f, 2f });
        // A click at screen x 600 moves both chara and the stack base one lane right, to 2; a
        // click at x 100 moves them left.
        Run("click Scripts 600 640\nwait 0.3");
        Assert.Equal(2f, X("chara"));
        Assert.Equal(2f, X("FirstBook"));
        Assert.Contains("[sound] bouncedBall", Run("collide FallingBook(Clone) FirstBook"));
        Run("click Scripts 100 640\nwait 0.3");
        // The book that landed on the stack moves with it, to 0.
        Assert.Equal(0f, X("FallingBook(Clone)"));
        Assert.Contains("timerText \"0:27\"", Look());
    }

    [Fact]
    public void TowerBookRightOfTheStackFallsThroughToTheDestroyer()
    {
        Boot("MiniGame6");
        // Clicking left at the start moves the stack to x -2.
        Run("wait 0.5\ntap Scripts MiniGame6Script.DestroyInstruction\ntap Scripts MiniGame6Script.MakeGameStart\nclick Scripts 100 640");
        int n = 0;
        // A new book falls every 2.7 s until one falls outside lane -2; n ends as that book's
        // 1-based number.
        do Run("wait 2.7"); while (Books()[n++].transform.position.x == -2f);
        string book = "FallingBook(Clone)#" + n;
        // A book away from the stack makes no bounce sound.
        Assert.DoesNotContain("bouncedBall", Run($"collide {book} FirstBook"));
        Run($"trigger {book} ObjectDestoyer\ntrigger FirstBook ObjectDestoyer\nwait 0.1");
        // The destroyer removes that falling book only; FirstBook stays on screen.
        Assert.Equal(n - 1, Books().Length);
        Assert.Contains("\nFirstBook [", Look());
    }

    [Fact]
    public void TowerTenBooksScoreTheMatchesAndTheTimerAloneGivesNothing()
    {
        Story.currentStory = 9;
        Boot("MiniGame6");
        Run("wait 0.5\ntap Scripts MiniGame6Script.DestroyInstruction\ntap Scripts MiniGame6Script.MakeGameStart\nclick Scripts 600 640");
        // Nine books land on the stack 2.7 s apart; with FirstBook, the stack holds ten books.
        for (int i = 1; i <= 9; i++) Run($"wait 2.7\ncollide FallingBook(Clone)#{i} FirstBook");
        string look = Run("wait 1.1\nlook");
        // right counts the books matching the target sprite, plus FirstBook itself.
        int right = Sprites("FallingBook(Clone)", look).Count(s => s == Sprites("FirstBook", look)[0]) + 1;
        // The thresholds are 9 or more for 3 hints, 5 to 8 for 2, 2 to 4 for 1, else 0; for
        // example, 6 matches give 2.
        int hints = right >= 9 ? 3 : right >= 5 ? 2 : right >= 2 ? 1 : 0;
        Assert.Contains("TopObjectDestoyer", look);
        // "hint" also matches "hints".
        Assert.Contains($"You just unlocked {hints} hint", look);
        Assert.Equal(hints, Saved(9));
        Boot("MiniGame6");
        // Without any click, the 33 s run out the timer.
        Run("wait 0.5\ntap Scripts MiniGame6Script.DestroyInstruction\ntap Scripts MiniGame6Script.MakeGameStart\nwait 33");
        Assert.Contains("resultText \"GAME OVER!\\nSorry you got nothing\"", Look());
        // The second game saves nothing over story 9's count.
        Assert.Equal(hints, Saved(9));
    }
}
