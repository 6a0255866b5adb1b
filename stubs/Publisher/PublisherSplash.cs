// Stands in for the publisher's splash scene ("Splash"): shown for about 2 s, then on to "Home".
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PublisherSplash : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GoHome());
    }

    IEnumerator GoHome()
    {
        yield return new WaitForSeconds(2f);
        SceneManager.LoadScene("Home");
    }
}
