using UnityEngine;

/// <summary>
/// The player: moves playerSpeed units a second in playerDir until it runs into a block. A tap on the
/// right half of the screen turns it clockwise, on the left half anticlockwise.
/// </summary>
public class MultiMapPlayerScript : MonoBehaviour {

	//Direction: 0 Right, 1 Up, 2 Left, 3 Down
	public int playerDir;
	public bool gameOver;
	public float playerSpeed;

	// Update is called once per frame
	void Update () {

		if(!gameOver && Input.GetMouseButtonUp(0)){
			if(Input.mousePosition.x >= Screen.width/2){
				playerDir = (playerDir + 3) % 4;
			}else{
				playerDir = (playerDir + 1) % 4;
			}
			//Keep to the map's rows and columns
			transform.position = new Vector3(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y), transform.position.z);
		}
	}

	void FixedUpdate () {

		if(!gameOver){
			Vector3 pos = transform.position;
			float step = playerSpeed * Time.deltaTime;
			if(playerDir == 0){
				pos.x += step;
			}else if(playerDir == 1){
				pos.y += step;
			}else if(playerDir == 2){
				pos.x -= step;
			}else if(playerDir == 3){
				pos.y -= step;
			}
			transform.position = pos;
		}
	}

	//Ran into a block
	void OnTriggerEnter2D (Collider2D other) {
		gameOver = true;
	}
}
