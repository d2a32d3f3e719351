/*
 * Loads one of four text maps picked by the saved "currentMap" preference, puts the player on a
 * random cell marked 5, and keeps only the wall blocks near the player alive while it moves over a
 * map that wraps on both axes. Start parses the map and must run before FixedUpdate, which adds
 * score each step, streams blocks in around the player through MapGenerator and every two seconds
 * removes distant ones through MapDestroyer. mapBoolArray is the state those two share: true where
 * a map cell currently has a live block. Update copies the player's game-over flag to the HUD and,
 * once per game over, advances saved try counters that decide when interstitial ads are shown.
 */
using UnityEngine;

public class LevelLoaderScript : MonoBehaviour {
	
	public TextAsset mapData1;
	public TextAsset mapData2;
	public TextAsset mapData3;
	public TextAsset mapData4;
	/// <summary>
	/// Stays null when "currentMap" is outside 0 to 3, and Start then fails when it reads the map
	/// text.
	/// </summary>
	private TextAsset currMapData;
	
	public GameObject blockObj;
	public GameObject hudObj;
	public GameObject playerObj;
	private GameObject tapToRetryInstance;
	public float playerSpeed;
	public Material spriteMaterial;
	
	private float screenCenter;
	
	//Player
	private GameObject player;
	private GameObject prevTrailObj;
	
	//Blocks
	private GameObject[,] block;
	private bool updatePlayer = true;
	
	//Map Parent
	private Transform mapBlocksParent;
	
	//Scripts
	private GameHUDScript hudScript;
	private MultiMapPlayerScript playerScript;
	
	//Spawnpoints
	private System.Collections.Generic.List<Vector3> spawnPointsList;
	
	//Number of Rows amd Columns of Map
	private int numOfCols;
	private int numOfRows;
	
	//Map File Arrays
	private int[,] mapArray;
	/// <summary>
	/// Set by MapGenerator when it creates a block for a cell and cleared by MapDestroyer when it
	/// removes it, so a map cell never has two live blocks at once.
	/// </summary>
	private bool[,] mapBoolArray;
	private string[] lines;
	
	//Spawning Variables
	private int randSpawnPoint;
	
	//Max size of the section of blocks that will be active and controlled at any moment
	private int activeMapSize = 6;
	
	//Score
	private float highestScore;
	private float currentScore;
	
	//Destroy Variables
	private float destroyTimer;
	/// <summary>
	/// Seconds of accumulated play time between culling passes.
	/// </summary>
	private float destroyInterval = 2f;
	
	//Loop variables
	private int iMin;
	/// <summary>
	/// Half-open bounds of the current generation window in unwrapped world cells; they can be
	/// negative or past the map size and are wrapped per cell in MapGenerator.
	/// </summary>
	private int iMax;
	private int jMin;
	private int jMax;
	
	//Grid Collision Offset
	private int collisionBoundSize = 3;
		
	//Sound Booleans
	private bool newHighScoreSet;
	
	//Game Over Variables
	private bool gameOver;
	private bool gameOverInstantiate = true;

	//Player Direction
	private int playerDir;
	
	//Reset Camera
	private bool resetCamCall;
	
	//Check Level Loaded
	private bool levelLoaded;
	
	//Current Level Displayed
	private int currMapNum;
	private int prevMapNum;
	
	//Check if Map is Tranisitoned
	private bool mapChanged;
	
	//Player Position
	private Vector3 curPlayerPos;
	private bool gameOverInitiated;
	
	private Vector3 prevPos;
	
	void Awake(){
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
	}

    void OnEnable() {
		// Ad setup runs only while "UnlockedAll" is 0, and it caches one interstitial for each
		// try-count location that Update may later show.
		if(PlayerPrefs.GetInt("UnlockedAll") == 0){
		//Begin a user session. Must not be dependent on user actions or any prior network requests.
		//Must be called every time your app becomes active.
        Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");
		
		Chartboost.CBBinding.cacheInterstitial("2TriesOnce");
		Chartboost.CBBinding.cacheInterstitial("3TriesOnce");
		Chartboost.CBBinding.cacheInterstitial("4TriesOnce");
		Chartboost.CBBinding.cacheInterstitial("6TriesOnce");
		Chartboost.CBBinding.cacheInterstitial("10TriesOnce");
        }
    }
 
