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

	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts with no saved prefs, a market
	/// that does not pay, maps read afresh and the console captured. The engine's state is static,
	/// which is why parallel test runs are turned off.
	/// </summary>
	public GameTests () {
		PlayerPrefs.DeleteAll();
		StoreInventory.marketPays = false;
		Scenes.Register();
		Console.SetOut(console);
	}

	/// <summary>
	/// The frame after the load runs every Start and the first FixedUpdate and Update, so the
	/// labels hold their text.
	/// </summary>
	static void Start (string scene) {
		Engine.Load(scene);
		Engine.Frame();
	}

	/// <summary>
	/// Counts the pieces between matches: "x Lock y Lock" splits into three pieces, giving 2.
	/// </summary>
	static int Count (string text, string part) { return text.Split(part).Length - 1; }

	/// <summary>
	/// Throws if no live object has that name, because Find then returns null.
	/// </summary>
	static string Text (string name) { return GameObject.Find(name).GetComponent<GUIText>().text; }

	static MultiMapPlayerScript Player () { return GameObject.Find("Player(Clone)").GetComponent<MultiMapPlayerScript>(); }

	static string Blocks () { return string.Join(" ", Engine.live.Where(o => o.name == "Block(Clone)").Select(o => o.transform.position)); }

	/// <summary>An empty map of 12 columns and 13 rows, wider than the active zone, with the cells given.</summary>
	static string Map (params (int x, int y, char tile)[] cells) {
		// Row y is line y of the text and cell x is its column, so Map((0, 0, '5')) makes the
		// first line start with 5.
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
		// Hits the level button, whose area is x 65.6 to 193.6 and y 116 to 244.
		Engine.Tap(130, 180);
		Assert.Equal("SingleMapLevel1", Engine.scene);
		Assert.Equal(0, PlayerPrefs.GetInt("currentMap"));
		Start("LevelSelect");
		Engine.Tap(482, 211);
		Assert.Equal("InAppScene", Engine.scene);
	}

	[Fact]
	public void FullVersionUnlocksEachLevelAfterTheOneBefore () {
		PlayerPrefs.SetInt("UnlockedAll", 1);
		PlayerPrefs.SetFloat("highScore0", 20);
		PlayerPrefs.SetFloat("highScore2", 60);
		Start("LevelSelect");
		string screen = Engine.Dump();
		Assert.Equal(2, Count(screen, "HighScore(Clone)"));
		// The lock text at x 0.6255 dumps as 0.63, because Vector3 prints at most two decimals.
		Assert.Contains("LockText(Clone) (0.63, 0.34, 0) \"Score 40 on level 2 to play\"", screen);
		Assert.Contains("LockText(Clone) (0.86, 0.34, 0) \"Score 60 on level 3 to play\"", screen);
		Assert.DoesNotContain("Unlock All", screen);
		Engine.Tap(306, 211);
		Assert.Equal("SingleMapLevel1", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetInt("currentMap"));
		PlayerPrefs.SetFloat("highScore1", 40);
		Start("LevelSelect");
		Assert.Equal(4, Count(Engine.Dump(), "HighScore(Clone)"));
		Assert.Equal(0, Count(Engine.Dump(), "Lock"));
	}

	[Fact]
	public void MapIsBuiltRoundThePlayerAndRepeatsPastItsEdge () {
		Scenes.maps[0] = Map((0, 0, '5'), (1, 1, '1'), (11, 1, '1'));
		Start("SingleMapLevel1");
		// The start frame ran FixedUpdate once: 3 units a second times 0.02 s gives 0.06.
		Assert.Equal(new Vector3(0.06f, 0, 0).ToString(), Player().transform.position.ToString());
		// Column 11 stands left of column 0 too.
		Assert.Equal("(-1, 1, 0) (1, 1, 0)", Blocks());
		Engine.Run(7);
		Assert.Equal("(13, 1, 0) (23, 1, 0)", Blocks());
		Assert.Equal("7.0", Text("HUD(Clone)"));
	}

	[Fact]
	public void TapsTurnThePlayerAtTheLoadersSpeed () {
		Scenes.maps[0] = Map((0, 0, '5'));
		Start("SingleMapLevel1");
		Engine.Tap(100, 240);
		Engine.Run(1);
		Assert.Equal(1, Player().playerDir);
		// The tap's frame moves the player right to x 0.12 before Update turns it up and rounds it
		// to 0, 0. The tap's last four frames and the 50 frames of Run(1) then move it 54 times
		// 0.06, giving y 3.24.
		Assert.Equal(new Vector3(0, 3.24f, 0).ToString(), Player().transform.position.ToString());
		Engine.Tap(700, 240);
		Assert.Equal(0, Player().playerDir);
		// The same again: up to y 3.3 in the tap's frame, rounded to 3, then four frames to the
		// right make 0.24.
		Assert.Equal(new Vector3(0.24f, 3, 0).ToString(), Player().transform.position.ToString());
	}

	[Fact]
	public void RunningIntoABlockEndsTheGame () {
		Scenes.maps[2] = Map((0, 6, '5'), (0, 3, '1'));
		PlayerPrefs.SetInt("currentMap", 2);
		PlayerPrefs.SetFloat("highScore2", 0.5f);
		Start("SingleMapLevel1");
		// A tap on the right half turns the player clockwise, from right to down.
		Engine.Tap(700, 240);
		Engine.Run(1);
		Assert.True(Player().gameOver);
		Assert.Equal("0.7", Text("HUD(Clone)"));
		Assert.Equal("0.7", Text("HighScore(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("attempts2"));
		// This saved score is better than the next run's, so the check at the end shows that a
		// worse score is not written over it.
		PlayerPrefs.SetFloat("highScore2", 9);
		Engine.Tap(100, 240);
		// The tap replays the map: the new scene loads at the end of the tap's first frame, and
		// the four frames left in the tap move the new player right by 0.24.
		Assert.Equal(new Vector3(0.24f, 6, 0).ToString(), Player().transform.position.ToString());
		Engine.Tap(700, 240);
		Engine.Run(1);
		Assert.True(Player().gameOver);
		Assert.Equal(9, PlayerPrefs.GetFloat("highScore2"));
		Assert.Equal(2, PlayerPrefs.GetInt("attempts2"));
	}

	[Fact]
	public void FreeVersionShowsInterstitialsAfterDeaths () {
		Scenes.maps[0] = Map((0, 0, '5'), (3, 0, '1'));
		Start("SingleMapLevel1");
		Assert.Equal(5, Count(console.ToString(), "Chartboost: cache interstitial"));
		Engine.Run(1);
		Engine.Tap(400, 240);
		Engine.Run(1);
		Assert.Equal(1, Count(console.ToString(), "Chartboost: show interstitial \"2TriesOnce\""));
		Assert.Equal(0, PlayerPrefs.GetInt("2TriesOnce"));
		Engine.Tap(400, 240);
		Engine.Run(1);
		Assert.Equal(1, Count(console.ToString(), "Chartboost: show interstitial \"3TriesOnce\""));
		Engine.Pause(true);
		Assert.Contains("Chartboost: pause True", console.ToString());
		PlayerPrefs.SetInt("UnlockedAll", 1);
		console.GetStringBuilder().Clear();
		Engine.Tap(400, 240);
		Engine.Run(1);
		Engine.Pause(true);
		Assert.DoesNotContain("Chartboost", console.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("2TriesOnce"));
	}

	[Fact]
	public void StoreSellsUnlockAllOnlyWhenPaid () {
		Start("LevelSelect");
		Engine.Tap(306, 211);
		Engine.Tap(280, 144);
		Assert.Contains("Soomla: the market answers unlock_all unpaid", console.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockedAll"));
		// Set directly, which the internal field allows; the next purchase then raises
		// OnItemPurchased instead of returning unpaid.
		StoreInventory.marketPays = true;
		Engine.Tap(280, 144);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockedAll"));
		PlayerPrefs.SetFloat("highScore0", 20);
		Start("LevelSelect");
		Assert.Equal(2, Count(Engine.Dump(), "HighScore(Clone)"));
	}

	[Fact]
	public void LeaderboardButtonShowsTheLastMapPlayed () {
		Start("LevelSelect");
		// This is the leaderboard button's centre: 0.9 times 800 and 0.85 times 480.
		Engine.Tap(720, 408);
		PlayerPrefs.SetInt("currentMap", 2);
		Start("LevelSelect");
		Engine.Tap(720, 408);
		Assert.Equal(1, Count(console.ToString(), "Play Games: leaderboard LEADERBOARD_ID_MAP_1"));
		Assert.Equal(1, Count(console.ToString(), "Play Games: leaderboard LEADERBOARD_ID_MAP_3"));
	}
}
