using UnityEngine;

/// <summary>
/// In-game HUD: shows the running score and the map's high score; on game over it counts the attempt,
/// keeps a better score, and a tap replays the map.
/// </summary>
public class GameHUDScript : MonoBehaviour {

	public int levelNum;
	public bool gameOver;
	public GameObject highScore;
	private HighScoreScript highScoreScript;
	private bool gameOverSaved;

	// Use this for initialization
	void Start () {
		GameObject highScoreInstance = (GameObject)Instantiate(highScore, highScore.transform.position, Quaternion.identity);
		highScoreScript = highScoreInstance.GetComponent<HighScoreScript>();
		highScoreScript.levelNum = levelNum;
	}

	// Update is called once per frame
	void Update () {

		// The level loader publishes the running score as "currentScore".
		float currentScore = PlayerPrefs.GetFloat("currentScore");
		guiText.text = currentScore.ToString("F1");

		if(gameOver && !gameOverSaved){
			gameOverSaved = true;
			PlayerPrefs.SetInt("attempts" + levelNum.ToString(), PlayerPrefs.GetInt("attempts" + levelNum.ToString()) + 1);
			// SetHighScore overwrites, so only a better score is handed to it.
			if(currentScore > highScoreScript.GetHighScore()){
				highScoreScript.SetHighScore(currentScore);
			}
		}else if(gameOver && Input.GetMouseButtonUp(0)){
			//Replay the map saved in "currentMap"
			Application.LoadLevel("SingleMapLevel1");
		}
	}
}
