// Scene 2, the game: each job through GamePlay as the host builds it, then the rules they rest on.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts its own launch through Launch or Play.Start, and all GamePlay access goes
/// through the properties and reflection helpers below, so private state is read and written by
/// field name.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Re-evaluated on every access rather than cached, so after a restart of scene 2 it follows
	/// whatever GamePlay Play.Script returns at that moment.
	/// </summary>
	static GamePlay game { get { return Play.Script<GamePlay>(); } }

	static T Get<T>(string field)
	{
		// The cast unboxes, so T must be the field's exact type: Get<float>("gravityForce") works,
		// but reading an int field as float throws.
		return (T)typeof(GamePlay).GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(game);
	}

	static void Set(string field, object value)
	{
		// Reaches only non-public instance fields; for any other field GetField returns null and
		// SetValue throws.
		typeof(GamePlay).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, value);
	}

	static void Call(string method, params object[] args)
	{
		// Parameter types are taken from the arguments' runtime types, so they must match the
		// signature exactly: Vector3 and bool find AddBuilding(Vector3, bool), an int given for a
		// float finds nothing, and a null argument throws inside ConvertAll.
		typeof(GamePlay).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, System.Array.ConvertAll(args, a => a.GetType()), null).Invoke(game, args);
	}

	static string Text(string name) { return Play.Find(name).GetComponent<TextMesh>().text; }

	static Transform frog { get { return game.playerFrog; } }

	/// <summary>A new launch (the session's counts and causes of death anew) at the scene given, the tutorial seen unless said otherwise.</summary>
	static void Launch(int scene, string prefs = null, bool tutorialSeen = true)
	{
		// Static fields keep their values between tests in one process, so without these resets a
		// previous test's deaths or game counts would carry into this launch.
		GlobalSettings.diedByCatLastGame = GlobalSettings.diedByChopperLastGame = GlobalSettings.diedByEelLastGame = false;
		GlobalSettings.numberOfGamesPlayedThisSession = GlobalSettings.globalForceAddLakeMaxCounter = 0;
		typeof(GlobalSettings).GetField("gamesPlayed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		typeof(GlobalSettings).GetField("gamesPlayedThisVersion", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Play.Start(scene, prefs);
		// Written after Play.Start so it lands in the prefs this launch uses; with false, HSPCT is
		// left as the prefs file has it.
		if (tutorialSeen)
			PlayerPrefs.SetInt("HSPCT", 1);
	}

	/// <summary>Something deadly (a hazard's tag) where the frog is.</summary>
	static void Hit(string tag)
	{
		// The object is given the hazard's tag and a collider at the frog's position, and two
		// frames then let the collision register before the caller checks the result.
		var hazard = new GameObject(tag) { tag = tag };
		hazard.AddComponent<BoxCollider>();
		hazard.transform.position = frog.position;
		Play.Do("frames 2");
	}

	/// <summary>Taps as a player would, a jump whenever the frog has come to rest, until the round is over.</summary>
	static void PlayUntilGameOver(System.Collections.Generic.List<string> scores = null)
	{
		// At most 200 taps of 40 frames each (8000 frames), stopping as soon as gameOverMode is
		// set.
		for (int i = 0; i < 200 && !Get<bool>("gameOverMode"); i++)
		{
			Play.Do("tap", "frames 40");
			// Only scores not already in the list are added, so it holds each distinct score once,
			// in the order first shown.
			if (scores != null && !scores.Contains(Text("scoreText")))
				scores.Add(Text("scoreText"));
		}
	}

	// ---- the jobs

	[Fact]
	public void TheRoundStartsWithTheCityTheFrogOnItsPlatformScoreZeroAndTheSavedBest()
	{
		Launch(1);
		// Set while still on the menu, so the game scene opened by the tap reads a best of 12.
		PlayerPrefs.SetInt("BEST_SCORE", 12);
		Play.Do("frames 2", "tap startButtonCity", "frames 30");
		Assert.Equal(2, Engine.scene);
		// The "(Clone)" suffix is Unity's name for instantiated copies, so these are spawned
		// platforms and flies rather than scene objects.
		Assert.True(Play.Shows("playerFrog") && Play.Shows("startPlatformCity") && Play.Shows("Rafter(Clone)") && Play.Shows("Fly(Clone)"));
		Assert.True(frog.position.y > Play.Find("startPlatformCity").transform.position.y);
		Assert.Equal("0", Text("scoreText"));
		Assert.Equal("BEST: 12", Text("bestScoreText"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ARoundFromTheMenuEatsFliesEndsAndSavesTheBestAndTheFlies()
	{
		// A fresh temp file means no saved best exists, which is why the game-over text below
		// expects "NEW BEST".
		string prefs = Path.GetTempFileName();
		try
		{
			Launch(1, prefs);
			Play.Do("frames 2", "tap startButtonCity", "frames 30");
			var scores = new System.Collections.Generic.List<string>();
			PlayUntilGameOver(scores);
			string score = Text("scoreText");
			// The first three distinct scores are 0, 1 and 2, one fly per early jump.
			Assert.Equal(new[] { "0", "1", "2" }, scores.GetRange(0, 3));
			Assert.Equal(score, scores[scores.Count - 1]);
			Assert.True(Play.Shows("gameOverParent"));
			Assert.Equal(score, Text("gameOverScore3DText"));
			Assert.Equal("NEW BEST: " + score, Text("gameOverBestScore3DText"));
			string saved = File.ReadAllText(prefs);
			// Saved prefs are lines of key, type and value separated by tabs, each ending in a
			// newline.
			Assert.Contains("BEST_SCORE\tint\t" + score + "\n", saved);
			Assert.Contains("SFX_VOL\tint\t" + score + "\n", saved);
			Assert.Contains("TIMESPL\tint\t1\n", saved);
			Assert.Empty(Engine.errors);
		}
		finally { File.Delete(prefs); }
	}

	[Theory]
	[InlineData("gameOverOkButton", 2)]
	[InlineData("gameOverShopButton", 3)]
	[InlineData("gameOverMenuButton", 1)]
	public void TheGameOverButtonsStartANewRoundOrLeave(string button, int scene)
	{
		Launch(2);
		Play.Do("frames 2");
		Hit("Spider");
		// 120 frames is long enough for the game-over screen to come up, as
		// ADeadlyHitKillsTheFrogAndTheRoundEnds also relies on.
		Play.Do("frames 120", "tap " + button, "frames 2");
		Assert.Equal(scene, Engine.scene);
		// Only the OK row stays in scene 2, where the new round must start from a score of 0.
		if (scene == 2)
			Assert.Equal("0", Text("scoreText"));
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData("gameOverOkButton", 2)]
	[InlineData("gameOverShopButton", 3)]
	[InlineData("gameOverMenuButton", 1)]
	public void PausePopsUpStopsTheMusicAndTheCopCarAndItsButtonsWork(string button, int scene)
	{
		Launch(2);
		Play.Do("frames 2", "tap", "frames 90");   // the first jump starts the cop car
		AudioSource music = game.soundMusicCity.GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		// The OK row pauses with the Escape key and the other rows with the pause button, so both
		// routes are covered.
		Play.Do(scene == 2 ? "key Escape" : "tap pauseButton");
		// Taken right after pausing; the equality after 30 more frames shows the car stood still.
		Vector3 carAt = game.copCarGameObject.position;
		Play.Do("frames 30");
		Assert.True(Play.Shows("popupGroup") && Play.Shows("popupTitlePaused"));
		Assert.False(music.isPlaying);
		Assert.Equal(carAt, game.copCarGameObject.position);
		Play.Do("tap " + button, "frames 2");
		Assert.Equal(scene, Engine.scene);
		if (scene == 2)
		{
			Assert.False(Play.Shows("popupGroup"));
			Assert.True(music.isPlaying);
			// After OK the car has moved from where it was paused, so OK resumes the same round.
			Assert.NotEqual(carAt, game.copCarGameObject.position);
		}
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(0, 1f, 5f, 1f, false)]
	[InlineData(21, 1.5f, 5f, 1f, false)]
	[InlineData(50, 1f, 2f, 1f, true)]
	[InlineData(12, 1f, 5f, 1.2f, false)]
	public void TheShopsFrogPlaysWithItsAbilities(int frogNumber, float speed, float parachuteGravity, float swimKick, bool flaps)
	{
		Launch(2);
		// Chosen before any frame runs, so the round starts with that frog.
		GlobalSettings.SetCurrentFrog(frogNumber);
		// The second tap comes 10 frames into the jump, so it lands in the air and gravityForce is
		// then the parachute's value.
		Play.Do("frames 2", "tap", "frames 10", "tap");
		Assert.Equal(speed, Time.timeScale);
		Assert.Equal(parachuteGravity, Get<float>("gravityForce"));
		Assert.Equal(swimKick, Get<float>("swimKickForceMultiplier"));
		Assert.Equal(flaps, Get<bool>("flappyMode"));
		Assert.Empty(Engine.errors);
	}

	// ---- the rules they rest on

	[Theory]
	[InlineData(0, "NEW BEST: 1", 1)]
	[InlineData(50, "BEST: 50", 50)]
	public void AFlyEatenScoresOneAndTheBestIsSavedOnlyWhenBeaten(int savedBest, string bestShown, int bestSaved)
	{
		Launch(2);
		PlayerPrefs.SetInt("BEST_SCORE", savedBest);
		Play.Do("frames 2", "tap", "frames 60");
		Assert.Equal("1", Text("scoreText"));
		// With a saved best of 0, the one fly already shows "BEST: 1" during play; with 50 it
		// stays at 50.
		Assert.Equal("BEST: " + bestSaved, Text("bestScoreText"));
		Hit("Spider");
		Play.Do("frames 120");
		Assert.Equal(bestShown, Text("gameOverBestScore3DText"));
		Assert.Equal(bestSaved, GlobalSettings.GetBestScore());
		// One fly eaten in this round gives a fly count of 1.
		Assert.Equal(1, GlobalSettings.GetFlyCount());
	}

	[Fact]
	public void ATapOnTheGroundJumpsATapInTheAirOpensTheParachuteThatStaysOpenWhileHeld()
	{
		Launch(2);
		Play.Do("frames 2", "tap");
		Assert.True(Get<bool>("jumping") && Get<Vector3>("moveVelocity").y > 6);
		Play.Do("frames 5");
		// A held press, unlike a tap, keeps the chute open until Engine.Release.
		Engine.Press(new Vector3(640, 360, 0));
		Play.Do("frames 40");
		Assert.True(Get<bool>("chuteOpen"));
		Assert.Equal(5f, Get<float>("gravityForce"));
		Engine.Release();
		Play.Do("frames 2");
		Assert.False(Get<bool>("chuteOpen"));
		// On release, gravity goes from the parachute's 5 back to 22.
		Assert.Equal(22f, Get<float>("gravityForce"));
	}

	[Fact]
	public void TheFrogLandsOnARafterAndRidesIt()
	{
		Launch(2);
		Play.Do("frames 2", "tap", "frames 60");
		Assert.True(Get<bool>("lockedToMovingPlatform"));
		Assert.False(Get<bool>("jumping") || Get<bool>("falling"));
		// The platform the frog is locked to, cast to Rafter; this is null if none is locked or it
		// is not a Rafter.
		Rafter rafter = System.Array.Find(Get<Platform[]>("platformBuffer"), p => p != null && p.GetLockedToPlatform()) as Rafter;
		// The frog's offset from the rafter is recorded so its horizontal position can be checked
		// after the rafter moves.
		Vector3 rafterAt = rafter.transform.position, onRafter = frog.position - rafterAt;
		Play.Do("frames 30");
		Assert.NotEqual(rafterAt, rafter.transform.position);
		// Compared to 3 decimal places, the frog keeps the same height above the moving rafter.
		Assert.Equal(rafter.transform.position.y + 0.825f, frog.position.y, 3);
		Assert.Equal(rafter.transform.position.x + onRafter.x, frog.position.x, 3);
	}

	[Fact]
	public void TheFrogLandingOnABuildingStandsOnItsRoof()
	{
		Launch(2);
		Play.Do("frames 2", "tap", "frames 20");
		// the game's own building slice (neither end) under the falling frog
		Set("currentGroundSegment", 1);
		// The slice is placed half a unit ahead of the frog, 20 frames into its jump, at the
		// master slice's height.
		Call("AddBuilding", new Vector3(frog.position.x + 0.5f, game.groundBuildingSliceMaster.transform.position.y, 0), true);
		Play.Do("frames 60");
		Assert.False(Get<bool>("jumping") || Get<bool>("falling") || Get<bool>("waitingForGameOver"));
		Assert.Equal(game.groundBuildingSliceMaster.transform.position.y + 1.3f, frog.position.y, 3);
	}

	[Fact]
	public void TheLakesEndPipeSucksTheFrogInAndShootsItOutToPlayOn()
	{
		Launch(2);
		Play.Do("frames 2", "tap", "frames 1");
		// the next sections the game's own: a lake, to its end, the frog swimming a slice before its pipe
		Set("lakeMode", true);
		Set("segmentNextLand", Get<int>("segmentsAdded"));
		// This relies on CreateNextTerrainSections clearing lakeMode once the lake's end is built;
		// otherwise the loop never ends.
		while (Get<bool>("lakeMode"))
			Call("CreateNextTerrainSections", false);
		// Throws if no LakeRight(Clone) is in the platform buffer.
		Transform lakeEnd = System.Array.Find(Get<Platform[]>("platformBuffer"), p => p != null && p.name == "LakeRight(Clone)").transform;
		// The frog is put 3 units left of and 1 unit below the lake's end.
		frog.position = lakeEnd.position + new Vector3(-3, -1, 0);
		Play.Do("frames 100");
		Assert.True(Get<bool>("lakePipeExitMode"));
		Play.Do("frames 140");
		// 1.5 units past the lake's end, the frog has come out of the pipe alive.
		Assert.True(frog.position.x > lakeEnd.position.x + 1.5f);
		Assert.False(Get<bool>("waitingForGameOver"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ADeadlyHitKillsTheFrogAndTheRoundEnds()
	{
		Launch(2);
		Play.Do("frames 2");
		Hit("Spider");
		// The two frames inside Hit are already enough for the frog to be dead and the round
		// waiting to end.
		Assert.True(Get<bool>("waitingForGameOver"));
		Assert.True(game.playerFrog.GetComponent<PlayerScript>().isDead);
		Play.Do("frames 120");
		Assert.True(Get<bool>("gameOverMode") && Play.Shows("gameOverParent"));
		Assert.False(Play.Shows("playerFrog"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheFrogFallenIntoTheFenceIsArrestedByTheCopCar()
	{
		Launch(2);
		Play.Do("frames 2", "tap", "frames 10");   // the first jump starts the cop car
		Hit("Fence");
		Assert.True(Get<bool>("waitingForGameOver"));
		// The frog is dropped exactly to the city's water level.
		Assert.Equal(game.waterLevelCity, frog.position.y);
		float fellAt = frog.position.x;
		Play.Do("frames 150");
		Assert.True(Get<bool>("gameOverMode"));
		// After 150 frames the cop car stands at the x where the frog fell.
		Assert.Equal(fellAt, game.copCarGameObject.position.x);
		Assert.False(Play.Shows("playerFrog"));   // taken away
	}

	[Theory]
	[InlineData(8, "Spider", 2)]   // resists everything, once
	[InlineData(31, "Snake", 3)]   // snake proof for good
	public void AnImmuneFrogSurvivesItsHitsWithAnExtraLife(int frogNumber, string hazard, int hitsToDie)
	{
		Launch(2);
		GlobalSettings.SetCurrentFrog(frogNumber);
		Play.Do("frames 2");
		// Two hits are always made. For frog 8 the first hit bounces it and the second kills it;
		// frog 31, needing 3, survives both snake hits.
		for (int hit = 1; hit <= 2; hit++)
		{
			Hit(hazard);
			Assert.Equal(hit >= hitsToDie, Get<bool>("waitingForGameOver"));
			if (hit < hitsToDie)
				Assert.True(Get<bool>("jumping") && Get<Vector3>("moveVelocity").y > 5);
			Play.Do("frames 20");
		}
	}
}
