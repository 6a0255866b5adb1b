using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The scene table: what each scene file would hold. Serialized fields left unset here get the
// host's placeholders (Fill); only what scripts find by name, by child index or by list entry,
// what starts inactive, and panels grouped for `look` are made by hand.
public static partial class Host
{
    static void RegisterScenes()
    {
        // The developer's logo; it goes on to "Splash" (the persistent objects come from Persistent()).
        Scene("Logo", () => Add<SplashScreen>(Obj("Scripts")));

        // The publisher's splash; it goes on to "Home".
        Scene("Splash", () => Add<PublisherSplash>(Obj("PublisherSplash")));

        // Title screen: menu, settings, and the exit pop-up shown on demand.
        Scene("Home", () =>
        {
            Add<MainMenuScript>(Obj("Scripts"));
            SettingMenu();
            Add<ExitPopup>(Obj("ExitPopup", null, false));
        });

        // The narrated intro; its parts are prefabs (Intro/Intro_Part_N).
        Scene("Intro", () => Add<IntroSceneScript>(Obj("Scripts")));

        // The book: its opening animation, then the character pick, chapter pick and comic panels.
        Scene("BookScene", () =>
        {
            var bs = Add<BookScene>(Obj("Scripts"));
            Obj("BookAnimCanvas");
            SettingMenu();
            Part(bs, "bookWithoutAnim", null, false);
            var confirm = Part(bs, "confirmPanel", null, false);
            Part(bs, "confirmationBG", confirm);
            Part(bs, "videoAdsButtonPrePlay", confirm);

            // Character pick: icons 0..6 by Book index (0, GENERAL, never shown), each icon's child 0
            // the lock, whose child holds the unlock Animator.
            var pick = Part(bs, "pickCharaPanel", null, false);
            var parent = Part(bs, "PickCharaParent", pick);
            var icons = new List<RectTransform>();
            for (int i = 0; i < 7; i++)
            {
                var icon = Obj("CharaIcon" + i, parent);
                Add<Image>(icon);
                Add<Animator>(Obj("LockAnim", Obj("Lock", icon)));
                icons.Add((RectTransform)icon.transform);
            }
            Set(bs, "CharaIcons", icons);
            Part(bs, "CharaNameText", Part(bs, "CharaName", pick));
            Part(bs, "PlasAs", pick);
            Add<Button>(Part(bs, "PrevCharaButton", pick));
            Add<Button>(Part(bs, "NextCharaButton", pick));
            Part(bs, "EnterCharaButton", pick);
            Part(bs, "unlockStoryButton", pick);
            Part(bs, "unlockAllStoriesButton", pick);

            // Chapter pick: HintsBar's child 0 is its background, 1..3 the hint slots.
            var chapter = Part(bs, "pickChapterPanel", null, false);
            foreach (var f in new[] { "pickChapterParent", "BackToCharaButton", "ChapterCharaName", "ChapterRibbon",
                "ChapterIcon", "chapterBanner", "chapterGrade", "PrevChapterButton", "NextChapterButton" })
                Part(bs, f, chapter);
            Part(bs, "ChapterTitleText", Part(bs, "chapterTitle", chapter));
            var hints = Part(bs, "HintsBar", chapter);
            Add<Image>(Obj("HintsBarBG", hints));
            for (int i = 1; i <= 3; i++)
                Add<Image>(Obj("Hint" + i, hints));
            foreach (var f in new[] { "hintsBG", "videoAdsToGetHintsButton", "storyButton", "minigameButton", "unlockAllHintsButton" })
                Part(bs, f, chapter);
            Add<ButtonGlow>(Part(bs, "chapterGlow", chapter));

            // Comic page.
            var comic = Part(bs, "comicPanel", null, false);
            Part(bs, "comicIcon", comic);
            Part(bs, "comicText", Part(bs, "comicTextBG", comic));
            Part(bs, "skipComicButton", comic);
        });

        // Dressing: the controller with its item panel, the model (layers get SpriteRenderers lazily), settings,
        // and the hints-for-a-video offer that a button shows.
        Scene("DressingScene", () =>
        {
            var ds = Add<DressingSceneScript>(Obj("Scripts"));
            Part(ds, "itemPanel", null);
            Add<Model>(Obj("Model"));
            SettingMenu();
            Add<RewardedVideoAdsHintConfirmation>(Obj("RewardedVideoAdsHintConfirmation", null, false));
        });

        // Judging: the outfit graded; blackBG shows under the result animation.
        Scene("JudgingScene", () =>
        {
            var js = Add<JudgingScene>(Obj("Scripts"));
            Add<TextClickIndicator>(Obj("TextClickIndicator"));
            Inactive(js, "blackBG");
        });

        // The stop between two scenes (Scenes.GotoEmptyScene).
        Scene("EmptyScene", () => Add<EmptyScene>(Obj("Scripts")));

        // Memory game: cards are prefabs.
        Scene("MiniGame1", () =>
        {
            var mg = Add<MiniGame1Script>(Obj("Scripts"));
            Part(mg, "resultText", Part(mg, "resultTextBG", Part(mg, "resultMainPanel", null, false)));
        });

        // Word game: letter buttons go under "ButtonCanvas".
        Scene("MiniGame2", () =>
        {
            var mg = Add<MiniGame2Script>(Obj("Scripts"));
            Obj("ButtonCanvas");
            Part(mg, "resultText", Part(mg, "resultPopUp", Part(mg, "resultPanel", null, false)));
        });

        // Catch game: player and creature each with child 0 holding their Animator; the bin counts what lands in it.
        Scene("MiniGame3", () =>
        {
            var mg = Add<MiniGame3Script>(Obj("Scripts"));
            Add<Animator>(Obj("anim", Part(mg, "player", null)));
            Add<Animator>(Obj("anim", Part(mg, "creature", null)));
            Add<CatchBin>(Part(mg, "bin", null));
            Part(mg, "resultText", Part(mg, "resultPopUp", Part(mg, "resultPanel", null, false)));
        });

        // Runner: the spawner trigger, the starting shelf (code 1) and the floor.
        Scene("MiniGame4", () =>
        {
            Add<MiniGame4Script>(Obj("Scripts"));
            var spawner = Obj("ObstacleSpawner");
            Add<ObstacleSpawner>(spawner);
            Add<BoxCollider2D>(spawner).isTrigger = true;
            Shelf("Obs1", 1);
            Floor();
        });

        // Sliding puzzle: pieces are prefabs.
        Scene("MiniGame5", () =>
        {
            var mg = Add<MiniGame5Script>(Obj("Scripts"));
            Part(mg, "resultText", Part(mg, "textBG", Part(mg, "panel", null, false)));
        });

        // Book tower: the base book, the destroyers (the top one shown at the end), instructions, result.
        Scene("MiniGame6", () =>
        {
            var mg = Add<MiniGame6Script>(Obj("Scripts"));
            Part(mg, "chara", null);
            mg.firstBook = FallingBookObj("FirstBook");
            Add<BoxCollider2D>(Obj("ObjectDestoyer")).isTrigger = true;
            mg.topDestroyer = Obj("TopObjectDestoyer", null, false);
            Add<BoxCollider2D>(mg.topDestroyer).isTrigger = true;
            var instructions = Part(mg, "instructionPanel", null, false);
            for (int i = 1; i <= 4; i++)
                Part(mg, "book" + i, instructions);
            Part(mg, "resultText", Part(mg, "resultBg", Part(mg, "resultPanel", null, false)));
        });
    }

