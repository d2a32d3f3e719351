// The game's three scenes, as Unity's editor would hold them, built from the real scripts; the art is
// blank placeholders: a GUITexture with its pixel rect, a GUIText with its text.
using System;
using System.IO;
using UnityEngine;
using Soomla.Store;

public static class Scenes {

	/// <summary>The text maps that LevelLoaderScript gets as mapData1 to mapData4, read from src/Maps.</summary>
	public static string[] maps = new string[4];

	/// <summary>
	/// Places the object at a fraction of the screen and gives it a GUITexture whose pixel inset is
	/// centred on that point, so its hit area is width by height pixels. For example, the level
	/// button at 0.162, 0.375 with size 128 spans x 65.6 to 193.6 and y 116 to 244 on the 800x480
	/// screen.
	/// </summary>
	static GameObject Button (GameObject button, float x, float y, float width, float height) {
		button.transform.position = new Vector3(x, y, 0);
		button.AddComponent<GUITexture>().pixelInset = new Rect(-width / 2, -height / 2, width, height);
		return button;
	}

	/// <summary>
	/// Labels are prefabs, so they stay out of the frame loop and out of Find until a copy is made.
	/// Their GUIText has no pixel inset, so HitTest never hits them.
	/// </summary>
	static GameObject Label (string name, float x, float y, string text) {
		GameObject label = Engine.Prefab(name);
		label.transform.position = new Vector3(x, y, 0);
		label.AddComponent<GUIText>().text = text;
		return label;
	}

	/// <summary>
	/// Call this before the first Engine.Load. Calling it again rereads the four map files, which
	/// must be in a Maps folder beside the program, and replaces each builder under its name.
	/// </summary>
	public static void Register () {
		for(int i = 0; i < maps.Length; i++){
			maps[i] = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Maps", "Map" + (i + 1) + ".txt"));
		}

		// Each builder runs every time its scene loads and reads maps at that moment, so a change
		// to maps made after Register shows up in the next load.
		Engine.Register("LevelSelect", () => {
			LevelSelectionScript select = new GameObject("LevelSelect").AddComponent<LevelSelectionScript>();
			select.menuMusic = Engine.Prefab("MenuMusic");
			select.transButton = Button(Engine.Prefab("LevelButton"), 0.162f, 0.375f, 128, 128);
			select.transButton.AddComponent<LevelSelectButtonScript>();
			select.unlockAllText = Label("UnlockAllText", 0, 0, "Unlock All to play");
			select.unlockTextDisplay = Label("BestText", 0, 0, "Best");
			select.highScore = Label("HighScore", 0, 0, "");
			select.highScore.AddComponent<HighScoreScript>();
			select.attempts = Label("Attempts", 0, 0, "");
			select.attempts.AddComponent<AttemptsCounterScript>();
			select.selectHighlight = Button(Engine.Prefab("Highlight"), 0, 0, 0, 0);
			select.lockIcon = Button(Engine.Prefab("Lock"), 0, 0, 0, 0);
			float[] lockX = { 0, 0.393f, 0.6255f, 0.8618f };
			// The loop starts at 1, so it never sets lockText[0] or uses lockX[0]. Level i's text
			// asks for a score of i times 20, e.g. 40 for level 2.
			for(int i = 1; i < select.lockText.Length; i++){
				select.lockText[i] = Label("LockText", lockX[i], 0.34f, "Score " + (i * 20) + " on level " + i + " to play");
			}
			// This is a plain live object, not a prefab, centred at pixel 720, 408 in a 64-pixel
			// square.
			Button(new GameObject("LeaderboardButton"), 0.9f, 0.85f, 64, 64).AddComponent<GooglePlayShowLeaderboard>();
		});

		Engine.Register("SingleMapLevel1", () => {
			LevelLoaderScript loader = new GameObject("MapObjects").AddComponent<LevelLoaderScript>();
			loader.mapData1 = new TextAsset(maps[0]);
			loader.mapData2 = new TextAsset(maps[1]);
			loader.mapData3 = new TextAsset(maps[2]);
			loader.mapData4 = new TextAsset(maps[3]);
			// Block and player are prefabs, so their colliders join the engine's overlap test only
			// in live copies.
			loader.blockObj = Engine.Prefab("Block");
			loader.blockObj.AddComponent<SpriteRenderer>();
			loader.blockObj.AddComponent<BoxCollider2D>();
			loader.playerObj = Engine.Prefab("Player");
			loader.playerObj.AddComponent<MultiMapPlayerScript>();
			loader.playerObj.AddComponent<BoxCollider2D>();
			loader.hudObj = Label("HUD", 0.5f, 0.95f, "");
			GameHUDScript hud = loader.hudObj.AddComponent<GameHUDScript>();
			hud.highScore = Label("HighScore", 0.9f, 0.95f, "");
			hud.highScore.AddComponent<HighScoreScript>();
			loader.spriteMaterial = new Material();
			loader.playerSpeed = 3;
		});

		Engine.Register("InAppScene", () => {
			InAppSceneScript store = new GameObject("InAppScene").AddComponent<InAppSceneScript>();
			store.yesButton = Button(Engine.Prefab("YesButton"), 0.35f, 0.3f, 128, 64);
			store.yesButton.AddComponent<LevelSelectButtonScript>();
			store.noButton = Button(Engine.Prefab("NoButton"), 0.65f, 0.3f, 128, 64);
			store.noButton.AddComponent<LevelSelectButtonScript>();
		});
	}
}
