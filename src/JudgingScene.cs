/*
 * Grades the player's outfit for the current story when the judging scene starts. It picks one of
 * two voice lines and dialogues for that grade at random, and stores the grade and any newly
 * unlocked book in Reg before saving. Taps call NextDialogue, which completes or ends the
 * dialogue. At the end, the story is marked played and a result animation prefab for the grade is
 * shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class JudgingScene : MonoBehaviour {
	/// <summary>
	/// Saved as (int)grade+1, so A is stored as 1 and D as 4.
	/// </summary>
	private enum Grade {A,B,C,D}
    private int score;
	private Grade grade;
	
    public GameObject bg;
	public Text textUI;

	/// <summary>
	/// Points at one of the eight arrays below, chosen in Start. Each of those arrays holds a
	/// single line.
	/// </summary>
	private string[] dialogueArray;
	private int dialoguePart;

	public GameObject blackBG;

	private string[] dialogueA = new string[]{
		"Wow.... i'm just speechless! It's just perfect!"
	};

	private string[] dialogueA2 = new string[]{
		"Huh, who are you? Oh! is that you Camilla? It's like you're the character in the story itself."
	};

	private string[] dialogueB = new string[]{
		"Wow, that's awesome! This should fit the story nicely. I think we can finish this story with no problem"
	};

    private string[] dialogueB2 = new string[]{
		"This is the first time I see something so great. Everything fits so nicely! Let's go into the story!"
	};

	private string[] dialogueC = new string[]{
		"This is good! Okay, let's go into the story."
	};

    private string[] dialogueC2 = new string[]{
		"That will do it. Are you ready now?"
	};

	private string[] dialogueD = new string[]{
		"Ummm, can we change your clothing? Something is wrong."
	};
    private string[] dialogueD2 = new string[]{
		"Let's just repeat this one more time, okay?"
	};

	// Use this for initialization
	void Start () {
		
		Scenes.FadeOut();

		try{
			score = WardrobeKeeper.CalculateScore();
		}catch (System.Exception){
			// Falls back to 45, the lowest score that still earns grade C.
			score = 45;
		}

		ChangeBG();

		// The integer Range excludes its maximum, so rnd is 1 or 2 with equal chance.
		int rnd = Random.Range(1,3);
		// Thresholds are checked from the top. A score of 80 fails 95, passes 75 and gets B, while
		// 44 falls through every check to D.
		if(score>=95){
			grade = Grade.A;

			if(rnd==1){
				SoundManager.PlayDubbing("voiceover/game/perfect02");
				dialogueArray = dialogueA;

			}else{
				SoundManager.PlayDubbing("voiceover/game/perfect01");
				dialogueArray = dialogueA2;
			}
		}else if (score >= 75){
			grade = Grade.B;

			if(rnd==1){
				SoundManager.PlayDubbing("voiceover/game/awesome01");
				dialogueArray = dialogueB;

			}else{
				SoundManager.PlayDubbing("voiceover/game/awesome02");
				dialogueArray = dialogueB2;
			}
		}else if (score >= 45){
			grade = Grade.C;

			if(rnd==1){
				SoundManager.PlayDubbing("voiceover/game/good01");
				dialogueArray = dialogueC;

			}else{
				SoundManager.PlayDubbing("voiceover/game/good02");
				dialogueArray = dialogueC2;
			}
		}else{
			grade = Grade.D;

			if(rnd==1){
				SoundManager.PlayDubbing("voiceover/game/tryAgain01");
				dialogueArray = dialogueD;

			}else{
				SoundManager.PlayDubbing("voiceover/game/tryAgain02");
				dialogueArray = dialogueD2;
			}
		}
		Reg.grades[Story.currentStory] = (int)grade+1;

		GameData.Save();

		StartDialogue();
		SoundManager.PlaySFX(SoundManager.instance.longStars,0.5f);

		CheckForUnlockedStory();

	}

	private void ChangeBG(){


		StoryData data = Story.GetCurrentStory();
		// The sprite file under Graphics/BG must be named after the enum value in upper case.
		string bgName = data.bg.ToString().ToUpper();
		bg.GetSpriteRenderer().sprite = Resources.Load<Sprite>("Graphics/BG/"+bgName);
 	}

	 private void StartDialogue(){
	 	AutoText.TypeText(textUI,dialogueArray[dialoguePart],0.5f);
	 }

	 public void NextDialogue(){

		 // With one-line arrays, dialoguePart 0 already equals Length-1, so the first tap stops
		 // any typing, shows the whole line and ends the dialogue.
		 if(dialoguePart>=dialogueArray.Length-1){
			 AutoText.StopAutoText();
			 textUI.text = dialogueArray[dialogueArray.Length-1];
			 DialogueEnd();
			 return;
		 }
		 // In a longer dialogue, a tap while typing only completes the current line, and the next
		 // tap advances to the following one.
		 if (AutoText.IsRunning){
			 AutoText.StopAutoText();
			 textUI.text = dialogueArray[dialoguePart];
			 return;
		 }

		 dialoguePart++;
		 StartDialogue();

	 }

	 private void DialogueEnd(){
		// chapter is treated as 1-based, so subtracting 1 gives the storyPlayed index.
		int storyNumber = (int)Story.GetCurrentStory().chapter-1;
		Reg.storyPlayed[storyNumber] = true;
		GameData.Save();

		ShowAnimation();
	 }

	 private void ShowAnimation(){
		blackBG.SetActive(true);

		string resultPath = string.Empty;

		if (grade == Grade.A){
			resultPath = "PerfectResultAnimation";
			SoundManager.PlayDubbing("voiceover/game/perfect");
		}else if (grade == Grade.B){
			resultPath = "AwesomeResultAnimation";
			SoundManager.PlayDubbing("voiceover/game/awesome");
		}else if (grade == Grade.C){
			resultPath = "GoodResultAnimation";
			SoundManager.PlayDubbing("voiceover/game/good");
		}else{
			resultPath = "TryAgainResult";
			SoundManager.PlayDubbing("voiceover/game/tryAgain");
		}

		GameObject obj = Resources.Load<GameObject>("Prefabs/ui/"+resultPath);
		Instantiate(obj);
	 }

	 private void InstantiateAnimation(){
	 }

	public void GotoBookScene(){
		Scenes.instance.GotoEmptyScene("BookScene",true);

	}  


	private void CheckForUnlockedStory(){

		// Books other than ALICE get the completion check. ALICE returns at once without saving.
		Book book = Story.GetCurrentStory().book;
		if(book == Book.ALICE){
			return;
		}
		int totalstoryInBook= 0;
		int playedStoryInBook = 0;

		// Counts this book's stories in Story.list. For example, 3 stories with 2 already played
		// plus the current one gives 3 of 3 and unlocks book index bookNumber+1.
		for(int i =0; i<Story.list.Length; i++){
			if(Story.list[i].book == book){
				totalstoryInBook++;
				if(Reg.storyPlayed[i] || i == Story.currentStory){
					playedStoryInBook++;
				}
			}
		}
		// Reached before DialogueEnd marks this story played, so the story being judged is counted
		// as played above.
		if (playedStoryInBook == totalstoryInBook){
			int bookNumber = (int)book;
			// If the next book is already unlocked, the method returns without saving or setting
			// newUnlockedBook again.
			if(Reg.unlockedStory[bookNumber+1]){
				return;
			}else{
				Reg.unlockedStory[bookNumber+1] = true;
				Reg.newUnlockedBook = bookNumber+1;
			}

		}

		// Reached both when the book is still incomplete and after a new unlock.
		GameData.Save();

	}


}
