/*
 * Plays the game's audio through one long-lived component reached by the static instance, and
 * every static helper does nothing when no instance exists. Effects are fired with PlayOneShot on
 * the sfx source, and music is one looping clip on the music source. Dubbing clips are loaded from
 * Resources by path. At most one dubbing plays or waits at a time, because the pending delay
 * coroutine is kept in delayedDubbing so StopDubbing can cancel it. The two mute switches are read
 * in Awake and written back each time they flip.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Persistent sound player, made once by the boot scene. Music, sound effects and dubbing each have
/// their own source. Muted sound plays no effect and no dubbing; muted music keeps playing on a
/// muted source. Both switches are kept in PlayerPrefs.
/// </summary>
public class SoundManager : MonoBehaviour {

    public static SoundManager instance;

    [Header("SFX")]
    public AudioClip changeClothes;
    public AudioClip swhoops;
    public AudioClip puttingStuff;
    public AudioClip cring;
    public AudioClip longStars;
    public AudioClip paperSwitch;
    public AudioClip pop;
    public AudioClip failed;
    public AudioClip forbidden;
    public AudioClip bouncedBall;
    public AudioClip buttonClick;

    [Header("Music")]
    public AudioClip MAINMENU;
    public AudioClip GAMEPLAY;
    public AudioClip RESULT;

    [SerializeField] AudioSource music;
    [SerializeField] AudioSource sfx;
    [SerializeField] AudioSource dubbing;

    bool mutedSFX;
    bool mutedMusic;
    Coroutine delayedDubbing;

    void Awake() {
        // A second copy, made when the boot scene is loaded again, destroys itself so the first
        // copy keeps its sources and mute state.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);

        mutedSFX = PlayerPrefs.GetInt("mutedSFX", 0) == 1;
        mutedMusic = PlayerPrefs.GetInt("mutedMusic", 0) == 1;
        music.loop = true;
        // Only music is muted at the source, while effect muting is checked on each play call
        // instead.
        music.mute = mutedMusic;
    }

    public static void PlaySFX(AudioClip clip, float volume = 1) {
        if (instance == null || instance.mutedSFX) return;
        instance.sfx.PlayOneShot(clip, volume);
    }

    /// <summary>
    /// The mute switch is checked when the delay ends, inside PlaySFX, so muting during the wait
    /// drops the sound.
    /// </summary>
    public static void PlaySFXDelay(AudioClip clip, float delay, float volume) {
        if (instance == null) return;
        instance.StartCoroutine(instance.DelaySFX(clip, delay, volume));
    }

    IEnumerator DelaySFX(AudioClip clip, float delay, float volume) {
        yield return new WaitForSeconds(delay);
        PlaySFX(clip, volume);
    }

    public static void PlayButtonClick() {
        if (instance == null) return;
        PlaySFX(instance.buttonClick);
    }

    /// <summary>
    /// The clip already playing goes on from where it is unless restart is set.
    /// </summary>
    public static void PlayMusic(AudioClip clip, bool restart = false) {
        if (instance == null) return;
        AudioSource source = instance.music;
        // A matching clip that has stopped is played again from the start, as is any other clip.
        if (source.clip == clip && source.isPlaying && !restart) return;

        source.clip = clip;
        source.Play();
    }

    public static void StopMusic() {
        if (instance == null) return;
        instance.music.Stop();
    }

    /// <summary>
    /// Loads the clip from Resources; the dubbing playing or waiting before stops first.
    /// </summary>
    public static void PlayDubbing(string path, float volume = 1, float delay = 0) {
        if (instance == null) return;
        // Stopping comes before the mute check, so even a muted call silences the earlier dubbing.
        StopDubbing();
        if (instance.mutedSFX) return;

        AudioClip clip = Resources.Load<AudioClip>(path);
        // The coroutine handle is kept so StopDubbing or the next PlayDubbing can cancel a dubbing
        // that is still waiting. A delay of zero or less plays at once.
        if (delay > 0)
            instance.delayedDubbing = instance.StartCoroutine(instance.DelayDubbing(clip, volume, delay));
        else
            instance.StartDubbing(clip, volume);
    }

    IEnumerator DelayDubbing(AudioClip clip, float volume, float delay) {
        yield return new WaitForSeconds(delay);
        // The handle is cleared before playing, so a later StopDubbing does not try to stop a
        // finished coroutine and only stops the source.
        delayedDubbing = null;
        StartDubbing(clip, volume);
    }

    void StartDubbing(AudioClip clip, float volume) {
        dubbing.clip = clip;
        dubbing.volume = volume;
        dubbing.Play();
    }

    public static void PlayDubbingIntro(string n) {
        PlayDubbing("voiceover/intro/" + n);
    }

    public static void DubbingCharaName(int page) {
        // The int is cast to Book and the member name forms the file name, while a number with no
        // Book member gives its digits instead.
        PlayDubbing("voiceover/chara/" + (Book)page);
    }

    public static void DubbingChapterTitle(string chapter) {
        PlayDubbing("voiceover/chapter/" + chapter);
    }

    public static void StopDubbing() {
        if (instance == null) return;
        if (instance.delayedDubbing != null) {
            instance.StopCoroutine(instance.delayedDubbing);
            instance.delayedDubbing = null;
        }
        instance.dubbing.Stop();
    }

    public void SetMuteSFX() {
        mutedSFX = !mutedSFX;
        PlayerPrefs.SetInt("mutedSFX", mutedSFX ? 1 : 0);
        PlayerPrefs.Save();

        // Unmuting does not resume the dubbing stopped here.
        if (mutedSFX) StopDubbing();
    }

    public void SetMuteMusic() {
        mutedMusic = !mutedMusic;
        PlayerPrefs.SetInt("mutedMusic", mutedMusic ? 1 : 0);
        PlayerPrefs.Save();

        // Music goes on playing while muted, so unmuting continues at its current point.
        music.mute = mutedMusic;
    }

    public bool GetMutedSFX() {
        return mutedSFX;
    }

    public bool GetMutedMusic() {
        return mutedMusic;
    }
}
