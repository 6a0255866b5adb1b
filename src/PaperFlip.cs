/*
 * Plays the named Animator state 0.3 s after Open or Close is called, then destroys the object 0.8
 * s later, which is 1.1 s after the call in total.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaperFlip : MonoBehaviour
{
    [SerializeField]
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Open()
    {

        StartCoroutine(AnimDelay("open"));
    }

    public void Close()
    {

        StartCoroutine(AnimDelay("close"));
    }

    IEnumerator AnimDelay(string animName)
    {

        yield return new WaitForSeconds(0.3f);
        anim.Play(animName);
        Destroy(gameObject, 0.8f);
    }



}
