using UnityEngine;

public class AttemptsCounterScript : MonoBehaviour {

	public int levelNum;

	void Start () {
		// Key is "attempts" plus levelNum, e.g. "attempts3"; an unset key reads 0.
		guiText.text = PlayerPrefs.GetInt("attempts" + levelNum.ToString()).ToString();
	}
}
