// The game scene's enemies and hazards met in a round as the host builds it: GamePlay spawns each one where the frog
// is, and it kills with its own cause, unless the frog is immune to it or has a life.
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HazardTests
{
	/// <summary>A round with the frog given (owned and chosen in the prefs), standing at its start.</summary>
	static GamePlay StartRound(int frog = 0)
	{
		string prefs = Path.GetTempFileName();
		// Prefs lines are tab-separated as name, type, value. CCF is the chosen frog and CPF plus
		// its number marks it owned.
		File.WriteAllText(prefs, "CCF\tint\t" + frog + "\nCPF" + frog + "\tint\t1\n");
		Play.Start(2, prefs);
		File.Delete(prefs);
		Play.Do("frames 30");
		return Play.Script<GamePlay>();
	}

	/// <summary>GamePlay's own AddCat, AddCroc … called at the frog's place (moved by dx).</summary>
	static void Spawn(GamePlay game, string enemy, float dx = 0)
	{
		MethodInfo add = typeof(GamePlay).GetMethod("Add" + enemy, BindingFlags.Instance | BindingFlags.NonPublic);
		Vector3 at = Play.Find("playerFrog").transform.position + new Vector3(dx, 0, 0);
		// Each Add method takes either the position alone or the position and a flag. The flag is
		// passed as true.
		object[] args = add.GetParameters().Length == 1 ? new object[] { at } : new object[] { at, true };
		add.Invoke(game, args);
	}

	/// <summary>
	/// A shark met one unit left of the frog kills with its mouth instead of its body.
	/// </summary>
	[Theory]
	[InlineData("Cat", 0, "hit_cat")]
	[InlineData("Chopper", 0, "hit_chopper")]
	[InlineData("Snake", 0, "hit_snake")]
	[InlineData("Crab", 0, "hit_crab")]
	[InlineData("Spider", 0, "hit_spider")]
	[InlineData("Squid", 0, "hit_squid")]
	[InlineData("Croc", 0, "hit_croc")]
	[InlineData("ParkShark", 0, "hit_shark")]
	[InlineData("ParkShark", -1, "hit_sharkMouth")]
	[InlineData("Steam", 0, "hit_fire")]
	[InlineData("Fire", 0, "hit_fire")]
	public void EachEnemyMetKillsTheFrogWithItsOwnCause(string enemy, float dx, string cause)
	{
		GamePlay game = StartRound();
		Spawn(game, enemy, dx);
		Play.Do("frames 5");
		Assert.Equal(cause, Play.Get(game, "deathCause"));
		Assert.Empty(Engine.errors);
	}

	/// <summary>
	/// Frogs 27, 12 and 56 survive fire, the shark and the croc. Frog 31, snake-proof, still dies
	/// to the cat.
	/// </summary>
	[Theory]
	[InlineData(27, "Fire", null)]
	[InlineData(12, "ParkShark", null)]
	[InlineData(56, "Croc", null)]
	[InlineData(31, "Cat", "hit_cat")]
	public void AFrogImmuneToAnEnemySurvivesItButNotAnother(int frog, string enemy, string cause)
	{
		GamePlay game = StartRound(frog);
		Spawn(game, enemy);
		Play.Do("frames 5");
		Assert.Equal(cause, Play.Get(game, "deathCause"));
		// playerAlive stays true only when no cause was recorded.
		Assert.Equal(cause == null, GlobalSettings.playerAlive);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheCopCarCaughtUpWithTheFrogShootsItFromBelow()
	{
		GamePlay game = StartRound();
		CopCar cop = Play.Script<CopCar>();
		cop.StartCopCar();   // as the first jump does
		// Placed 0.1 behind the frog, so the car has caught up at once.
		cop.transform.position = new Vector3(game.playerFrog.position.x - 0.1f, cop.transform.position.y, 0);
		Play.Do("frames 120");   // it waits a second, drives under the frog, shoots
		Assert.Equal("hit_bullet", Play.Get(game, "deathCause"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheParksEndFenceKillsTheFrogInPlaceTheCopCarStopped()
	{
		GamePlay game = StartRound();
		// With three segments and the current one at 2, AddParkGround builds the park's last
		// slice, the one with the end fence.
		typeof(GamePlay).GetField("groundSegmentsLength", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, 3);
		typeof(GamePlay).GetField("currentGroundSegment", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, 2);
		// the park's last slice, its end fence where the frog is
		Vector3 at = game.playerFrog.position + new Vector3(-1.45f, 1.29f, 0);
		typeof(GamePlay).GetMethod("AddParkGround", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, new object[] { at, true });
		Play.Do("frames 5");
		Assert.Equal("fall_in_water", Play.Get(game, "deathCause"));
		// The cop car stays paused once the frog has fallen at the fence.
		Assert.True((bool)Play.Get(Play.Script<CopCar>(), "paused"));
		Assert.Empty(Engine.errors);
	}
}
