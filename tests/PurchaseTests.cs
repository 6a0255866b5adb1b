/*
 * Open the in-app purchase popup and tap its products. Every purchase is declined unless
 * UnityPurchasing.ApproveNextPurchaseForTests comes just before the tap. Approved purchases must
 * show their message and write their PlayerPrefs keys. The Home shop's buttons switch off for
 * whatever Reg marks as already unlocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    /// <summary>
    /// Boots BookScene, waits 4 s before opening the popup, gives it 0.5 s to open, then runs the
    /// extra commands.
    /// </summary>
    static string Shop(string more)
    {
        Boot("BookScene");
        return Run("wait 4\ntap Scripts BookScene.ShowIAPPopUp\nwait 0.5\n" + more);
    }

    [Fact]
    public void UnpaidPurchaseRefusedApprovedOneUnlocksStories()
    {
        // With no approval queued, the purchase is declined and restore is not supported, so
        // nothing is unlocked.
        string log = Shop("tap IAPPopUp IAPPopUp.UnlockStories\ntap IAPPopUp IAPPopUp.RestorePurchases");
        Assert.Contains("PurchaseFailed. Product: 'com.melletia.magicalstoriesfairytale.unlockstories', reason: PaymentDeclined", log);
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", log);
        Assert.False(Reg.allStoriesUnlocked);
        Assert.Equal(0, PlayerPrefs.GetInt("unlockedStory_2"));
        UnityPurchasing.ApproveNextPurchaseForTests();
        // The approval holds for the next tap only.
        Assert.Contains("ALL STORIES UNLOCKED", Run("tap IAPPopUp IAPPopUp.UnlockStories\nwait 0.5"));
        string look = Look();
        Assert.Contains("popUpText \"PURCHASE\\nSUCCESS\"", look);
        // A success closes the purchase popup and leaves the message showing.
        Assert.DoesNotContain("IAPPopUp", look);
        Assert.Equal(1, PlayerPrefs.GetInt("allStoriesUnlocked"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlockedStory_6"));
    }

    [Theory]
    [InlineData("UnlockHints", "allHintsUnlocked unlockedHints_19 blockAds", "PURCHASE\\nSUCCESS")]
    [InlineData("UnlockAll", "allStoriesUnlocked allHintsUnlocked unlockedStory_6 unlockedHints_19", "PURCHASE\\nSUCCESS")]
    [InlineData("RemoveAds", "blockAds", "You just removed ads")]
    public void ApprovedPurchaseSavesWhatItUnlocks(string product, string keys, string text)
    {
        Shop("");
        UnityPurchasing.ApproveNextPurchaseForTests();
        Run("tap IAPPopUp IAPPopUp." + product + "\nwait 0.5");
        Assert.Contains(text, Look());
        // Every listed key must be saved with a value above 0; the key name is the failure
        // message.
        Assert.All(keys.Split(' '), k => Assert.True(PlayerPrefs.GetInt(k) > 0, k));
        // Removing ads does not unlock stories.
        if (product == "RemoveAds")
            Assert.Equal(0, PlayerPrefs.GetInt("allStoriesUnlocked"));
    }

    [Theory]
    [InlineData(true, "on off off off")]
    [InlineData(false, "off on on on")]
    public void HomeShopDisablesWhatIsUnlocked(bool hintsAndAds, string states)
    {
        // With hints and ads unlocked only the stories button stays on; with all seven stories
        // unlocked only that button is off.
        if (hintsAndAds)
        {
            Reg.allHintsUnlocked = true;
            Reg.blockAds = true;
        }
        else
            Reg.unlockedStory = Enumerable.Repeat(true, 7).ToArray();
        Boot("Home");
        Run("wait 1\ntap Scripts MainMenuScript.IAPTest\nwait 0.5");
        string look = Look();
        string[] state = states.Split(' ');
        string[] buttons = { "unlockStoriesButton", "unlockHintsButton", "unlockAllButton", "removeAdsButton" };
        // States are read in the order of buttons.
        for (int i = 0; i < 4; i++)
            Assert.Contains(buttons[i] + " (" + state[i] + ")", look);
    }
}
