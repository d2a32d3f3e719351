/*
 * Builds the level-select screen for four levels: one button per level, plus either score and
 * attempt readouts or lock and unlock prompts, chosen from saved preferences. Start works out
 * unlock state once; Update then steps a highlight through the unlocked levels every half second,
 * or blinks level 1 when only it is open, and reacts to the pressed flags set by
 * LevelSelectButtonScript. Pressing an open level stores its index as "currentMap" and loads
 * "SingleMapLevel1", which reads that key; pressing levels 2 to 4 while "UnlockedAll" is not 1
 * loads "InAppScene".
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

	public GameObject menuMusic;
	public GameObject transButton;
	public GameObject unlockAllText;
	public GameObject unlockTextDisplay;
	public GameObject highScore;
	public GameObject attempts;
	public GameObject selectHighlight;
	private bool highlight;
	public GameObject lockIcon;
	/// <summary>
	/// Indexed by level number 0 to 3; each entry is placed at its own prefab position.
	/// </summary>
	public GameObject[] lockText = new GameObject[4];
	
	/// <summary>
	/// Every per-level array below has four slots indexed by level number 0 to 3.
	/// </summary>
	private GameObject[] unlockAllInstance = new GameObject[4];
	private GameObject[] transButtonInstance = new GameObject[4];
	private LevelSelectButtonScript[] transButtonScript = new LevelSelectButtonScript[4];
	private GameObject[] unlockTextInstance = new GameObject[4];
	private GameObject[] highScoreInstance = new GameObject[4];
	private GameObject[] attemptsInstance = new GameObject[4];
	private bool[] levelUnlocked = new bool[4];
	private GameObject[] lockTextInstance = new GameObject[4];
	private GameObject[] lockInstance = new GameObject[4];
	
	private Vector3[] unlockAllPos = new Vector3[4];
	private Vector3[] highLightPos = new Vector3[4];
	private Vector3[] lockPos = new Vector3[4];
	private Vector3[] unlockTextPos = new Vector3[4];
	private Vector3[] highScorePos = new Vector3[4];
	private Vector3[] attemptsPos = new Vector3[4];
	private GameObject[] selectHighlightInstance = new GameObject[4];
	
	/// <summary>
	/// Counts the levels opened in an unbroken chain starting at level 1.
	/// </summary>
	private int numOfUnlockedLevels;
	private float highlightTimer;
	private int highlightAnimLevelNum;
	private int prevAnimNum;
	private bool highlightChanged;
	
	private bool blink;
	
	// Use this for initialization
	void Start () {
		
		//Delete any Music from previous scene
		if(GameObject.Find("BG_Music(Clone)") != null){
			Destroy(GameObject.Find("BG_Music(Clone)"));
		}
		
		// Music plays when "musicBool" is 0, which is also its value when unset, and only if no
		// menu music copy exists yet.
		if(PlayerPrefs.GetInt("musicBool") == 0 && GameObject.Find("MenuMusic(Clone)") == null ){
			Instantiate(menuMusic, menuMusic.transform.position, Quaternion.identity);
		}
		for(int i=0; i < transButtonInstance.Length; i++){
			
			// Buttons are spaced 0.22 apart along x from the prefab's position; the two middle
			// buttons are raised to y 0.44.
			Vector3 pos = new Vector3(transButton.transform.position.x + (i * 0.22f), transButton.transform.position.y, transButton.transform.position.z);
			
			if(i == 1 || i == 2){
				pos.y = 0.44f;
			}
			
			transButtonInstance[i] = (GameObject)Instantiate(transButton, pos, Quaternion.identity);
			transButtonScript[i] = transButtonInstance[i].GetComponent<LevelSelectButtonScript>();
			
			levelUnlocked[i] = false;
			
		}	
		
		//Level 1 is Unlocked on First Run
		levelUnlocked[0] = true;
		
		//Initial Num of Unlocked Level
		numOfUnlockedLevels = 1;

		// Unlocks are chained: level 2 needs a level 1 best of at least 20, level 3 also needs a
		// level 2 best of 40, level 4 also a level 3 best of 60. Example: bests 25, 30 and 70 open
		// only levels 1 and 2, because 30 is below 40.
		if(PlayerPrefs.GetInt("UnlockedAll") == 1){
			//Set All Unlock Varibles
			if(PlayerPrefs.GetFloat("highScore0") >= 20 ){
				levelUnlocked[1] = true;
				numOfUnlockedLevels = 2;
			}
			
			if(levelUnlocked[1] &&  PlayerPrefs.GetFloat("highScore1") >= 40 ){
				levelUnlocked[2] = true;
				numOfUnlockedLevels = 3;
			}
			
			if(levelUnlocked[2] && PlayerPrefs.GetFloat("highScore2") >= 60 ){
				levelUnlocked[3] = true;
				numOfUnlockedLevels = 4;
			}
		}
		
		
		// The highlight cycle starts at the highest open level and counts down.
		highlightAnimLevelNum = numOfUnlockedLevels - 1;
		
		//Set Level Unlocked Text Pos
		unlockAllPos[0] = new Vector3(0.393f, 0.34f, 0.5f);
		unlockAllPos[1] = new Vector3(0.393f, 0.34f, 0.5f);
		unlockAllPos[2] = new Vector3(0.6255f, 0.34f, 0.5f);
		unlockAllPos[3] = new Vector3(0.8618f, 0.29f, 0.5f);
		
		//Set Unlock Text Pos
		unlockTextPos[0] = new Vector3(0.1605f, 0.405f, 0.5f);
		unlockTextPos[1] = new Vector3(0.393f, 0.453f, 0.5f);
		unlockTextPos[2] = new Vector3(0.6255f, 0.453f, 0.5f);
		unlockTextPos[3] = new Vector3(0.8618f, 0.405f, 0.5f);
		
		//High Score Pos
		highScorePos[0] = new Vector3(0.1635f, 0.4155f, 0.5f);
		highScorePos[1] = new Vector3(0.392f, 0.47f, 0.5f);
		highScorePos[2] = new Vector3(0.627f, 0.47f, 0.5f);
		highScorePos[3] = new Vector3(0.865f, 0.4155f, 0.5f);
		
		//Attempts
		attemptsPos[0] = new Vector3(0.162f, 0.233f, 0.5f);
		attemptsPos[1] = new Vector3(0.394f, 0.287f, 0.5f);
		attemptsPos[2] = new Vector3(0.629f, 0.287f, 0.5f);
		attemptsPos[3] = new Vector3(0.864f, 0.233f, 0.5f);
		
		//Highlight Location
		highLightPos[0] = new Vector3(0.162f, 0.375f, 1f);
		highLightPos[1] = new Vector3(0.393f, 0.43f, 1f);
		highLightPos[2] = new Vector3(0.626f, 0.43f, 1f);
		highLightPos[3] = new Vector3(0.861f, 0.375f, 1f);
		
		//Lock Image Location
		lockPos[0] = new Vector3(0f, 0.5f, 0.5f);
		lockPos[1] = new Vector3(0.395f, 0.493f, 0.5f);
		lockPos[2] = new Vector3(0.629f, 0.493f, 0.5f);
		lockPos[3] = new Vector3(0.864f, 0.45f, 0.5f);
		
		//Update Button States
		unlockTextInstance[0] = (GameObject)Instantiate(unlockTextDisplay, unlockTextPos[0], Quaternion.identity);
		highScoreInstance[0] = (GameObject)Instantiate(highScore, highScorePos[0], Quaternion.identity);
		highScoreInstance[0].GetComponent<HighScoreScript>().levelNum = 0;
		attemptsInstance[0] = (GameObject)Instantiate(attempts, attemptsPos[0], Quaternion.identity);
		attemptsInstance[0].GetComponent<AttemptsCounterScript>().levelNum = 0;
		
		// With "UnlockedAll" at 1, open levels get score and attempts and locked ones a lock icon
		// plus that level's lock text; otherwise levels 2 to 4 all get the unlock-all prompt and a
		// lock icon, whatever their unlock state.
		for(int i=1; i < levelUnlocked.Length; i++){
			
			if(levelUnlocked[i]){
				if(PlayerPrefs.GetInt("UnlockedAll") == 1){
					unlockTextInstance[i] = (GameObject)Instantiate(unlockTextDisplay, unlockTextPos[i], Quaternion.identity);
					highScoreInstance[i] = (GameObject)Instantiate(highScore, highScorePos[i], Quaternion.identity);
					highScoreInstance[i].GetComponent<HighScoreScript>().levelNum = i;
					attemptsInstance[i] = (GameObject)Instantiate(attempts, attemptsPos[i], Quaternion.identity);
					attemptsInstance[i].GetComponent<AttemptsCounterScript>().levelNum = i;
				}else{
					unlockAllInstance[i] = (GameObject)Instantiate(unlockAllText, unlockAllPos[i], Quaternion.identity);
					lockInstance[i] = (GameObject)Instantiate(lockIcon, lockPos[i], Quaternion.identity);
				}
				
			}else if(!levelUnlocked[i]){
				
				if(PlayerPrefs.GetInt("UnlockedAll") == 1){
					lockInstance[i] = (GameObject)Instantiate(lockIcon, lockPos[i], Quaternion.identity);
					lockTextInstance[i] = (GameObject)Instantiate(lockText[i], lockText[i].transform.position, Quaternion.identity);
				}else{
					unlockAllInstance[i] = (GameObject)Instantiate(unlockAllText, unlockAllPos[i], Quaternion.identity);
					lockInstance[i] = (GameObject)Instantiate(lockIcon, lockPos[i], Quaternion.identity);
				}
				
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		highlightTimer = highlightTimer + Time.deltaTime;
		
		// After half a second the next highlight step or blink toggle is allowed.
		if(highlightTimer >= .5){
			highlightChanged = false;
		}
		
		//Animations
		if(numOfUnlockedLevels > 1){
			if(!highlightChanged){
			
				selectHighlightInstance[highlightAnimLevelNum] = (GameObject)Instantiate(selectHighlight, highLightPos[highlightAnimLevelNum], Quaternion.identity);
			
				// The highlights for indexes 1 and 3 are mirrored by negating the prefab's x
				// scale.
				if(highlightAnimLevelNum == 1 || highlightAnimLevelNum == 3){
					selectHighlightInstance[highlightAnimLevelNum].transform.localScale = new Vector3(-selectHighlight.transform.localScale.x, selectHighlight.transform.localScale.y, selectHighlight.transform.localScale.z);
				}
				
				// On the first step prevAnimNum is 0 and that slot is still empty, so nothing is
				// destroyed.
				if(selectHighlightInstance[prevAnimNum] != null){
					Destroy(selectHighlightInstance[prevAnimNum]);
				}
			
				prevAnimNum = highlightAnimLevelNum;
				highlightAnimLevelNum--;
			
				if(highlightAnimLevelNum < 0){
					highlightAnimLevelNum = numOfUnlockedLevels - 1;
				}
			
				highlightChanged = true;
				highlightTimer = 0;
			}
		}else if(numOfUnlockedLevels == 1 && !highlightChanged){
			
			// With one open level the highlight alternates between shown and removed every half
			// second.
			if(!blink){

					selectHighlightInstance[0] = (GameObject)Instantiate(selectHighlight, highLightPos[0], Quaternion.identity);
				
				blink = true;
			}else if(blink){
				
				if(selectHighlightInstance[0] != null){
					Destroy(selectHighlightInstance[0]);
				}
				
				blink = false;
				
			}
				
			highlightTimer = 0;
			highlightChanged = true;
			
		}
		
		//Delete Highlights if any other Level pressed
		for(int i=0;i<transButtonInstance.Length;i++){
			if(transButtonScript[i].pressed && levelUnlocked[i]){

				for(int j=0; j<transButtonInstance.Length; j++){
					if(selectHighlightInstance[j] != null){
						Destroy(selectHighlightInstance[j]);
					}
				}
			}
		}

		//Level Select Functions
		if(transButtonScript[0].pressed && levelUnlocked[0]){
			PlayerPrefs.SetInt("currentMap", 0);
			Application.LoadLevel("SingleMapLevel1");
			if(!highlight){
				
				selectHighlightInstance[0] = (GameObject)Instantiate(selectHighlight, highLightPos[0], Quaternion.identity);
				highlight = true;
			}
			
		}
		
		// Levels 2 to 4 load the game only when "UnlockedAll" is 1 and the level is open; without
		// "UnlockedAll", any press goes to the purchase scene.
		for(int i=1;i<transButtonInstance.Length;i++){
			if(transButtonScript[i].pressed){
				if(PlayerPrefs.GetInt("UnlockedAll") == 1){
					if(levelUnlocked[i]){
						PlayerPrefs.SetInt("currentMap", i);
						Application.LoadLevel("SingleMapLevel1");
						if(!highlight){
							selectHighlightInstance[i] = (GameObject)Instantiate(selectHighlight, highLightPos[i], Quaternion.identity);
							if(i == 1 || i == 3){
								selectHighlightInstance[i].transform.localScale = new Vector3(-selectHighlight.transform.localScale.x, selectHighlight.transform.localScale.y, selectHighlight.transform.localScale.z);
							}
							highlight = true;
						}
					}
				}else{
					Application.LoadLevel("InAppScene");
				}
			}
		}

	}
}
