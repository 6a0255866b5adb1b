/*
 * Grows the credits background from zero on start and shrinks it away on Hide.
 */
using UnityEngine;
using DG.Tweening;
using com.ixsarix.common;


public class CreditsScreen : MonoBehaviour {

	[SerializeField] RectTransform bgImage;
	// Use this for initialization
	void Start () {
		bgImage.localScale = Vector3.zero;
		LeanTween.scale(bgImage, Vector3.one, 0.5f).setEaseOutBack();
	}

	public void Hide(){
		LeanTween.scale(bgImage, Vector3.zero, 0.3f).setEaseInBack();

		// Destroys after 0.5 s, past the end of the 0.3 s shrink.
		Destroy(this.gameObject, 0.5f);
	}
}
