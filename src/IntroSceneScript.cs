/*
 * Plays the scripted intro as a timed chain of step methods. Each step changes the narration text,
 * plays a voice or sound clip and schedules the next step through TakeAction after a fixed delay.
 * At five points NextPart instantiates the next numbered scene prefab from Resources and removes
 * the previous one. The steps in between find that prefab by its instance name to play its closing
 * animation. Text changes go through a fade-out, swap and fade-in that share the newText field.
 * The chain ends by marking the intro as watched, saving and loading the book scene, while the
 * skip button leaves early for the home scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IntroSceneScript : MonoBehaviour {

	[SerializeField] private Text dialogText;
	[SerializeField] private GameObject charaIcon;
	[SerializeField] private GameObject fairyIcon;

	/// <summary>
	/// Skip button, hidden until Reg.watchIntro is true, so the intro can only be skipped after it
	/// has been watched through to the end at least once.
	/// </summary>
	[SerializeField] private GameObject skip;

	/// <summary>
	/// Number of the scene prefab currently shown: 0 before the first NextPart call, then 1 to 5 as
	/// Steps 0, 4, 8, 14 and 18 advance it.
	/// </summary>
	private int part;
	private const int maxPart = 5;

	/// <summary>
	/// Holds the step that TakeAction is about to run and is replaced on every step.
	/// </summary>
	System.Action CurrentAction;
	/// <summary>
	/// Resources path prefix that NextPart appends the part number to, so part 3 loads
	/// Intro/Intro_Part_3.
	/// </summary>
	private string path = "Intro/Intro_Part_";
	
	private float[] timeData = new float[]{4.1f, 3.8f, 3.8f, 5f, 6f};


	/// <summary>
	/// Text waiting to be shown once the fade-out started by ChangeNarationText finishes.
	/// </summary>
	private string newText  =string.Empty;
	// Use this for initialization
	void Start () {
		if(!Reg.watchIntro){
			skip.SetActive(false);

		}
		Scenes.FadeOut();
		SoundManager.PlayMusic(SoundManager.instance.GAMEPLAY);
		part = 0;
		// Starts the step chain, so no scene part appears until Step0 runs 1.5 s later.
		StartCoroutine(TakeAction(Step0,1.5f));
	}
	private void NextPart(){

		// The counter is incremented first, so the new prefab gets number part and the one to
		// remove is part-1. On the first call that is Intro_Part_0, which does not exist and is
		// skipped by the null check in DestroyPrevPart.
		part++; 
		GameObject resource = Resources.Load<GameObject>(path+part);

		GameObject introPart = Instantiate(resource);
		// Renamed so GameObject.Find can locate it. Instantiate would otherwise add a (Clone)
		// suffix, and the lookups in later steps and in DestroyPrevPart would miss it.
		introPart.name = "Intro_Part_"+part;

		// Removal happens after the coroutine's wait, not inside this call, so the old and new
		// parts briefly exist together.
		StartCoroutine(DestroyPrevPart(0f));
	}

	private IEnumerator DestroyPrevPart(float delay){
		yield return new WaitForSeconds(delay);
		// Found by name, so this depends on the renaming done in NextPart.
		GameObject prevPart = GameObject.Find("Intro_Part_"+(part-1));
		if (prevPart != null){
			Destroy(prevPart);
		}   
	}

	private void EndStory(){
		Debug.Log("END");
    	Reg.watchIntro = true;
    	GameData.Save();
    	Scenes.instance.Goto("BookScene");
	}



	//***********skip ********
	public void BackToHome()
	{
		// Leaves without setting Reg.watchIntro. The button is only visible when that flag is
		// already true.
		Scenes.instance.Goto("Home");
	}
	//*************************

    
    private IEnumerator TakeAction(System.Action act,float delay){
    	// Waits, then runs the step. Each step starts the next TakeAction itself, so a step that
    	// starts none ends the chain there.
    	yield return new WaitForSeconds(delay);
    	CurrentAction = act;
    	CurrentAction.Invoke();

    }


	private void ChangeNarationText(string currentText){
		newText = currentText;
		// Fades the text to transparent over 0.15 s, and the swap happens only in the completion
		// callback. The new text therefore appears about 0.15 s after this call and is fully
		// visible after 0.3 s. Passing string.Empty fades the text out and leaves it blank.
		LeanTween.alphaText(dialogText.GetComponent<RectTransform>(),0f,0.15f).setOnComplete(NarationTextReadyToChange);

	}


	/// <summary>
	/// Reads newText at the moment the fade completes, so if another change was requested during
	/// the fade, the latest text is the one shown.
	/// </summary>
	private void NarationTextReadyToChange(){
		dialogText.text = newText;
		LeanTween.alphaText(dialogText.GetComponent<RectTransform>(),1f,0.15f);

  	}
	

	private void ChangeDialogueIcon(){

	}

	private void Step0(){
		NextPart();
		SoundManager.PlaySFX(SoundManager.instance.swhoops,0.5f);
		StartCoroutine(TakeAction(Step1,0.5f));
	}
	private void Step1(){
		SoundManager.PlayDubbingIntro("01");

		ChangeNarationText("Waaaa, what a huge library!");

		StartCoroutine(TakeAction(Step2,4f));
	}

	private void Step2(){
		SoundManager.PlayDubbingIntro("02");

		ChangeNarationText("Let's see what they have in here!");

		StartCoroutine(TakeAction(Step3,2f));
	}
	private void Step3(){
		ChangeNarationText(string.Empty);
		SoundManager.PlaySFX(SoundManager.instance.swhoops,0.5f);
		// Plays the closing animation on the Animator found by following the first child three
		// levels down in part 1. This depends on that prefab's hierarchy and must run before Step4
		// replaces the part.
		GameObject.Find("Intro_Part_1").transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().Play("off");
		StartCoroutine(TakeAction(Step4,1.5f));
	}
	
	private void Step4(){
		NextPart();
		ChangeNarationText("Eh? What is this?");
		SoundManager.PlaySFX(SoundManager.instance.paperSwitch,0.5f);
		SoundManager.PlayDubbingIntro("03");
		StartCoroutine(TakeAction(Step5,2f));
	}
	private void Step5(){
		ChangeNarationText("Magical Fairy Tale Collections");
		SoundManager.PlayDubbingIntro("04");

		StartCoroutine(TakeAction(Step6,4f));
	}
	private void Step6(){
		ChangeNarationText("It looks so old and dusty. I wonder what's inside...");
		SoundManager.PlayDubbingIntro("05");

		StartCoroutine(TakeAction(Step7,5f));
	}
	private void Step7(){
		// Same first-child lookup as Step3, applied to part 2 with its own state name.
		GameObject.Find("Intro_Part_2").transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().Play("off_2");
		ChangeNarationText("Kyaaaaaaaaaaa");
		SoundManager.PlayDubbingIntro("06");
		StartCoroutine(TakeAction(Step8,0.75f));
	}
	private void Step8(){
		NextPart();
		ChangeNarationText("Oh no! Why are the pages flying around?");
		SoundManager.PlayDubbingIntro("08");
		StartCoroutine(TakeAction(Step9,4f));
	}

	private void Step9(){
		ChangeNarationText("I'll have to clean this before someone is here! ");
		SoundManager.PlayDubbingIntro("09");
		StartCoroutine(TakeAction(Step10,3f));
	}
	private void Step10(){
		ChangeNarationText(string.Empty);
		// Same lookup for part 3, which must still exist here because Step14 has not yet loaded
		// part 4.
		GameObject.Find("Intro_Part_3").transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().Play("off_3");
		SoundManager.PlaySFX(SoundManager.instance.swhoops,0.5f);
		StartCoroutine(TakeAction(Step11,1f));
	}

	private void Step11(){
		ChangeNarationText("...Hey!");
		SoundManager.PlayDubbingIntro("10");
		StartCoroutine(TakeAction(Step12,1f));
	}
	private void Step12(){
		ChangeNarationText("Huh? Wh...who is that?");
		SoundManager.PlayDubbingIntro("11");
		StartCoroutine(TakeAction(Step13,2.5f));
	}
	private void Step13(){
		ChangeNarationText("Hey! What have you done to my book!");
		SoundManager.PlayDubbingIntro("12");

		StartCoroutine(TakeAction(Step14,3f));
	}
	private void Step14(){
		NextPart();
		ChangeNarationText(string.Empty);
		StartCoroutine(TakeAction(Step16,1f));
		SoundManager.PlaySFX(SoundManager.instance.longStars,0.5f);

		EffectManager.AddStarsUIEffect2(Vector2.zero,1.5f);

	}
	private void Step15(){
	}

	private void Step16(){
		ChangeNarationText("I've been sleeping here for hundred of years  before you woke me up");
		SoundManager.PlayDubbingIntro("14");
		StartCoroutine(TakeAction(Step17,5f));
	}
	private void Step17(){
		ChangeNarationText(string.Empty);

		// Same lookup for part 4, done before Step18 loads part 5.
		GameObject.Find("Intro_Part_4").transform.GetChild(0).transform.GetChild(0).transform.GetChild(0).GetComponent<Animator>().Play("off_4");
		SoundManager.PlaySFXDelay(SoundManager.instance.swhoops,0.4f,0.5f);
		StartCoroutine(TakeAction(Step18,2f));
	}
	private void Step18(){
		NextPart();
		
		StartCoroutine(TakeAction(Step19,0.5f));
	}

	private void Step19(){
		ChangeNarationText("[CAMILLA] : So you came from this book?");
		SoundManager.PlayDubbingIntro("15");

		StartCoroutine(TakeAction(Step20,3f));
	}	
	private void Step20(){
		ChangeNarationText("[MAMO] : I'm Mamo, this book's guardian. Who are you?");
		SoundManager.PlayDubbingIntro("16");

		StartCoroutine(TakeAction(Step21,4f));
	}	
	private void Step21(){
		ChangeNarationText("[CAMILLA] : My name is Camilla");
		SoundManager.PlayDubbingIntro("17");

		StartCoroutine(TakeAction(Step22,2f));
	}	
	private void Step22(){
		ChangeNarationText("[MAMO] : Okay Camilla. You made a mess out of my book! Now the stories are all mixed up! ");
		SoundManager.PlayDubbingIntro("18");

		StartCoroutine(TakeAction(Step23,6f));
	}		
	private void Step23(){
		ChangeNarationText("[MAMO] : You have to be responsible and fix it!");

		StartCoroutine(TakeAction(Step24,3f));
	}	
	private void Step24(){
		ChangeNarationText("[CAMILLA] : B...but how?");
		SoundManager.PlayDubbingIntro("19");

		StartCoroutine(TakeAction(Step25,2.5f));
	}	
	private void Step25(){
		ChangeNarationText("[MAMO] : So you have to go into the book, and play the role of the story's character.");
		SoundManager.PlayDubbingIntro("20");
		StartCoroutine(TakeAction(Step26,5f));
	}
	
	private void Step26(){
		ChangeNarationText("[MAMO] : You also have to dress according to the character you play.");
		SoundManager.PlayDubbingIntro("21");
		StartCoroutine(TakeAction(Step27,4f));
	}		
	private void Step27(){
		ChangeNarationText("[MAMO] : You have to do this, or else the this world and the world inside the story will be merged");
		SoundManager.PlayDubbingIntro("22");
		StartCoroutine(TakeAction(Step28,5.5f));
	}	
	private void Step28(){
		ChangeNarationText("[CAMILLA] : Oh no!");
		SoundManager.PlayDubbingIntro("23");
		StartCoroutine(TakeAction(Step29,1.5f));
	}
	private void Step29(){
		ChangeNarationText("[MAMO] : You have to remember...");
		SoundManager.PlayDubbingIntro("24");
		StartCoroutine(TakeAction(Step30,1.5f));
	}
	private void Step30(){
		ChangeNarationText("[MAMO] : Every time you choose your costume and look, it have to fit the character you're playing!");
		SoundManager.PlayDubbingIntro("25");
		StartCoroutine(TakeAction(Step31,5f));
	}	
	private void Step31(){
		ChangeNarationText("[CAMILLA] : Hmmm Okay. You will help me, right?");
		SoundManager.PlayDubbingIntro("26");
		StartCoroutine(TakeAction(Step32,3.5f));
	}
	private void Step32(){
		ChangeNarationText("[MAMO] : Of course! I'm the guardian of this book!");
		SoundManager.PlayDubbingIntro("27");

		// Needs an active object named BookGuardianFace in the scene when this step runs,
		// otherwise GetComponent is called on null and throws.
		GameObject.Find("BookGuardianFace").GetComponent<Animator>().Play("pet_2");
		StartCoroutine(TakeAction(Step33,3.5f));
	}
	private void Step33(){
		ChangeNarationText("[MAMO] : I will guide you in finishing the stories");
		SoundManager.PlayDubbingIntro("28");
		StartCoroutine(TakeAction(Step34,3.5f));
	}	
	private void Step34(){
		ChangeNarationText("[CAMILLA] : Oh, thank you! Ok, I'll try to fix all the stories in the book!");
		SoundManager.PlayDubbingIntro("29");
		StartCoroutine(TakeAction(Step35,2f));
	}
	private void Step35(){
		SoundManager.PlayDubbingIntro("30");
		StartCoroutine(TakeAction(Step36,4f));
	}	
	private void Step36(){
		ChangeNarationText("[MAMO] : Oooookaaaaay, ready? 1.....2........3!");
		SoundManager.PlayDubbingIntro("31");
		StartCoroutine(TakeAction(Step37,6.5f));
	}	
	private void Step37(){
		SoundManager.PlaySFX(SoundManager.instance.longStars,0.5f);
		EffectManager.AddStarsUIEffect2(Vector2.zero,4f);
		Debug.Log("END");

		StartCoroutine(TakeAction(Step38,1f));
	}
	private void Step38(){
    	// The flag is set before saving so it persists across sessions. After that, MainMenuScript
    	// routes to BookScene instead of Intro, and Start here shows the skip button.
    	Reg.watchIntro = true;
    	GameData.Save();
    	Scenes.instance.Goto("BookScene");
	}

}
