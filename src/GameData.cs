/*
 * Saves the static Reg progress fields to PlayerPrefs and reads them back. Save writes the four
 * flags and five tables, then flushes. Load reads the same keys and passes Reg's current values as
 * the defaults. Reset sets Reg back to its starting values and then calls Save. Load fills Reg's
 * existing arrays in place, so the array lengths Reg holds decide how many indices are read or
 * written.
 */
using UnityEngine;

/// <summary>
/// Keeps Reg's progress in PlayerPrefs: one key per flag, and "name_index" keys for the tables.
/// Flags are stored as 0/1 ints.
/// </summary>
public class GameData {

    public static void Save() {
        SetBool("blockAds", Reg.blockAds);
        SetBool("allStoriesUnlocked", Reg.allStoriesUnlocked);
        SetBool("allHintsUnlocked", Reg.allHintsUnlocked);
        SetBool("watchIntro", Reg.watchIntro);

        // The overload follows the array type: bool tables go through SetBool and int tables go
        // straight to SetInt. For example, unlockedStory[2] is stored as "unlockedStory_2".
        SaveTable("unlockedStory", Reg.unlockedStory);
        SaveTable("miniGamesPlayed", Reg.miniGamesPlayed);
        SaveTable("storyPlayed", Reg.storyPlayed);
        SaveTable("unlockedHints", Reg.unlockedHints);
        SaveTable("grades", Reg.grades);

        // Writes the preferences to storage now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// A key that was never saved leaves Reg's current value.
    /// </summary>
    public static void Load() {
        Reg.blockAds = GetBool("blockAds", Reg.blockAds);
        Reg.allStoriesUnlocked = GetBool("allStoriesUnlocked", Reg.allStoriesUnlocked);
        Reg.allHintsUnlocked = GetBool("allHintsUnlocked", Reg.allHintsUnlocked);
        Reg.watchIntro = GetBool("watchIntro", Reg.watchIntro);

        // Only indices below the current array length are read, and stored keys beyond it are
        // ignored.
        LoadTable("unlockedStory", Reg.unlockedStory);
        LoadTable("miniGamesPlayed", Reg.miniGamesPlayed);
        LoadTable("storyPlayed", Reg.storyPlayed);
        LoadTable("unlockedHints", Reg.unlockedHints);
        LoadTable("grades", Reg.grades);
    }

    /// <summary>
    /// Puts every Reg field back to its starting value and saves that over the old progress.
    /// </summary>
    public static void Reset() {
        Reg.blockAds = false;
        Reg.allStoriesUnlocked = false;
        Reg.allHintsUnlocked = false;
        // The first two entries start unlocked, and this table has seven entries while the other
        // tables have twenty.
        Reg.unlockedStory = new bool[] { true, true, false, false, false, false, false };
        Reg.miniGamesPlayed = new bool[20];
        Reg.storyPlayed = new bool[20];
        Reg.unlockedHints = new int[20];
        Reg.grades = new int[20];
        Reg.watchIntro = false;
        // Save does not write the fields from here on, so they are reset only in memory.
        Reg.newUnlockedBook = 0;
        Reg.hintCount = 0;
        Reg.fromMiniGames = false;
        Reg.currentBook = Book.REDHOOD;
        Reg.currentBookPage = 1;
        Save();
    }

    static void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    static bool GetBool(string key, bool defaultValue) {
        // Any stored value other than 1 reads as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static void SaveTable(string key, bool[] table) {
        for (int i = 0; i < table.Length; i++)
            SetBool(key + "_" + i, table[i]);
    }

    static void SaveTable(string key, int[] table) {
        for (int i = 0; i < table.Length; i++)
            PlayerPrefs.SetInt(key + "_" + i, table[i]);
    }

    static void LoadTable(string key, bool[] table) {
        for (int i = 0; i < table.Length; i++)
            table[i] = GetBool(key + "_" + i, table[i]);
    }

    static void LoadTable(string key, int[] table) {
        for (int i = 0; i < table.Length; i++)
            table[i] = PlayerPrefs.GetInt(key + "_" + i, table[i]);
    }
}
