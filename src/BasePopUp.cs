/*
 * Animates a dialog background growing in with a whoosh on start; Hide plays sounds, shrinks it
 * and destroys the object.
 */
using UnityEngine;
using DG.Tweening;
using com.ixsarix.common;

public class BasePopUp : MonoBehaviour {

	[SerializeField]
	RectTransform bg = null;

	// Use this for initialization
	void Start () {
		bg.localScale = Vector3.zero;
		LeanTween.scale(bg, Vector3.one, 0.4f).setEaseOutBack();

		SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);
	}

	public void Hide(){
		SoundManager.PlayButtonClick();
		SoundManager.StopDubbing();

		SoundManager.PlaySFX(SoundManager.instance.swhoops, 0.5f);

		LeanTween.scale(bg, Vector3.zero, 0.4f).setEaseInBack();

		// The delay equals the 0.4 s shrink, so the tween can finish first.
		Destroy(this.gameObject, 0.4f);
	}
}
