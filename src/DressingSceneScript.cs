using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller of "DressingScene": the owned items of one category as icons on the item panel, the
/// outfit check before judging, screenshots and hints for a rewarded video.
/// </summary>
public class DressingSceneScript : MonoBehaviour {

    [SerializeField] RectTransform itemPanel;

    bool rewardedVideo = false;

    void Start() {
        Scenes.FadeOut();
        SoundManager.PlayMusic(SoundManager.instance.GAMEPLAY);
        AdmobMediationHandler.Instance.PreloadRewardVideoAd();

        ShowItems((int)ItemType.DRESS);
    }

    /// <summary>
    /// type is an ItemType as an int, as a category tab's OnClick passes it. Each icon is named
    /// after its item's id and bounces in a little after the one before.
    /// </summary>
    public void ShowItems(int type) {
        for (int i = itemPanel.childCount - 1; i >= 0; i--)
            Destroy(itemPanel.GetChild(i).gameObject);

        GameObject prefab = Resources.Load<GameObject>("Prefabs/ui/ItemIcon");
        Item[] items = ItemManager.GetOwnedItems((ItemType)type);

        for (int i = 0; i < items.Length; i++) {
            GameObject icon = Instantiate(prefab);
            icon.name = items[i].id;
            icon.transform.SetParent(itemPanel);
            icon.transform.localScale = Vector3.zero;
            icon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/" + items[i].id);

            ItemIcon itemIcon = icon.GetComponent<ItemIcon>();
            itemIcon.SetItemID((ItemType)type, items[i].id);
            itemIcon.MakeItBounce(i * 0.05f);
        }
    }

    public void ResetModel() {
        Model.Current.Reset();
    }

    /// <summary>
    /// Judging needs a dress, or a top and a bottom.
    /// </summary>
    public void Done() {
        if (!WardrobeKeeper.WearingCompleteClothes()) {
            Instantiate(Resources.Load<GameObject>("Prefabs/ui/UncompleteDressDialog"));
            return;
        }

        Scenes.instance.Goto("JudgingScene");
    }

    public void TakeScreenshot() {
        string file = System.IO.Path.Combine(Application.persistentDataPath, "Screenshot_" + System.DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".png");
        ScreenCapture.CaptureScreenshot(file);

        Instantiate(Resources.Load<GameObject>("Prefabs/ui/ScreenshotCompleteDialog"));
    }

    public void ShowVideoAdsToUnlockHints() {
        if (!AdmobMediationHandler.Instance.RewardedVideoLoaded()) {
            Reg.AddPopUpMessage("Rewarded video is not ready yet");
            return;
        }

        rewardedVideo = true;
        AdmobMediationHandler.Instance.ShowRewardVideoAd();
    }

    /// <summary>
    /// The game resumes when the ad closes: the current story gets all 3 hints, once per video.
    /// </summary>
    void OnApplicationPause(bool state) {
        if (state) return;

        AdmobMediationHandler.Instance.PreloadRewardVideoAd();

        if (!rewardedVideo) return;
        rewardedVideo = false;

        Reg.unlockedHints[Story.currentStory] = 3;
        Reg.miniGamesPlayed[Story.currentStory] = true;
        GameData.Save();

        Instantiate(Resources.Load<GameObject>("Prefabs/ui/GotHintsFromRewardedVideo"));

        GameObject confirmation = GameObject.Find("RewardedVideoAdsHintConfirmation");
        if (confirmation != null)
            Destroy(confirmation);
    }
}
