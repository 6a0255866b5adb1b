/*
 * Check the rules around saved progress and the catalogs. GameData saves Reg to PlayerPrefs.txt
 * under the persistent data path, and GameData.Load reads it back, with a missing key leaving its
 * Reg value as it is. Reset restores the defaults, writing a new user's progress. The remaining
 * tests cover story numbering by book and chapter, the random mini-game pick, item lookup and
 * ownership by unlocked book, and item scores.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
    [Fact]
    public void SavedProgressLoadsFromAFreshFile()
    {
        Reg.blockAds = Reg.allStoriesUnlocked = Reg.allHintsUnlocked = Reg.watchIntro = true;
        Reg.unlockedStory[6] = true;
        Reg.miniGamesPlayed[19] = true;
        Reg.storyPlayed[0] = true;
        Reg.unlockedHints[5] = 3;
        Reg.grades[7] = 2;
        GameData.Save();
        // The copy goes to another folder, and the path is switched before Load, so the values can
        // only come from the file after Reset has cleared memory.
        string other = Path.Combine(Application.persistentDataPath, "copy");
        Directory.CreateDirectory(other);
        File.Copy(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), Path.Combine(other, "PlayerPrefs.txt"));
        GameData.Reset();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", other);
        GameData.Load();
        Assert.True(Reg.blockAds && Reg.allStoriesUnlocked && Reg.allHintsUnlocked && Reg.watchIntro);
        // The first two entries are true by default; entry 6 came from the file.
        Assert.Equal(new[] { true, true, false, false, false, false, true }, Reg.unlockedStory);
        Assert.True(Reg.miniGamesPlayed[19] && Reg.storyPlayed[0]);
        Assert.Equal(3, Reg.unlockedHints[5]);
        Assert.Equal(2, Reg.grades[7]);
    }

    [Fact]
    public void ResetRestoresDefaultsAndMissingKeysKeepReg()
    {
        Reg.watchIntro = Reg.blockAds = true;
        Reg.unlockedStory[2] = true;
        Reg.grades[0] = 3;
        Reg.currentBook = Book.ALICE;
        // No file exists yet, so Load keeps the values in memory; watchIntro stays true.
        GameData.Load();
        Assert.True(Reg.watchIntro);
        GameData.Save();
        // Reset sets the defaults in memory and also writes them, so the Load after it turns
        // watchIntro back to false.
        GameData.Reset();
        Assert.False(Reg.watchIntro || Reg.blockAds || Reg.unlockedStory[2]);
        Assert.Equal(new[] { true, true }, Reg.unlockedStory.Take(2));
        Assert.Equal(0, Reg.grades[0]);
        Assert.Equal(Book.REDHOOD, Reg.currentBook);
        Reg.watchIntro = true;
        GameData.Load();
        Assert.False(Reg.watchIntro);
    }

    [Fact]
    public void StoriesFollowChapterOrderPerBook()
    {
        Assert.Equal(20, Story.list.Length);
        Assert.Equal(Story.list.Length, Reg.storyPlayed.Length);
        for (int i = 0; i < Story.list.Length; i++)
            Assert.Equal((Chapter)(i + 1), Story.list[i].chapter);
        // Chapter counts for book values 0 to 6. Their running sums give each book's first story
        // number; for example, 0 + 4 = 4 for the third book.
        Assert.Equal(new[] { 0, 4, 3, 3, 3, 4, 3 }, Enumerable.Range(0, 7).Select(b => Story.GetChapterCount((Book)b)));
        // Chapters are counted from 1; chapter 4 of a book with three chapters gives -1.
        Assert.Equal(new[] { 4, 5, 6, -1 }, Enumerable.Range(1, 4).Select(p => Story.GetStoryNumber(Book.CINDERELLA, p)));
        Assert.Equal(-1, Story.GetStoryNumber(Book.GENERAL, 1));
        Assert.Equal("The Royal Ball", Story.GetChapterTitle(Book.CINDERELLA, 2));
        Assert.Equal(Chapter.ALICE_PARTY, Story.list[Story.GetStoryNumber(Book.ALICE, 3)].chapter);
    }

    [Fact]
    public void RandomMiniGameIsNeverFive()
    {
        Boot("Home");
        var seen = new HashSet<string>();
        // Sixty picks make it very likely that each allowed game turns up.
        for (int i = 0; i < 60; i++)
        {
            Reg.GotoMiniGames();
            string log = Run("wait 0.6");
            int at = log.IndexOf("[scene] MiniGame");
            Assert.True(at >= 0, log);
            // at + 8 skips "[scene] ", and the next 9 characters are the scene name, such as
            // MiniGame3.
            seen.Add(log.Substring(at + 8, 9));
        }
        Assert.Equal(new[] { "MiniGame1", "MiniGame2", "MiniGame3", "MiniGame4", "MiniGame6" }, seen.OrderBy(s => s));
        Assert.True(Reg.fromMiniGames);
    }

    [Fact]
    public void CatalogFindsItemsByTypeAndExactId()
    {
        Item dress = ItemManager.GetItem(ItemType.DRESS, "Dress_16");
        Assert.Equal(Book.REDHOOD, dress.book);
        Assert.Equal(Chapter.REDHOOD_EVERYDAY, dress.chapter);
        // Ids match case-sensitively, and only within the given type.
        Assert.Null(ItemManager.GetItem(ItemType.DRESS, "dress_16"));
        Assert.Null(ItemManager.GetItem(ItemType.DRESS, "Hair_1"));
        foreach (ItemType t in Enum.GetValues(typeof(ItemType)))
            Assert.All(ItemManager.GetItemList(t), item => Assert.Equal(t, item.type));
    }

    [Fact]
    public void OwnedItemsFollowUnlockedBooksAndHairIsAlwaysOwned()
    {
        Assert.Equal(ItemManager.GetItemList(ItemType.HAIR), ItemManager.GetOwnedItems(ItemType.HAIR));
        Item[] dresses = ItemManager.GetOwnedItems(ItemType.DRESS);
        // By default only the dresses Dress_16 to Dress_21 are owned.
        Assert.Equal(Enumerable.Range(16, 6).Select(n => "Dress_" + n), dresses.Select(i => i.id));
        Reg.unlockedStory[(int)Book.CINDERELLA] = true;
        // Unlocking a book owns every dress whose book value is at or below it.
        Assert.Equal(ItemManager.GetItemList(ItemType.DRESS).Where(i => i.book <= Book.CINDERELLA),
            ItemManager.GetOwnedItems(ItemType.DRESS));
        Reg.unlockedStory[(int)Book.GENERAL] = false;
        // Hair ownership depends on the GENERAL entry of unlockedStory.
        Assert.Empty(ItemManager.GetOwnedItems(ItemType.HAIR));
    }

    [Fact]
    public void ItemScoreIsTheStorysEntry()
    {
        Item item = new Item("x", Chapter.GENERAL, ItemType.TOP, Book.GENERAL, Vector2.zero, AccessoriesType.NONE, false);
        item.score = "10, 25,40";
        // score is a comma list indexed by story, with spaces ignored, so index 1 of "10, 25,40"
        // is 25.
        Assert.Equal(25, ItemManager.GetItemScore(item, 1));
    }
}
