/*
 * Result screen that plays star bursts and result music, then returns to BookScene on click. The
 * instantiated prefab's name decides which star set plays, and clicks are ignored for the first
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResultAnimation : MonoBehaviour
{
    bool allowClick;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SetAllowClick());
        AddStars();


        SoundManager.PlaySFX(SoundManager.instance.longStars, 0.5f);
        SoundManager.PlayMusic(SoundManager.instance.RESULT, true);
    }

    IEnumerator SetAllowClick()
    {
        yield return new WaitForSeconds(1.0f);
        allowClick = true;
    }
    /// <summary>
    /// The clone name picks the star count: TryAgainResult gets none, AwesomeResultAnimation three,
    /// PerfectResultAnimation six, and any other name the two base stars. Names carry Unity's
    /// "(Clone)" suffix, so renaming a prefab changes its result.
    /// </summary>
    void AddStars()
    {
        if (gameObject.name == "TryAgainResult(Clone)")
        {
            return;
        }

        StartCoroutine(AddStarsDelay(new Vector2(-70f, 100), .5f));
        StartCoroutine(AddStarsDelay(new Vector2(100, 20), .6f));
        if (gameObject.name == "AwesomeResultAnimation(Clone)")
        {
            StartCoroutine(AddStarsDelay(new Vector2(-80, -100), .6f));
        }

        if (gameObject.name == "PerfectResultAnimation(Clone)")
        {
            StartCoroutine(AddStarsDelay(new Vector2(-100, -100), .6f));
            StartCoroutine(AddStarsDelay(new Vector2(70, -200), .7f));
            StartCoroutine(AddStarsDelay(new Vector2(200, 170), .9f));
            StartCoroutine(AddStarsDelay(new Vector2(-200, 170), 1.1f));
        }
    }

    IEnumerator AddStarsDelay(Vector2 pos, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        EffectManager.AddStarsUIEffect2(pos, 1, "center");
    }


    public void CloseResult()
    {
        // Ignored until SetAllowClick has waited 1 s.
        if (!allowClick) return;
       
        SoundManager.StopMusic();
        Scenes.instance.GotoEmptyScene("BookScene", true);

    }
}
