/*
 * Runs a storybook menu with three stages: choosing a character's book, choosing a chapter in that
 * book, and reading a paged comic before loading the dressing scene. The shared fields page and
 * currentBook select what is shown, and Story.GetStoryNumber turns the pair into one story index
 * for the progress arrays kept in Reg. Start schedules BookAnimEnded, which opens the character
 * panel, or reopens the saved chapter when Reg.fromMiniGames is set. The allowClick flag blocks
 * input while tweens run, and tween completion callbacks turn it back on. Rewarded-video and
 * purchase callbacks write to Reg, save with GameData.Save, and refresh the buttons on screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class BookScene : MonoBehaviour {
    public Text bookChapter;

    /// <summary>
    /// On the character panel this is the book index into CharaIcons and the Book values, running
    /// from 1 to CharaIcons.Count - 1. On the chapter panel it is the 1-based chapter number within
    /// currentBook, and OpenBookChapter resets it to 1.
    /// </summary>
    int page;
    int charaCount;
    /// <summary>
    /// Input gate shared by the pickers and the comic. NextChara, NextChapter and a comic image
    /// change clear it, and SetAllowClick turns it back on from tween completion callbacks.
    /// </summary>
    bool allowClick = false;

    [SerializeField] GameObject bookWithoutAnim;
    [SerializeField] GameObject nextButton, prevButton;
    public GameObject confirmPanel;
    public RectTransform confirmationBG;

    [Header("Chara Pick")]
    [SerializeField] GameObject pickCharaPanel;
    [SerializeField] GameObject NextCharaButton, PrevCharaButton;
    [SerializeField] Button EnterCharaButton;
    [SerializeField] GameObject CharaName, PlasAs;
    [SerializeField] Text CharaNameText;
    [SerializeField] RectTransform PickCharaParent;
    [SerializeField] List<RectTransform> CharaIcons;

    [Header("Chapter Pick")]
    [SerializeField] GameObject pickChapterPanel;
    [SerializeField] GameObject pickChapterParent;
    [SerializeField] RectTransform BackToCharaButton;
    [SerializeField] RectTransform HintsBar;
    [SerializeField] RectTransform NextChapterButton, PrevChapterButton;
    [SerializeField] RectTransform storyButton;
    [SerializeField] RectTransform minigameButton;
    [SerializeField] Image ChapterIcon;
    [SerializeField] GameObject ChapterRibbon;
    [SerializeField] Text ChapterCharaName;
    [SerializeField] Text ChapterTitleText;
    [SerializeField] RectTransform chapterTitle;
    [SerializeField] RectTransform chapterBanner;
    [SerializeField] RectTransform chapterGrade;
    [SerializeField] GameObject videoAdsToGetHintsButton;
    [SerializeField] GameObject hintsBG;

    [SerializeField] GameObject unlockStoryButton;
    [SerializeField] GameObject unlockAllStoriesButton;
    [SerializeField] GameObject unlockAllHintsButton;
    [SerializeField] Image chapterGlow;

    [Header("Comic Page")]
    [SerializeField] RectTransform comicPanel;
    [SerializeField] Image comicIcon;
    [SerializeField] RectTransform skipComicButton;
    [SerializeField] RectTransform comicTextBG;
    [SerializeField] Text comicText;
    /// <summary>
    /// 1-based position in Story.comicList[storyNumber], so the entry on screen is always element
    /// comicPage - 1.
    /// </summary>
    int comicPage = 1;

    [SerializeField] GameObject videoAdsButtonPrePlay;

    /// <summary>
    /// Prefab cached by ShowVideoToUnlockHints and spawned by OnRewardedVideoClosed. The scale and
    /// position edits are made on the loaded prefab itself, so every later copy carries the 0.3
    /// scale and the y of 335.
    /// </summary>
    GameObject starsTemp;

    /// <summary>
    /// These two flags record which reward the open ad was shown for. OnRewardedVideoClosed applies
    /// that reward, and FillHintBar plays the congratulation voice while either flag is still set.
    /// </summary>
    bool rewardedVideoForHints = false;
    bool rewardedVideoForChara = false;

    /// <summary>
    /// The story index and the three hint sprites are captured before the ad plays, so the reward
    /// is applied to that chapter even if page changes meanwhile.
    /// </summary>
    int currentIndex;
    Sprite spr1;
    Sprite spr2;
    Sprite spr3;

    Chapter currentChpForAds;

    int currentBook = 1; //book1
    /// <summary>
    /// Only the first opening of the character panel plays the full choose-a-character voice line;
    /// later openings speak the character name instead.
    /// </summary>
    bool firstEnter = true;

    void Start() {

        Scenes.FadeOut();

        // The 4 second delay lets the intro book animation finish before its canvas is destroyed
        // and the real panels appear.
        StartCoroutine(BookAnimEnded(4f));

        StartCoroutine(AddStars(1.5f));

        SoundManager.PlaySFXDelay(SoundManager.instance.swhoops, 0.5f, 0.5f);

        // Counts the Book values and leaves one out; for example, a Book with seven values gives
        // six here.
        charaCount = System.Enum.GetValues(typeof(Book)).Length - 1;

        SoundManager.PlayMusic(SoundManager.instance.GAMEPLAY, false);

        // A video is preloaded early so that RewardedVideoLoaded can return true by the time the
        // player asks for a reward.
        AdmobMediationHandler.Instance.PreloadRewardVideoAd();

    }

    private void OnApplicationPause(bool state)
    {
        // A false state means the application is resuming, for example after an ad has covered the
        // game.
        if (state == false)
        {
            Reg.AddPopUpMessage("On Activated");

            AdmobMediationHandler.Instance.PreloadRewardVideoAd();
            // Calling the close handler on resume applies any pending reward. When neither reward
            // flag is set, it only removes any confirmation popups that are still open.
            OnRewardedVideoClosed();
        }
    }

    IEnumerator AddStars(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        EffectManager.AddStarsUIEffect2(Vector2.zero, 2f);

        SoundManager.PlaySFXDelay(SoundManager.instance.longStars, 0.1f, 0.5f);
    }

    IEnumerator BookAnimEnded(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        GameObject bookAnm = GameObject.Find("BookAnimCanvas");
        if (bookAnm != null)
            Destroy(bookAnm);

        bookWithoutAnim.SetActive(true);

        // The mini-game return path skips ShowPickCharaPanel, which is what normally sets
        // allowClick, so clicks are turned on here instead.
        if (Reg.fromMiniGames)
        {
            OpenBookChapter();
            allowClick = true;
        }
        else
        {
            ShowPickCharaPanel();
        }
    }

    void SetAllowClick() {
        allowClick = true;
    }

    public void BookClick() {
        if (!allowClick) return;

        bool unlockedStory = false;
        // The loop ends with unlockedStory true only when the flag at the index of this story's
        // book is set. For example, if Story.list[page].book casts to 2 and Reg.unlockedStory[2]
        // is true, the story opens.
        for (int i = 0; i < Reg.unlockedStory.Length; i++)
        {
            if (Reg.unlockedStory[i] == true && i == (int)Story.list[page].book)
                unlockedStory = true;
        }

        if (unlockedStory)
        {
            // Here page is used directly as a story index into Story.list and Reg.miniGamesPlayed.
            Story.currentStory = page;

            // A story whose mini game has not been played gets the confirmation panel first; a
            // played one goes straight to the dressing scene.
            if (!Reg.miniGamesPlayed[page])
                OpenConfirmation();
            else
                GotoDressingScene();
        }
        else {
            Debug.Log("Cannot");
        }
    }

    //BOOK CLICKED PANEL
    void OpenConfirmation()
    {
        // The panel starts at scale zero so the ease-out-back tween grows it with a small
        // overshoot.
        confirmationBG.localScale = Vector3.zero;
        confirmPanel.SetActive(true);
        LeanTween.scale(confirmationBG, Vector3.one, 0.5f).setEaseOutBack();
        SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.4f);
    }

    public void GotoDressingScene()
    {
        SoundManager.PlayButtonClick();

        // If the Scenes helper throws for any reason, the scene is loaded directly through
        // SceneManager, so the transition still happens.
        try
        {
            Scenes.instance.Goto("DressingScene");
        }
        catch (System.Exception)
        {
            SceneManager.LoadScene("DressingScene");
        }
    }

    //CHARA PICK
    public void ShowPickCharaPanel() {

        SoundManager.StopDubbing();

        // A nonzero Reg.newUnlockedBook opens the panel on that newly unlocked book.
        // PlayUnlockBookAnimation resets the value to 0, so the animation plays only once.
        if(Reg.newUnlockedBook != 0) {
            page = Reg.newUnlockedBook;
            currentBook = page;
            PlayUnlockBookAnimation();
        }
        else {
            page = 1;
            currentBook = 1;
            if (firstEnter)
                SoundManager.PlayDubbing("voiceover/game/chooseCharacter", 1f, 0f);
            else
                SoundManager.DubbingCharaName(page);
        }

        firstEnter = false;

        // EnterTheBook left this parent at scale zero and alpha zero. Here alpha is restored to 1
        // at once and the scale grows from 0.7 to 1.
        PickCharaParent.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        LeanTween.alpha(PickCharaParent, 1, 0f);

        pickCharaPanel.SetActive(true);

        LeanTween.scale(PickCharaParent, Vector3.one, 0.5f).setEaseOutBack();

        //button
        PrevCharaButton.SetActive(true);
        NextCharaButton.SetActive(true);

        PrevCharaButton.GetComponent<Button>().interactable = true;
        NextCharaButton.GetComponent<Button>().interactable = true;

        // Slot 0 of CharaIcons is never shown, so pages run from 1 to Count - 1. For example, with
        // four icons the next button hides on page 3 and the previous button hides on page 1.
        if (page == CharaIcons.Count - 1)
            NextCharaButton.SetActive(false);
        if (page == 1)
            PrevCharaButton.SetActive(false);

        allowClick = true;
        CharaNameText.text = System.Enum.GetValues(typeof(Book)).GetValue(page).ToString(); //atur teks nama karakter

        // Child 0 of an icon is its lock overlay, which stays hidden on the first book here.
        CharaIcons[1].transform.GetChild(0).gameObject.SetActive(false);

        if (page == 1)
            EffectManager.AddStarsUIEffect2(Vector2.zero, 1f);

        SoundManager.PlaySFX(SoundManager.instance.changeClothes, 0.5f);

        // With a duration of 0 the icons snap into place: the current one at x 0, earlier ones at
        // -350 and later ones at 350. For example, page 2 of four icons puts icon 1 at -350, icon
        // 2 at 0 and icon 3 at 350.
        for (int i = 1; i < CharaIcons.Count; i++) {
            if (i == page)
                LeanTween.moveX(CharaIcons[i], 0, 0);
            else if (i < page)
                LeanTween.moveX(CharaIcons[i], -350, 0);
            else
                LeanTween.moveX(CharaIcons[i], 350, 0);
        }

        //atur tombol Unlock Story dan Unlock All Story
        CheckUnlockStoriesButton();

    }

    public void NextChara(int dir) { // -1 next, 1 prev
        if (!allowClick) return;
        allowClick = false;
        SoundManager.PlayButtonClick();

        // The incoming neighbour slides to the centre. A dir of -1 takes page + 1 and a dir of 1
        // takes page - 1, so the caller must not step past the bounds; the hidden buttons enforce
        // this.
        if (dir == -1)
            LeanTween.moveX(CharaIcons[page + 1], 0, 0.5f).setEaseOutBack();
        else
            LeanTween.moveX(CharaIcons[page - 1], 0, 0.5f).setEaseOutBack();

        // The outgoing icon leaves towards dir * 350, so going forward sends it to -350. Its
        // completion callback turns clicks back on after 0.5 seconds.
        LeanTween.moveX(CharaIcons[page], dir * 350, 0.5f).setEaseOutBack().setOnComplete(SetAllowClick);

        // For example, page 2 with dir -1 becomes page 3, matching the icon that was just centred.
        page -= dir;

        PrevCharaButton.SetActive(true);
        NextCharaButton.SetActive(true);

        if (page == CharaIcons.Count - 1)
            NextCharaButton.SetActive(false);
        if (page == 1)
            PrevCharaButton.SetActive(false);

        // The name label is set to alpha 0 at once and fades back in over 0.75 seconds while the
        // text changes underneath it.
        LeanTween.alpha(CharaName.GetComponent<RectTransform>(), 0, 0);
        LeanTween.alpha(CharaName.GetComponent<RectTransform>(), 1, 0.75f);

        CharaNameText.text = System.Enum.GetValues(typeof(Book)).GetValue(page).ToString();

        // Locked books are drawn at half alpha with the lock overlay showing; unlocked ones are
        // drawn at full alpha with no overlay.
        if (Reg.unlockedStory[page])
        {
            LeanTween.alpha(CharaIcons[page], 1, 0);
            CharaIcons[page].transform.GetChild(0).gameObject.SetActive(false);

            SoundManager.DubbingCharaName(page);
        }
        else
        {
            LeanTween.alpha(CharaIcons[page], 0.5f, 0);
            CharaIcons[page].transform.GetChild(0).gameObject.SetActive(true);
            SoundManager.DubbingCharaName(page);
        }
        currentBook = page;

        SoundManager.PlaySFXDelay(SoundManager.instance.puttingStuff, 0.1f, 0.8f);

        CheckUnlockStoriesButton();
    }

    void PlayUnlockBookAnimation() {

        // The lock overlay must be active because the Animator that plays the unlock clip sits on
        // its child.
        CharaIcons[page].transform.GetChild(0).gameObject.SetActive(true);

        Reg.newUnlockedBook = 0;

        // The clip starts after 0.2 seconds, and at 2.4 seconds clicks are turned back on and
        // stars are spawned above the icon.
        StartCoroutine(StartUnlockAnim(0.2f));
        StartCoroutine(UnlockAnimationEnd(2.4f));
    }

    IEnumerator StartUnlockAnim(float delay) {
        yield return new WaitForSeconds(delay);
        CharaIcons[page].transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().Play("unlock");
        // ShowPickCharaPanel sets allowClick to true after calling PlayUnlockBookAnimation, so
        // clicks are blocked here, after that point, until UnlockAnimationEnd runs.
        allowClick = false;
    }

    IEnumerator UnlockAnimationEnd(float delay) {
        yield return new WaitForSeconds(delay);

        SetAllowClick();

        EffectManager.AddStarsUIEffect2(new Vector2(0, 140), 0.4f);
    }

    public void EnterTheBook()
    {
        // For a locked book, pages 2 and 3 offer the unlock-character confirmation, and any other
        // page shows the finish-other-stories prefab. The early return keeps the panel open.
        if (!Reg.unlockedStory[page]) {

            if (page == 2 || page == 3)
                ShowUnlockCharacterConfirmation();
            else
            {
                GameObject pref = Resources.Load<GameObject>("Prefabs/ui/FinishOtherStories");
                Instantiate(pref);
                SoundManager.PlayDubbing("voiceover/game/chooseOtherStoriesToUnlock", 1f, 0f);
            }
            SoundManager.PlayButtonClick();
            return;
        }


        // The character panel shrinks and fades over 0.5 seconds and is deactivated when the tween
        // completes.
        LeanTween.scale(PickCharaParent, Vector3.zero, 0.5f).setEaseInBack().setOnComplete(DeactiveCharaPanel);
        LeanTween.alpha(PickCharaParent, 0, 0.5f);

        CreateBookFlipAnim();
        // The chapter panel opens 0.8 seconds in, partway through the page flip animation.
        StartCoroutine(CharaBookFlipEnd(0.8f));

        SoundManager.StopDubbing();

        SoundManager.PlayButtonClick();

        // allowClick stays true at this point, so the arrows are made non-interactable to stop
        // NextChara during the exit. ShowPickCharaPanel makes them interactable again.
        PrevCharaButton.GetComponent<Button>().interactable = false;
        NextCharaButton.GetComponent<Button>().interactable = false;
    }

    IEnumerator CharaBookFlipEnd(float delay) {
        yield return new WaitForSeconds(delay);
        OpenBookChapter();
    }

    void DeactiveCharaPanel() {
        pickCharaPanel.SetActive(false);
    }

    void CheckUnlockStoriesButton() {

        // unlocked ends true only when every Reg.unlockedStory entry is set, and an empty array
        // counts as all unlocked. The unlock-all button hides when every story or the bought
        // all-stories flag is set. The single unlock button shows only on page 2 or 3 while that
        // book is still locked, for example page 2 with unlockedStory[2] false.
        bool unlocked = true;
        for (int i = 0; i < Reg.unlockedStory.Length; i++) {
            if (!Reg.unlockedStory[i])
                unlocked = false;
        }

        //UNLOCK ALL STORIES
        if (unlocked || Reg.allStoriesUnlocked)
            unlockAllStoriesButton.SetActive(false);
        else
            unlockAllStoriesButton.SetActive(true);

        //UNLOCK BOOK 3 of SWEET
        if (page > 3 || page < 2 || Reg.allStoriesUnlocked) //tolong jangan diganti nilai 3 dan 2 nya
            unlockStoryButton.SetActive(false);
        else if (!Reg.unlockedStory[2] && page == 2) //ini juga ya
            unlockStoryButton.SetActive(true);
        else if (!Reg.unlockedStory[3] && page == 3)
            unlockStoryButton.SetActive(true);
        else
            unlockStoryButton.SetActive(false);

    }

    //CHAPTER PICK
    void OpenBookChapter() {
        // A fresh entry starts at chapter 1. A return from a mini game restores the book and
        // chapter that GotoMiniGames saved in Reg.
        page = 1;
        if (Reg.fromMiniGames) {
            currentBook = (int)Reg.currentBook;
            page = Reg.currentBookPage;
        }

        pickChapterPanel.SetActive(true);

        // Each Bounce hides its element at once and grows it after its own delay. The delays from
        // 0.05 to 0.6 seconds make the elements appear in a staggered cascade.
        float bounceDuration = 0.4f;
        Bounce(BackToCharaButton, Vector3.one, bounceDuration, 0.1f);
        Bounce(HintsBar, Vector3.one, bounceDuration, 0.1f);
        Bounce(NextChapterButton, Vector3.one, bounceDuration, 0.2f);
        Bounce(PrevChapterButton, Vector3.one, bounceDuration, 0.2f);
        Bounce(storyButton, Vector3.one, bounceDuration, 0.4f);
        Bounce(minigameButton, Vector3.one, bounceDuration, 0.4f);
        Bounce(chapterGlow.gameObject.GetRectTransform(), Vector3.one, bounceDuration, 0.4f);
        Bounce(unlockAllHintsButton.GetRectTransform(), Vector3.one, bounceDuration, 0.35f);

        Bounce(ChapterIcon.GetComponent<RectTransform>(), Vector3.one, bounceDuration, 0.05f);
        Bounce(ChapterCharaName.GetComponent<RectTransform>(), Vector3.one, bounceDuration, 0.6f);
        Bounce(ChapterRibbon.GetComponent<RectTransform>(), Vector3.one, bounceDuration, 0.6f);
        Bounce(chapterTitle, Vector3.one, bounceDuration, 0.12f);
        Bounce(chapterBanner, Vector3.one, bounceDuration, 0.3f);
        Bounce(chapterGrade, Vector3.one, bounceDuration, 0.3f);

        SetGrade();

        CheckBackNextButton();

        // currentBook indexes the Book values in declaration order. The icon path is ChapterIcon,
        // then the book name, then the chapter number.
        ChapterCharaName.text = System.Enum.GetValues(typeof(Book)).GetValue(currentBook).ToString();
        Sprite chapterIconSprite = Resources.Load<Sprite>("ChapterIcon/" + System.Enum.GetValues(typeof(Book)).GetValue(currentBook).ToString() + "/" + page);
        ChapterIcon.sprite = chapterIconSprite;

        // On a mini-game return the chapter title is not voiced, because FillHintBar may play the
        // congratulation line instead.
        if (!Reg.fromMiniGames)
        {
            Chapter chapter = Story.list[Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page)].chapter;
            SoundManager.DubbingChapterTitle(chapter.ToString());
        }

        ChapterTitleText.text = Story.GetChapterTitle((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);

        // This order matters: Reg.fromMiniGames is read above and again inside FillHintBar, which
        // then clears it.
        FillHintBar();

        // CheckMiniGame must run before CheckUnlockHintsButton and CheckChapterGlow, because both
        // read whether minigameButton is active.
        CheckMiniGame();

        CheckUnlockHintsButton();

        CheckChapterGlow();
    }

    public void NextChapter(int dir) { // -1 next, 1 prev
        if (!allowClick) return;
        allowClick = false;
        SoundManager.PlayButtonClick();

        // The new page is set before the tweens start, so the completion callbacks load the new
        // chapter's icon, title and grade.
        page -= dir;

        // Each element shrinks and then regrows in its callback. The title finishes last, at about
        // 0.7 seconds, and its callback turns clicks back on.
        LeanTween.scale(ChapterIcon.GetComponent<RectTransform>(), Vector3.zero, 0.3f).setEaseInBack().setOnComplete(ChangeChapterIcon);
        LeanTween.scale(ChapterTitleText.GetComponent<RectTransform>(), Vector3.zero, 0.4f).setEaseInBack().setOnComplete(ChangeChapterTitle);
        LeanTween.scale(chapterGrade, Vector3.zero, 0.4f).setEaseInBack().setOnComplete(CheckChapterGrade);


        CheckBackNextButton();

        if (!Reg.fromMiniGames) {
            Chapter chapter = Story.list[Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page)].chapter;
            SoundManager.DubbingChapterTitle(chapter.ToString());
        }

        FillHintBar();

        CheckMiniGame();

        CheckUnlockHintsButton();

        CheckChapterGlow();
    }

    //BUTTON BACK NEXT CHAPTER
    void CheckBackNextButton() {

        Book book = (Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook);
        // With five chapters, page 5 hides the next button and page 1 hides the previous one; a
        // book with one chapter hides both.
        float total = Story.GetChapterCount(book);

        NextChapterButton.gameObject.SetActive(true);
        PrevChapterButton.gameObject.SetActive(true);

        if (page == 1)
            PrevChapterButton.gameObject.SetActive(false);
        if (page == total)
            NextChapterButton.gameObject.SetActive(false);
    }

    void CheckMiniGame() {

        int index = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);

        // The play-mini-game button is hidden once the mini game has been played, once any hint
        // exists for the chapter, or after the all-hints purchase.
        if (Reg.miniGamesPlayed[index] || Reg.unlockedHints[index] >= 1 || Reg.allHintsUnlocked)
            minigameButton.gameObject.SetActive(false);
        else
            minigameButton.gameObject.SetActive(true);
    }

    void CheckUnlockHintsButton() {

        // unlocked ends true only when every story has at least three hints.
        bool unlocked = true;
        for (int i = 0; i < Reg.unlockedHints.Length; i++) {
            if (Reg.unlockedHints[i] < 3)
                unlocked = false;
        }

        //UNLOCK ALL HINTS
        unlockAllHintsButton.SetActive(true);

        // The button is placed first and hidden afterwards, so it keeps the correct y for whenever
        // it shows again.
        if (minigameButton.gameObject.activeSelf)
            LeanTween.moveY(unlockAllHintsButton.GetRectTransform(), -268, 0f); //supaya tombol unlock semua hints tidak ketutupan tombol play
        else
            LeanTween.moveY(unlockAllHintsButton.GetRectTransform(), -202, 0f);

        if (unlocked || Reg.allHintsUnlocked)
            unlockAllHintsButton.SetActive(false);
    }

    void CheckChapterGlow() {

        // The glow is hidden when neither action button shows. Otherwise it snaps to the play
        // button's y, or to the story button's y when the play button is hidden.
        if (!minigameButton.gameObject.activeSelf && !unlockAllHintsButton.activeSelf)
            chapterGlow.gameObject.SetActive(false);
        else {

            chapterGlow.gameObject.SetActive(true);

            LeanTween.moveY(chapterGlow.gameObject.GetRectTransform(), minigameButton.anchoredPosition.y, 0);

            if (!minigameButton.gameObject.activeSelf) {
                LeanTween.moveY(chapterGlow.gameObject.GetRectTransform(), storyButton.anchoredPosition.y, 0);
            }
        }

    }

    void ChangeChapterIcon() {
        // Runs as the shrink tween's callback, so the sprite is swapped while the icon is at scale
        // zero.
        Sprite chapterIconSprite = Resources.Load<Sprite>("ChapterIcon/" + System.Enum.GetValues(typeof(Book)).GetValue(currentBook).ToString() + "/" + page);
        ChapterIcon.sprite = chapterIconSprite;
        LeanTween.scale(ChapterIcon.GetComponent<RectTransform>(), Vector3.one, 0.3f).setEaseOutBack();
    }

    void ChangeChapterTitle() {
        Book book = (Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook);
        ChapterTitleText.text = Story.GetChapterTitle(book, page);
        LeanTween.scale(ChapterTitleText.GetComponent<RectTransform>(), Vector3.one, 0.3f).setEaseOutBack().setOnComplete(SetAllowClick);
    }

    void CheckChapterGrade() {
        // Runs at scale zero, so SetGrade can hide the grade or change its sprite before the grade
        // grows back.
        SetGrade();
        LeanTween.scale(chapterGrade.GetComponent<RectTransform>(), Vector3.one, 0.3f).setEaseOutBack();
    }

    void SetGrade() {

        Book book = (Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook);
        int index = Story.GetStoryNumber(book, page);

        // A grade of 0 means the chapter has no grade and the badge is hidden. Any other value
        // picks the gradeIcon sprite named after that number.
        if (Reg.grades[index] != 0) {
            chapterGrade.gameObject.SetActive(true);
            Sprite gradeSprite = Resources.Load<Sprite>("Graphics/ui/gradeIcon/" + Reg.grades[index]);
            chapterGrade.GetComponent<Image>().sprite = gradeSprite;
        }
        else {
            chapterGrade.gameObject.SetActive(false);
        }

    }

    //Hint
    void FillHintBar() {
        int index = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);

        // Children 1 to 3 of HintsBar are the hint slots, so unlockedHints is expected to stay
        // within 0 to 3.
        Sprite lockedSprite = Resources.Load<Sprite>("HintIcon/Locked");
        HintsBar.GetChild(1).GetComponent<Image>().sprite = lockedSprite;
        HintsBar.GetChild(2).GetComponent<Image>().sprite = lockedSprite;
        HintsBar.GetChild(3).GetComponent<Image>().sprite = lockedSprite;

        string chapter = Story.list[index].chapter.ToString();

        // With two hints, slots 1 and 2 get the chapter's icons 1 and 2, and slot 3 stays locked.
        for (int i = 0; i < Reg.unlockedHints[index]; i++) {
            Sprite tempSprite = Resources.Load<Sprite>("HintIcon/" + chapter + "/" + (i + 1));
            HintsBar.GetChild(i + 1).GetComponent<Image>().sprite = tempSprite;

            // On a mini-game return, each revealed hint gets a star burst at its slot and a sound.
            if (Reg.fromMiniGames) {
                EffectManager.AddStarsUIEffect2(new Vector2(HintsBar.GetChild(i + 1).GetComponent<RectTransform>().anchoredPosition.x, HintsBar.anchoredPosition.y), 0.3f);
                SoundManager.PlaySFX(SoundManager.instance.changeClothes, 0.5f);
            }
        }

        if (Reg.fromMiniGames)
        {
            // Clearing the return state keeps later refreshes, such as NextChapter, from replaying
            // the effects. The saved book and page are also reset.
            Reg.fromMiniGames = false;

            Reg.currentBook = Book.GENERAL;
            Reg.currentBookPage = 0; //reset page

            if (Reg.unlockedHints[index] > 0)
            {
                SoundManager.PlayDubbing("voiceover/game/congrats_unlockHints", 1f, 0f);
            }
        }
        else if (rewardedVideoForHints || rewardedVideoForChara)
        {
            // Both reward flags are cleared here, so the congratulation line plays on only one
            // refresh.
            rewardedVideoForHints = false;
            rewardedVideoForChara = false;

            SoundManager.PlayDubbing("voiceover/game/congrats_unlockHints", 1f, 0f);
        }

        // When the mini game has been played but no hint was earned, the hint strip is replaced by
        // the button that offers a video for hints.
        if (Reg.miniGamesPlayed[index] && Reg.unlockedHints[index] == 0)
        {
            hintsBG.SetActive(false);
            videoAdsToGetHintsButton.SetActive(true);
        }
        else
        {
            hintsBG.SetActive(true);
            videoAdsToGetHintsButton.SetActive(false);
        }
    }

    public void BackToCharaPickMenu() {
        SoundManager.PlayButtonClick();
        SoundManager.StopDubbing();

        // The chapter panel shrinks, the flip plays in reverse, and the character panel reopens
        // after 1 second.
        HideChapterPanel();
        CreateBookFlipAnim(false);
        StartCoroutine(ChapterPanelClosed(1f));
    }

    void HideChapterPanel() {

        float duration = 0.3f;

        // Unlike Bounce, Shrink keeps each element at its current scale until its delay has
        // passed.
        Shrink(BackToCharaButton, Vector3.zero, duration, 0.1f);
        Shrink(HintsBar, Vector3.zero, duration, 0.1f);
        Shrink(NextChapterButton, Vector3.zero, duration, 0.2f);
        Shrink(PrevChapterButton, Vector3.zero, duration, 0.1f);
        Shrink(storyButton, Vector3.zero, duration, 0.2f);
        Shrink(chapterGlow.gameObject.GetRectTransform(), Vector3.zero, duration, 0.2f);
        Shrink(minigameButton, Vector3.zero, duration, 0.25f);
        Shrink(unlockAllHintsButton.GetRectTransform(), Vector3.zero, duration, 0.25f);

        Shrink(ChapterIcon.GetComponent<RectTransform>(), Vector3.zero, duration, 0.25f);
        Shrink(ChapterCharaName.GetComponent<RectTransform>(), Vector3.zero, duration, 0.2f);
        Shrink(ChapterRibbon.GetComponent<RectTransform>(), Vector3.zero, duration, 0.2f);
        Shrink(chapterTitle, Vector3.zero, duration, 0.3f);
        Shrink(chapterBanner, Vector3.zero, duration, 0.3f);
        Shrink(chapterGrade, Vector3.zero, duration, 0.3f);

        // The longest shrink ends at 0.6 seconds, which is a 0.3 second delay plus a 0.3 second
        // duration, so deactivating at 1 second lets every tween finish.
        StartCoroutine(ChapterPanelHidden(1.0f));
    }

    IEnumerator ChapterPanelHidden(float delay) {
        yield return new WaitForSeconds(delay);
        pickChapterPanel.SetActive(false);
    }

    IEnumerator ChapterPanelClosed(float delay) {
        yield return new WaitForSeconds(delay);
        ShowPickCharaPanel();
    }

    //COMIC
    public void ShowComic() {

        SoundManager.StopDubbing();

        // Each comic starts from its first entry.
        comicPage = 1;

        HideChapterPanel();
        CreateBookFlipAnim();
        ShowComicPanel();

        Destroy(GameObject.Find("Setting"));
    }

    void ShowComicPanel() {

        float duration = 0.5f;

        // The icon starts fully transparent and fades in after 1 second through
        // ShowComicIconForTheFirstTime.
        comicIcon.color = new Color(comicIcon.color.r, comicIcon.color.g, comicIcon.color.b, 0);

        int storyNumber = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);
        // ComicEnd relies on this value to mark the correct story as played.
        Story.currentStory = storyNumber;

        skipComicButton.gameObject.SetActive(true);
        // The skip button only appears for stories already read to the end, because ComicEnd sets
        // storyPlayed.
        if (!Reg.storyPlayed[storyNumber]) {
            skipComicButton.gameObject.SetActive(false);
        }
        else {
            Bounce(skipComicButton.GetComponent<RectTransform>(), Vector3.one, duration, 0.4f);
        } //Script detection for button to skip comic

        Bounce(comicTextBG.GetComponent<RectTransform>(), Vector3.one, duration, 0.3f);

        SetComicIcon();
        StartCoroutine(ShowComicIconForTheFirstTime(1f));

        comicPanel.gameObject.SetActive(true);
        SetComicNaration();
    }

    IEnumerator ShowComicIconForTheFirstTime(float delay) {
        yield return new WaitForSeconds(delay);
        LeanTween.alpha(comicIcon.GetComponent<RectTransform>(), 1, 1f);
    }

    public void ChangeComicPage() {
        int storyNumber = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);

        // A tap during typing completes the current narration at once and does not advance the
        // page.
        if (AutoText.IsRunning) {
            AutoText.StopAutoText();
            comicText.text = Story.comicList[storyNumber][comicPage - 1].naration;
            return;
        }

        if (!allowClick) return;

        int count = Story.comicList[storyNumber].Length;

        // For example, with four entries a tap on page 4 ends the comic instead of advancing.
        if (comicPage == count) { //end of comic
            ComicEnd();
            return;
        }

        comicPage++;

        Chapter chapter = Story.list[storyNumber].chapter;

        // If the next entry uses the image already shown, only the text changes. Otherwise the
        // image fades out over 1 second, NextComic swaps it and fades it in over 1.2 seconds, and
        // clicks return at the end. This depends on the sprite names matching the imageNum values.
        if (comicIcon.sprite.name == Story.comicList[storyNumber][comicPage - 1].imageNum.ToString()) { //pic num same last time
            SetComicNaration();
        }
        else { //otherwise
            allowClick = false;
            LeanTween.alpha(comicIcon.GetComponent<RectTransform>(), 0, 1f).setOnComplete(NextComic);
        }
    }

    void NextComic() {
        SetComicNaration();
        SetComicIcon();
        LeanTween.alpha(comicIcon.GetComponent<RectTransform>(), 1, 1.2f).setOnComplete(SetAllowClick);
    }

    void SetComicIcon() {
        int storyNumber = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);
        Chapter chapter = Story.list[storyNumber].chapter;
        // The path is ComicIcon, then the chapter name in upper case, then the entry's imageNum.
        string path = "ComicIcon/" + chapter.ToString().ToUpper() + "/" + Story.comicList[storyNumber][comicPage - 1].imageNum;
        Sprite tempSprite = Resources.Load<Sprite>(path);
        comicIcon.sprite = tempSprite;
    }

    void SetComicNaration() {
        int storyNumber = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);
        // ChangeComicPage watches AutoText.IsRunning to detect that this typing is still in
        // progress.
        AutoText.TypeText(comicText, Story.comicList[storyNumber][comicPage - 1].naration, 0.5f);
    }

    public void ComicEnd() {
        Debug.Log("Comic End");
        // Marking the story as played makes the skip button appear the next time this comic opens.
        Reg.storyPlayed[Story.currentStory] = true;
        try
        {
            Scenes.instance.Goto("DressingScene");
        }
        catch (System.Exception)
        {
            SceneManager.LoadScene("DressingScene");
        }
    }

    //MINIGAMES
    public void ShowMiniGameConfirmation() {
        SoundManager.PlayButtonClick();

        GameObject pref = Resources.Load<GameObject>("Prefabs/ui/MiniGamesConfirmation");
        Instantiate(pref);
    }

    public void GotoMiniGames()
    {
        SoundManager.PlayButtonClick();
        SoundManager.StopDubbing();

        // The mini game is marked as played and saved before leaving. This hides the play button
        // later through CheckMiniGame.
        Reg.miniGamesPlayed[Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page)] = true;
        Story.currentStory = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);

        GameData.Save();

        // The book and page are kept in Reg so that OpenBookChapter can reopen this chapter when
        // the scene comes back with Reg.fromMiniGames set.
        Reg.currentBook = (Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook);
        Reg.currentBookPage = page;

        Reg.GotoMiniGames();
        Debug.Log("Goto Minigames");
    }

    public void PlayWithoutHintsConfirmation()
    {
        int index = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);

        // With no hints, the player is asked to confirm playing without them; with any hint, the
        // comic opens straight away.
        if (Reg.unlockedHints[index] <= 0)
        {
            GameObject pref = Resources.Load<GameObject>("Prefabs/ui/PlayWithoutHintsConfirmation");
            Instantiate(pref);
        }
        else
        {
            ShowComic();
            return;
        }
    }

    public void GoAndShowComic()
    {
        ShowComic();
    }

    //CHARACTER
    public void ShowUnlockCharacterConfirmation() {

        GameObject pref = Resources.Load<GameObject>("Prefabs/ui/UnlockCharacterConfirmation");
        // The instance is renamed so that OnRewardedVideoClosed can find it by this exact name and
        // destroy it.
        Instantiate(pref).name = "UnlockCharacterConfirmation";
    }

    public void ShowAdsToUnlockCharacter()
    {
        // When no video is loaded, the player gets a popup and no flag is set, so closing does not
        // grant anything.
        if (!AdmobMediationHandler.Instance.RewardedVideoLoaded())
        {
            Reg.AddPopUpMessage("Rewarded video is not ready yet");
            return;
        }

        rewardedVideoForHints = false;
        rewardedVideoForChara = true;
        AdmobMediationHandler.Instance.ShowRewardVideoAd();

    }

    //VIDEO ADS
    public void ShowVideoAdsConfirmation1() {

        int index = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);
        // A chapter that already has all three hints does not offer the video.
        if (Reg.unlockedHints[index] >= 3)
            return;

        GameObject pref = Resources.Load<GameObject>("Prefabs/ui/RewardedVideoAdsHintConfirmation");
        Instantiate(pref);
    }

    public void ShowVideoToUnlockHints() {

        if (!AdmobMediationHandler.Instance.RewardedVideoLoaded())
        {
            Reg.AddPopUpMessage("Rewarded video is not ready yet");
            return;
        }

        // The prefab is loaded and adjusted only once; later calls reuse the cached reference.
        if(starsTemp == null) {
            starsTemp = Resources.Load<GameObject>("Prefabs/Effects/StarsUI2");
            starsTemp.transform.GetChild(0).transform.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(0.3f, 0.3f, 0.3f);
            RectTransform starsEffectPos = starsTemp.GetComponentInChildren<Canvas>().transform.GetChild(0).GetComponent<RectTransform>();
            starsEffectPos.anchoredPosition = new Vector2(0f, 335f);
        }

        rewardedVideoForHints = true;
        rewardedVideoForChara = false;

        // The chapter and its three sprites are fixed here, before the ad plays, for use in the
        // close handler.
        currentIndex = Story.GetStoryNumber((Book)System.Enum.GetValues(typeof(Book)).GetValue(currentBook), page);
        currentChpForAds = Story.list[currentIndex].chapter;
        spr1 = Resources.Load<Sprite>("HintIcon/" + currentChpForAds + "/" + 1);
        spr2 = Resources.Load<Sprite>("HintIcon/" + currentChpForAds + "/" + 2);
        spr3 = Resources.Load<Sprite>("HintIcon/" + currentChpForAds + "/" + 3);

        AdmobMediationHandler.Instance.ShowRewardVideoAd();

    }

    /// <summary>
    /// rewardedVideoForHints grants all three hints of the chapter that was captured in
    /// ShowVideoToUnlockHints. rewardedVideoForChara unlocks the book at the current page. Each flag
    /// is cleared before its reward is applied, so a repeated call cannot grant twice.
    /// </summary>
    public void OnRewardedVideoClosed()
    {
        if (rewardedVideoForHints)
        {
            rewardedVideoForHints = false;

            // Setting three hints and the played flag matches the rule in CheckMiniGame that hides
            // the play button. The UI is updated here directly, not through FillHintBar.
            Reg.unlockedHints[currentIndex] = 3;
            Reg.miniGamesPlayed[currentIndex] = true;
            GameData.Save();
            minigameButton.gameObject.SetActive(false);
            unlockAllHintsButton.SetActive(false);
            // The play button has just been hidden, so the glow moves to the story button.
            LeanTween.moveY(chapterGlow.gameObject.GetRectTransform(), storyButton.anchoredPosition.y, 0);

            HintsBar.GetChild(1).GetComponent<Image>().sprite = spr1;
            HintsBar.GetChild(2).GetComponent<Image>().sprite = spr2;
            HintsBar.GetChild(3).GetComponent<Image>().sprite = spr3;

            if (starsTemp != null)
            {
                Instantiate(starsTemp);
            }
        }
        else if (rewardedVideoForChara)
        {
            rewardedVideoForChara = false;

            // Here page is the book index from the character panel, and that same index is
            // unlocked and saved.
            PlayUnlockBookAnimation();
            unlockStoryButton.SetActive(false);

            Reg.unlockedStory[page] = true;

            GameData.Save();
        }

        // These popups are removed by name after every close, whether or not a reward was granted.
        GameObject rewardedVideoConfirmation = GameObject.Find("RewardedVideoAdsHintConfirmation");

        if (rewardedVideoConfirmation != null)
            Destroy(rewardedVideoConfirmation);

        GameObject unlockCharaConfirmation = GameObject.Find("UnlockCharacterConfirmation");
        if (unlockCharaConfirmation != null)
            Destroy(unlockCharaConfirmation);
    }

    public void ShowIAPPopUp()
    {
        GameObject pref = Resources.Load<GameObject>("Prefabs/ui/IAPPopUp");
        Instantiate(pref);
    }

    public void OnAllStoriesUnlocked()
    {
        Debug.Log("ALL STORIES UNLOCKED");
        // The arrays are replaced outright: seven story flags, and in OnAllUnlocked twenty hint
        // counts, each set to 3.
        Reg.unlockedStory = new bool[] { true, true, true, true, true, true, true };
        Reg.allStoriesUnlocked = true;
        Reg.blockAds = true;  //Disable ads
        GameData.Save();
        ShowSuccessPopUp(1);

        GameObject iapPopUp = GameObject.Find("IAPPopUp");
        if (iapPopUp != null)
            Destroy(iapPopUp);
    }

    public void OnAllUnlocked()
    {
        Debug.Log("ALL STORIES UNLOCKED");
        Reg.unlockedStory = new bool[] { true, true, true, true, true, true, true };
        // The all-hints flag is set together with the array, because CheckMiniGame and
        // CheckUnlockHintsButton test it directly.
        Reg.unlockedHints = new int[] { 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };

        Reg.allHintsUnlocked = true;
        Reg.allStoriesUnlocked = true;
        Reg.blockAds = true;  //Disable ads
        GameData.Save();
        ShowSuccessPopUp(1);

        GameObject iapPopUp = GameObject.Find("IAPPopUp");
        if (iapPopUp != null)
            Destroy(iapPopUp);
    }

    public void OnAllHintsUnlocked()
    {
        Debug.Log("ALL HINTS UNLOCKED");
        Reg.unlockedHints = new int[] { 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3, 3 };
        Reg.allHintsUnlocked = true;
        Reg.blockAds = true;  //Disable ads
        GameData.Save();
        ShowSuccessPopUp(1);

        GameObject iapPopUp = GameObject.Find("IAPPopUp");
        if (iapPopUp != null)
            Destroy(iapPopUp);
    }

    public void OnAdsRemoved()
    {
        Debug.Log("ADS WAS REMOVED FROM THE GAME");
        Reg.blockAds = true;
        GameData.Save();
        // Code 1 is passed by the three unlock handlers and 2 by this one. PurchaseSuccess.SetText
        // picks the message from the code.
        ShowSuccessPopUp(2);

        GameObject iapPopUp = GameObject.Find("IAPPopUp");
        if (iapPopUp != null)
            Destroy(iapPopUp);
    }

    void ShowSuccessPopUp(int code)
    {
        GameObject pref = Resources.Load<GameObject>("Prefabs/ui/PurchaseSuccess");
        GameObject success = Instantiate(pref);

        success.GetComponent<PurchaseSuccess>().SetText(code);
    }

    //ANIMATION
    void DelayAlpha(RectTransform rt, float to, float duration, float delayTime) {
        // The element is made transparent at once and fades to the target after the delay.
        LeanTween.alpha(rt, 0, 0);
        StartCoroutine(DelayAlphaEnumerator(rt, to, duration, delayTime));
    }

    IEnumerator DelayAlphaEnumerator(RectTransform rt, float to, float duration, float delayTime) {
        yield return new WaitForSeconds(delayTime);
        LeanTween.alpha(rt, to, duration);
    }

    void Bounce(RectTransform rt, Vector3 to, float duration, float delayTime) {
        // Setting the scale to zero first keeps the element hidden during the delay, so it only
        // appears as it grows.
        rt.localScale = Vector3.zero;
        StartCoroutine(DelayBounce(rt, to, duration, delayTime));
    }

    IEnumerator DelayBounce(RectTransform rt, Vector3 to, float duration, float delayTime) {
        yield return new WaitForSeconds(delayTime);
        LeanTween.scale(rt, to, duration).setEaseOutBack();
    }

    void Shrink(RectTransform rt, Vector3 to, float duration, float delayTime) {
        StartCoroutine(DelayShrink(rt, to, duration, delayTime));
    }

    IEnumerator DelayShrink(RectTransform rt, Vector3 to, float duration, float delayTime) {
        yield return new WaitForSeconds(delayTime);
        LeanTween.scale(rt, to, duration).setEaseInBack();
    }

    void CreateBookFlipAnim(bool open = true) {
        // The flip prefab is spawned on each call. The default open flip is used on the way into
        // chapters and the comic, and the closing flip on the way back to the character panel; its
        // sound starts after 0.15 seconds.
        GameObject fliPref = Resources.Load<GameObject>("Prefabs/ui/PaperFlipAnim");
        GameObject flip = Instantiate(fliPref);
        SoundManager.PlaySFXDelay(SoundManager.instance.paperSwitch, 0.15f, 0.5f);
        if (!open)
            flip.GetComponent<PaperFlip>().Close();
        else
            flip.GetComponent<PaperFlip>().Open();
    }

}
