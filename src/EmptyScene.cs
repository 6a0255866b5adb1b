using UnityEngine;
using UnityEngine.SceneManagement;
   
public class EmptyScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.Log("Empty Scene");
		Scenes.instance.ArrivedAtEmptyScene();
	}
	
	// Update is called once per frame
	void Update () {
	}


}
