/*
 * Drop-down settings menu that toggles music and sound, opens credits, and navigates to Home or
 * Intro. Start collects the enabled buttons into buttonArray and syncs the two toggle icons with
 * SoundManager. SettingClicked alternates between ShowSetting, which slides the buttons down in a
 * staggered column, and HideSetting, which slides them back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Setting : MonoBehaviour
{


    [SerializeField]
    RectTransform mainButton;
    [SerializeField]
    RectTransform musicButton;
    [SerializeField]
    RectTransform soundButton;
    [SerializeField]
    RectTransform creditsButton;
    [SerializeField]
    RectTransform homeButton;
    [SerializeField]
    RectTransform introButton;
    [SerializeField]
    GameObject blackBG;



    [SerializeField]
    bool provideIntroButton;
    [SerializeField]
    bool provideHomeButton = true;
    [SerializeField]
    bool provideMusicButton = true;
    [SerializeField]
    bool provideSoundButton = true;
    [SerializeField]
    bool provideCreditsButton = true;
    /// <summary>
    /// Enabled buttons in display order: music, sound, credits, home, intro. Index i sets both
    /// position and tween duration in ShowSetting.
    /// </summary>
    List<RectTransform> buttonArray = new List<RectTransform>();


    [SerializeField]
    Sprite musicOffSprite;
    [SerializeField]
    Sprite musicOnSprite;
    [SerializeField]
    Sprite soundOffSprite;
    [SerializeField]
    Sprite soundOnSprite;

    bool settingOpened;
    /// <summary>
    /// False while a show or hide tween runs; SetAllowClick restores it when the last button's
    /// tween completes.
    /// </summary>
    bool allowClickSetting = true;
    // Start is called before the first frame update
    void Start()
    {

        if (provideMusicButton)
        {
            buttonArray.Add(musicButton);
        }
        if (provideSoundButton)
        {
            buttonArray.Add(soundButton);
        }
        if (provideCreditsButton)
        {
            buttonArray.Add(creditsButton);
        }
        if (provideHomeButton)
        {
            buttonArray.Add(homeButton);
        }

        // Unlike the others, the intro button is skipped when its reference is unassigned.
        if (provideIntroButton && introButton != null)
        {
            buttonArray.Add(introButton);
        }


        CheckSoundStatus();
        CheckMusicStatus();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GotoIntro()
    {
        Scenes.instance.Goto("Intro");
    }

    public void SettingClicked()
    {
        if (!allowClickSetting)
        {
            return;
        }
        if (settingOpened)
        {
            HideSetting();
        }
        else
        {
            ShowSetting();
        }
        SoundManager.PlayButtonClick();

    }

    /// <summary>
    /// Button i moves to y = 235 - 100 * i over 0.3 + 0.05 * i seconds. Three buttons land at 235,
    /// 135 and 35 after 0.3, 0.35 and 0.4 s, so the last one's completion, which re-enables clicks,
    /// comes last.
    /// </summary>
    void ShowSetting()
    {
        float gap = 100;
        float posY = 335;
        float currentY = posY - gap;
        float delay = .3f;
        for (int i = 0; i < buttonArray.Count; i++)
        {
            if (i == buttonArray.Count - 1)
            {
                LeanTween.moveY(buttonArray[i], currentY, delay).setEaseOutBack().setOnComplete(SetAllowClick);
            }
            else
            {
                LeanTween.moveY(buttonArray[i], currentY, delay).setEaseOutBack();

            }
            currentY -= gap;
            delay += .05f;
        }
        settingOpened = true;
        allowClickSetting = false;
        SoundManager.PlaySFXDelay(SoundManager.instance.swhoops, 0f, 0.2f);
        blackBG.SetActive(true);

    }

    /// <summary>
    /// Every button returns to y = 335 over the same 0.4 s, so the last button's completion marks
    /// the end of the whole hide.
    /// </summary>
    void HideSetting()
    {

        for (int i = 0; i < buttonArray.Count; i++)
        {
            if (i == buttonArray.Count - 1)
            {
                LeanTween.moveY(buttonArray[i], 335, 0.4f).setEaseInBack().setOnComplete(SetAllowClick);
            }
            else
            {
                LeanTween.moveY(buttonArray[i], 335, 0.4f).setEaseInBack();
            }
        }
        settingOpened = false;
        allowClickSetting = false;
        SoundManager.PlaySFXDelay(SoundManager.instance.swhoops, 0.12f, 0.2f);
        blackBG.SetActive(false);

    }

    void SetAllowClick()
    {
        allowClickSetting = true;
    }

    public void SoundClick()
    {
        SoundManager.PlayButtonClick();
        // Toggles the mute state, then reads it back so the icon follows SoundManager's actual
        // state.
        SoundManager.instance.SetMuteSFX();
        CheckSoundStatus();
    }

    /// <summary>
    /// The toggle icon is the Image on the button's first child; it shows the on sprite whenever
    /// SFX are not muted.
    /// </summary>
    void CheckSoundStatus()
    {
        if (!SoundManager.instance.GetMutedSFX())
        {
            soundButton.GetChild(0).GetComponent<Image>().sprite = soundOnSprite;

        }
        else
        {
            soundButton.GetChild(0).GetComponent<Image>().sprite = soundOffSprite;
        }
    }

    public void MusicClick()
    {
        SoundManager.PlayButtonClick();
        SoundManager.instance.SetMuteMusic();
        CheckMusicStatus();
    }

    /// <summary>
    /// Same scheme as CheckSoundStatus, for the music toggle.
    /// </summary>
    void CheckMusicStatus()
    {
        if (!SoundManager.instance.GetMutedMusic())
        {
            musicButton.GetChild(0).GetComponent<Image>().sprite = musicOnSprite;

        }
        else
        {
            musicButton.GetChild(0).GetComponent<Image>().sprite = musicOffSprite;
        }
    }

    public void CreditsClick()
    {
        SoundManager.PlayButtonClick();
        // Each click creates a new credits instance from Resources.
        Instantiate(Resources.Load<GameObject>("Prefabs/ui/CreditScreen"));


    }

    public void HomeClick()
    {
        SoundManager.PlayButtonClick();

        // If Goto throws, for instance because Scenes.instance is null, the Home scene is loaded
        // directly through SceneManager instead.
        try
        {
            Scenes.instance.Goto("Home");
        }
        catch (System.Exception)
        {
            SceneManager.LoadScene("Home");

        }

    }
}