    void OnApplicationPause(bool paused) {
		if(PlayerPrefs.GetInt("UnlockedAll") == 0){
        Chartboost.CBBinding.pause(paused);
        }
    }
 
    void OnDisable() {
		if(PlayerPrefs.GetInt("UnlockedAll") == 0){
        //Must be called for proper session management and memory deallocation.
        Chartboost.CBBinding.destroy();
        }
    }
	
	// Use this for initialization
	void Start () {
		
		screenCenter = Screen.width/2;
		
		PlayerPrefs.SetInt("currentStage", 1);
		
		// GetInt returns 0 for a missing key, so the first run loads mapData1.
		currMapNum = PlayerPrefs.GetInt("currentMap");
		
		prevMapNum = currMapNum;
		
		if(currMapNum == 0){
			currMapData = mapData1;
		}else if(currMapNum == 1){
			currMapData = mapData2;
		}else if(currMapNum == 2){
			currMapData = mapData3;
		}else if(currMapNum == 3){
			currMapData = mapData4;
		}
		
		PlayerPrefs.SetFloat("currentScore", currentScore);		
		
		// Each map keeps its own best score, for example "highScore2" for map index 2.
		highestScore = PlayerPrefs.GetFloat("highScore"+currMapNum.ToString());
		
		lines = new string[0];
		
		//Get Parents
		if(GameObject.Find("MapObjects") != null){
			mapBlocksParent = GameObject.Find("MapObjects").transform;
		}
		
		//Spawnpoint Init
		spawnPointsList = new System.Collections.Generic.List<Vector3>();
		
		//Map Information/Dimensions/Spawnpoints
		lines = currMapData.text.Split('\n');
		// Each text line is one map row and the first line's length sets the column count, so
		// every row needs at least that many characters or the parse below fails.
		numOfRows = lines.Length;
		numOfCols = lines[0].Length;
		// All grids are indexed [column, row], so the character at column i of text line j becomes
		// the block at world position (i, j).
		mapArray = new int[numOfCols, numOfRows];
		mapBoolArray = new bool[numOfCols, numOfRows];
		block = new GameObject[numOfCols, numOfRows];
		
		for(int j=0; j < numOfRows; j++){
			for(int i=0; i < numOfCols; i++){
				lines = currMapData.text.Split('\n');
				// Subtracting '0' turns a digit character into its value; 1 marks a wall and 5 a
				// spawn point.
				mapArray[i,j] = lines[j][i] - '0';
				mapBoolArray[i,j] = false;
				if(mapArray[i,j] == 5){
					spawnPointsList.Add(new Vector3(i, j, playerObj.transform.position.z));
				}
			}
		}
		
		//Random Spawn Points
		randSpawnPoint = Random.Range(0, spawnPointsList.Count);
		// Range with int bounds excludes the maximum, giving an index from 0 to Count minus 1; a
		// map with no 5 leaves the list empty and this lookup fails. The prefab itself is moved,
		// so the Instantiate below uses this position.
		playerObj.transform.position = spawnPointsList[randSpawnPoint];
		
		//Player Init and Spawn
		player = (GameObject)Instantiate(playerObj, playerObj.transform.position, Quaternion.identity);
		if(player.GetComponent<MultiMapPlayerScript>() != null){
			playerScript = player.GetComponent<MultiMapPlayerScript>();			
		}
		playerScript.playerSpeed = playerSpeed;
		// Positions are rounded to whole cells so they match map indices.
		curPlayerPos = new Vector3(Mathf.Round(player.transform.position.x),Mathf.Round(player.transform.position.y), player.transform.position.z);
		
		//HUD Init
		hudObj = (GameObject)Instantiate(hudObj, hudObj.transform.position, Quaternion.identity);
		if(hudObj.GetComponent<GameHUDScript>() != null){
			hudScript = hudObj.GetComponent<GameHUDScript>();			
		}
		
		hudScript.levelNum = currMapNum;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		//Check in Gameover or not Gameover
		if(playerScript.gameOver){
			gameOver = true;
			hudScript.gameOver = true;
		} else if(!playerScript.gameOver){
			gameOver = false;
			hudScript.gameOver = false;
		}
		
		//If Game Over
		if(gameOver && !gameOverInitiated){
			// gameOverInitiated is never reset here, so this block runs once per scene load.
			PlayerPrefs.SetInt("currentMap", currMapNum);
			gameOverInitiated = true;
			
			if(PlayerPrefs.GetInt("UnlockedAll") == 0){
			// Each counter counts game overs and, on reaching its own threshold, shows its
			// interstitial and resets to 0. Example: on the sixth game over the 2-counter (firing
			// on 2, 4, 6), the 3-counter (3, 6) and the 6-counter all fire.
			int tries = 0;
			
			tries = PlayerPrefs.GetInt("2TriesOnce") + 1;
			PlayerPrefs.SetInt("2TriesOnce", tries);
			
			
			tries = PlayerPrefs.GetInt("3TriesOnce") + 1;
			PlayerPrefs.SetInt("3TriesOnce", tries);
			
			tries = PlayerPrefs.GetInt("4TriesOnce") + 1;
			PlayerPrefs.SetInt("4TriesOnce", tries);
			
			tries = PlayerPrefs.GetInt("6TriesOnce") + 1;
			PlayerPrefs.SetInt("6TriesOnce", tries);
			
			tries = PlayerPrefs.GetInt("10TriesOnce") + 1;
			PlayerPrefs.SetInt("10TriesOnce", tries);

				if(PlayerPrefs.GetInt("2TriesOnce") >= 2){

					Chartboost.CBBinding.showInterstitial("2TriesOnce");
					PlayerPrefs.SetInt("2TriesOnce", 0);
				}
				if(PlayerPrefs.GetInt("3TriesOnce") >= 3){
					Chartboost.CBBinding.showInterstitial("3TriesOnce");
					PlayerPrefs.SetInt("3TriesOnce", 0);
				}
				if(PlayerPrefs.GetInt("4TriesOnce") >= 4){
					Chartboost.CBBinding.showInterstitial("4TriesOnce");
					PlayerPrefs.SetInt("4TriesOnce", 0);
				}
				if(PlayerPrefs.GetInt("6TriesOnce") >= 6){
					Chartboost.CBBinding.showInterstitial("6TriesOnce");
					PlayerPrefs.SetInt("6TriesOnce", 0);
				}
				if(PlayerPrefs.GetInt("10TriesOnce") >= 10){
					Chartboost.CBBinding.showInterstitial("10TriesOnce");
					PlayerPrefs.SetInt("10TriesOnce", 0);
				}
			}
			
		}
		
	}
		
	
	/// <summary>
	/// Time.deltaTime in FixedUpdate is the fixed timestep, so the score adds up seconds of play,
	/// and it stops growing while the game is over.
	/// </summary>
	void FixedUpdate() {
		
		if(!gameOver){
			
			currentScore += Time.deltaTime;
			PlayerPrefs.SetFloat("currentScore", currentScore);
			
			destroyTimer += Time.deltaTime;
			if(destroyTimer >= destroyInterval){
				// Culling runs before generation, so blocks removed in this step can be created
				// again at once if they are back inside the window.
				MapDestroyer();
				destroyTimer = 0;
			}
			
			MapGenerator();
			
			prevPos = curPlayerPos;
		}
		
	}
	
