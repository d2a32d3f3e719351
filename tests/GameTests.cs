// Each test plays the game through the start's scenes: PlayerPrefs first, then frames, taps and the screen.
using System;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	StringWriter console = new StringWriter();

	public GameTests () {
		PlayerPrefs.DeleteAll();
		StoreInventory.marketPays = false;
		Scenes.Register();
		Console.SetOut(console);
	}

	static void Start (string scene) {
		Engine.Load(scene);
		Engine.Frame();
	}

	static int Count (string text, string part) { return text.Split(part).Length - 1; }

	/// <summary>An empty map of 12 columns and 13 rows, wider than the active zone, with the cells given.</summary>
	static string Map (params (int x, int y, char tile)[] cells) {
		char[][] rows = Enumerable.Range(0, 13).Select(y => new string('0', 12).ToCharArray()).ToArray();
		foreach((int x, int y, char tile) in cells){
			rows[y][x] = tile;
		}
		return string.Join("\n", rows.Select(row => new string(row)));
	}

	[Fact]
	public void LevelSelectInTheFreeVersion () {
		PlayerPrefs.SetFloat("highScore0", 12.34f);
		PlayerPrefs.SetInt("attempts0", 3);
		PlayerPrefs.SetInt("currentMap", 2);
		Start("LevelSelect");
		string screen = Engine.Dump();
		Assert.Contains("HighScore(Clone) (0.16, 0.42, 0.5) \"12.3\"", screen);
		Assert.Contains("Attempts(Clone) (0.16, 0.23, 0.5) \"3\"", screen);
		Assert.Equal(3, Count(screen, "Lock(Clone)"));
		Assert.Equal(3, Count(screen, "\"Unlock All to play\""));
		Engine.Tap(130, 180);
		Assert.Equal("SingleMapLevel1", Engine.scene);
		Assert.Equal(0, PlayerPrefs.GetInt("currentMap"));
		Start("LevelSelect");
		Engine.Tap(482, 211);
		Assert.Equal("InAppScene", Engine.scene);
	}
}
