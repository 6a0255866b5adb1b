/*
 * Quit confirmation dialog that bounces in from near-zero scale, then pauses the game by zeroing
 * the time scale once it is open. No restores time and shrinks the dialog before destroying it,
 * while Yes quits the application.
 */
using UnityEngine;
using DG.Tweening;
using com.ixsarix.common;

public class ExitPopup : MonoBehaviour {

    [SerializeField]
    RectTransform popupBase = null;

    private void Awake()
    {
        LeanTween.scale(popupBase, new Vector3(0.01f, 0.01f, 1),0f);
        popupBase.gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start () {
        LeanTween.scale(popupBase, new Vector3(1f, 1f, 1f), 0.5f).setEaseOutBounce().setOnComplete(Opened);
    }
	
    private void Opened()
    {
        Time.timeScale = 0;
    }

    public void ClickNo()
    {
        // Time is restored first, so the game is running again before the close tween starts.
        Time.timeScale = 1;
        LeanTween.scale(popupBase, new Vector3(0.01f, 0.01f, 1), 0.3f).setEaseInBack().setOnComplete(ClosePopUp);
    }

    private void ClosePopUp()
    {

        Destroy(this.gameObject);
    }

    public void ClickYes()
    {
        Debug.Log("Quit Application");
        Application.Quit();
    }
}
