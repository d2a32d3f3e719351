/*
 * Shows and saves a per-level high score in PlayerPrefs under "highScore" plus levelNum,
 * displaying it on the attached GUIText with one decimal place.
 */
using UnityEngine;

public class HighScoreScript : MonoBehaviour {

	public int levelNum;
	private float highScore;

	void Start () {
		highScore = PlayerPrefs.GetFloat("highScore" + levelNum.ToString());
		guiText.text = highScore.ToString("F1");
	}

	public float GetHighScore()
	{
		return PlayerPrefs.GetFloat("highScore" + levelNum.ToString());
	}

	public void SetHighScore(float high)
	{
		PlayerPrefs.SetFloat("highScore" + levelNum.ToString(), high);
		// Reading back keeps the cached field and shown text equal to what PlayerPrefs now stores.
		highScore = PlayerPrefs.GetFloat("highScore" + levelNum.ToString());
		guiText.text = highScore.ToString("F1");
	}
}
