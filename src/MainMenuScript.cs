using UnityEngine;
using UnityEngine.UI;
using VascoGames.MoreGames;
using VascoGames.Common;

public class MainMenuScript : MonoBehaviour {

	[SerializeField] private Text versionText;
	[SerializeField] private Text copyrightText;
	[SerializeField] private RectTransform tapToStart;


	void Start ()
    {
		// Loaded first so that Reg.watchIntro is current before GotoBookScene reads it.
		GameData.Load();
		Scenes.FadeOut();
		versionText.text = "Ver 0.7.0";
		copyrightText.text = "(c) " + System.DateTime.Now.Year +" Developed and Published by Melletia";
		
		ZoomIn();
		SoundManager.PlayMusic(SoundManager.instance.MAINMENU);

		SoundManager.PlayDubbing("voiceover/game/magicalStories_fairyTale");

    }

	private void ZoomIn(){
		
		// ZoomIn and ZoomOut restart each other on completion, so the label keeps scaling between
		// 1 and 1.2 once per second.
		LeanTween.scale(tapToStart, new Vector3(1.2f,1.2f,1.2f),1f).setOnComplete(ZoomOut);

	}  
	private void ZoomOut(){
		
		LeanTween.scale(tapToStart, new Vector3(1.0f,1.0f,1.0f), 1f).setOnComplete(ZoomIn);

	}  

	void Update () {
		// Pressing Left Shift on this screen wipes saved data through GameData.Reset.
		if (Input.GetKeyDown(KeyCode.LeftShift)){
			ResetAllData();
		}
	}

	public void MoregamesClicked(){
		Singleton<MoreGamesManager>.Instance.Show();
	}

	private void ResetAllData(){
		Debug.Log("RESET ALL DATA");
		Debug.Log("RESET ALL DATA");
		Debug.Log("RESET ALL DATA");
		Debug.Log("RESET ALL DATA");
		GameData.Reset();
	}

	public void IAPTest(){
		GameObject obj  = Resources.Load<GameObject>("Prefabs/ui/IAPPopUp");
		Instantiate(obj);
	}

	public void GotoMiniGame(int num){
		// Values 1 to 6 map to scenes MiniGame1 to MiniGame6, and any other value does nothing.
		if (num == 1){
			Scenes.instance.Goto("MiniGame1");
		}else if (num == 2){
			Scenes.instance.Goto("MiniGame2");
		}else if (num == 3){
			Scenes.instance.Goto("MiniGame3");
		}else if (num == 4){
			Scenes.instance.Goto("MiniGame4");
		}else if (num == 5){
			Scenes.instance.Goto("MiniGame5");
		}else if (num == 6){
			Scenes.instance.Goto("MiniGame6");
		}
	}


    public void GotoBookScene(){
		SoundManager.PlaySFX(SoundManager.instance.cring,0.7f);
		// On first play this goes to the intro, which sets the flag at its end.
		if (Reg.watchIntro){
			Scenes.instance.Goto("BookScene");
		}else{
        	Scenes.instance.Goto("Intro");
		}
    }


}