    // The objects "Logo" holds that last through every scene. Boot makes them inside Engine.Build, so their
    // Awake (which keeps them with DontDestroyOnLoad) already sees their placeholders.
    public static void Persistent()
    {
        Fill(Add<Scenes>(Obj("Scenes")));
        Fill(Add<SoundManager>(Obj("SoundManager")));
    }

    // "Setting": the settings menu, with the intro button; the music and sound buttons' child 0
    // holds the icon's Image.
    static void SettingMenu()
    {
        var go = Obj("Setting");
        var s = Add<Setting>(go);
        Set(s, "provideIntroButton", true);
        Add<Image>(Obj("icon", Part(s, "musicButton", go)));
        Add<Image>(Obj("icon", Part(s, "soundButton", go)));
        Inactive(s, "blackBG");
    }

    // A child of parent (or a root when null) named after owner's field, set into that field as
    // what its type asks for: the object itself, its transform, or a new component of that type.
    static GameObject Part(Component owner, string field, GameObject parent, bool active = true)
    {
        System.Type type = Field(owner.GetType(), field).FieldType;
        var go = Obj(field, parent, active);
        object value = type == typeof(GameObject) ? go
            : typeof(Transform).IsAssignableFrom(type) ? go.transform
            : AddOf(go, type);
        Set(owner, field, value);
        return go;
    }

    // AddComponent of a type known at run time.
    static Component AddOf(GameObject go, System.Type type)
    {
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }
}