	/// <summary>
	/// Rebuilds the window from the player's direction and rounded cell. Example: moving right (0)
	/// at cell (10, 4) gives columns 4 to 15 and rows 4 to 9. Any other direction value keeps the
	/// previous bounds.
	/// </summary>
	void MapGenerator() {
		
		//Player Direction
		playerDir = playerScript.playerDir;
		
		//Get Player Position
		curPlayerPos = new Vector3(Mathf.Round(player.transform.position.x),Mathf.Round(player.transform.position.y), player.transform.position.z);
		
		//Set Render Zone Dimensions based on Player Position
		if(playerDir == 0){ //Player Going Right
			
			
			iMin = (int)curPlayerPos.x - activeMapSize;
			iMax = (int)curPlayerPos.x + activeMapSize;
			jMin = (int)curPlayerPos.y;
			jMax = (int)curPlayerPos.y + activeMapSize;
			
		}else if(playerDir == 1){ //Player Going Up
			
			iMin = (int)curPlayerPos.x;
			iMax = (int)curPlayerPos.x + activeMapSize;
			jMin = (int)curPlayerPos.y - activeMapSize;
			jMax = (int)curPlayerPos.y + activeMapSize;
			
		}else if(playerDir == 2){ //Player Going Left
			
		
			iMin = (int)curPlayerPos.x - activeMapSize;
			iMax = (int)curPlayerPos.x + activeMapSize;
			jMin = (int)curPlayerPos.y - activeMapSize;
			jMax = (int)curPlayerPos.y + 1;
			
		}else if(playerDir == 3){ //Player Goig Down
			
			iMin = (int)curPlayerPos.x - activeMapSize;
			iMax = (int)curPlayerPos.x + 1;
			jMin = (int)curPlayerPos.y - activeMapSize;
			jMax = (int)curPlayerPos.y + activeMapSize;
			
		}
		
		//If Block not in Array, then Instantiate
		
		//X Axis Wrap-around
		for(int i = iMin; i < iMax; i++){
			
			// Wraps the column into the map. With 20 columns, i = 23 gives 23/20 = 1 and x = 3; i
			// = -3 gives -3/20 = 0 in C#, so quotient 1 and x = 17.
			int x;
			int quotientX;
			
			//Right-Side - Wrap-around
			if(i >= numOfCols){
				quotientX = (i/numOfCols);
				x = i - quotientX * numOfCols;
			}else if(i < 0){ //Left-Side - Wrap-around
				quotientX = Mathf.Abs(i/numOfCols) + 1;
				x = i + quotientX * numOfCols;
			}else{
				x = i;
			}
			
			//Right-Side - Wrap-around
			if(x >= numOfCols){
				quotientX = (i/numOfCols);
				x = i - quotientX * numOfCols;
			}else if(x < 0){ //Left-Side - Wrap-around
				quotientX = Mathf.Abs(i/numOfCols) + 1;
				x = i + quotientX * numOfCols;
			}
			
			//Y Axis Wrap-around
			for(int j = jMin; j < jMax; j++){
				
				int y;
				int quotientY;
				
				//Right-Side - Wrap-around
				if(j >= numOfRows){
					quotientY = (j/numOfRows);
					y = j - quotientY * numOfRows;
				}else if(j < 0){ //Left-Side - Wrap-around
					quotientY = Mathf.Abs(j/numOfRows) + 1;
					y = j + quotientY * numOfRows;
				}else{
					y = j;
				}
				
				//Right-Side - Wrap-around
				if(y >= numOfRows){
					quotientY = (j/numOfRows);
					y = j - quotientY * numOfRows;
				}else if(y < 0){ //Left-Side - Wrap-around
					quotientY = Mathf.Abs(j/numOfRows) + 1;
					y = j + quotientY * numOfRows;
				}
				
				// Only wall cells (value 1) without a live block are instantiated.
				if(mapArray[x,y] == 1){
					if(!mapBoolArray[x,y]){
							
						// The block goes at the unwrapped (i, j), not (x, y), so the map seems to
						// repeat past its edges, while mapBoolArray still allows one live block
						// per map cell.
						block[x,y] = (GameObject)Instantiate(blockObj, new Vector3(i, j, playerObj.transform.position.z), Quaternion.identity);
						block[x,y].GetComponent<SpriteRenderer>().sortingOrder = 2;
						// The layer name is the order written as text, "2".
						block[x,y].GetComponent<SpriteRenderer>().sortingLayerName = "" + block[x,y].GetComponent<SpriteRenderer>().sortingOrder;
						// Parent is the "MapObjects" transform found in Start, or none when that
						// object was missing.
						block[x,y].transform.parent =  mapBlocksParent;
						mapBoolArray[x,y] = true;
						
					}
				}
				
				
			}
		}
		
	}
	
	/// <summary>
	/// Scans the whole map and destroys each live block more than activeMapSize units,
	/// straight-line, from the rounded player cell, then clears its flag so MapGenerator can
	/// rebuild it. Example: player at (10, 4), block at (16, 4) is 6 units away and stays; at (17,
	/// 4) it goes.
	/// </summary>
	void MapDestroyer() {
		
		for(int j = 0; j < numOfRows; j++){
			for(int i = 0; i < numOfCols; i++){
				if(mapArray[i,j] == 1){
					if(mapBoolArray[i,j]){
						if(block[i,j] != null){
							float distToCenter = Vector3.Distance(curPlayerPos, block[i,j].transform.position);
							if(distToCenter > activeMapSize){
								Destroy(block[i,j]);
								mapBoolArray[i,j] = false;
							}
				
						}
					
					}
				
				}
			}
		}
		
	}
	
}
