// The game scene's entities on their own, before GamePlay places them: rules that need nothing else.
using UnityEngine;
using Xunit;

public class EntityTests
{
	[Theory]
	[InlineData(Platform.PlatformType.PLATFORM_NONE, false)]
	[InlineData(Platform.PlatformType.PLATFORM_FALL, false)]
	[InlineData(Platform.PlatformType.PLATFORM_FALL, true)]
	public void AStandardOrUnridenFallingRafterStaysPutAFallingOneDropsWithTheFrog(Platform.PlatformType type, bool frogOn)
	{
		// The rafter starts at the origin, and the frog sits 0.2 to the right of it and 5 above
		// it.
		Play.Start(0);
		var rafterObject = new GameObject("rafter");
		rafterObject.AddComponent<BoxCollider>();
		rafterObject.AddComponent<MeshRenderer>();
		Rafter rafter = rafterObject.AddComponent<Rafter>();
		Transform frog = new GameObject("frog").transform;
		frog.position = new Vector3(0.2f, 5, 0);
		Play.Do("frames 1");
		rafter.InitPlatform(type, 0);
		if (frogOn)
			rafter.SetLockedToPlatform(true, frog);
		for (int i = 0; i < 30; i++)
			rafter.UpdateMovement(frog);
		// A ridden falling rafter must have dropped more than 0.5 over the 30 updates. The frog
		// must have come along with it, held at x offset 0.2 and y offset 0.825 from the rafter.
		if (frogOn)
		{
			Assert.True(rafter.transform.position.y < -0.5f);
			Assert.Equal(rafter.transform.position + new Vector3(0.2f, 0.825f, 0), frog.position);
		}
		else
			Assert.Equal(Vector3.zero, rafter.transform.position);
		Assert.Empty(Engine.errors);
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, 0)]
	public void ACatGivesChaseWhenTheFrogHasPassedItMeowingOnlyWithItsSoundsOn(bool soundsOn, int meows)
	{
		Play.Start(0);
		Cat cat = new GameObject("cat").AddComponent<Cat>();
		Transform frog = new GameObject("frog").transform;
		cat.transform.position = Vector3.zero;
		cat.InitCat(Vector3.zero, 0);
		if (soundsOn)
			cat.EnableCatSounds();
		// With the frog at x = -1, short of the cat at 0, the cat must not chase yet.
		frog.position = new Vector3(-1, 0, 0);
		cat.UpdateMovement(frog);
		Assert.False(cat.IsChasing());
		// Once the frog is at x = 3, past the cat, two updates are enough for it to chase and move
		// right. It meows once only when its sounds were enabled.
		frog.position = new Vector3(3, 0, 0);
		cat.UpdateMovement(frog);
		cat.UpdateMovement(frog);
		Assert.True(cat.IsChasing());
		Assert.True(cat.transform.position.x > 0);
		Assert.Equal(meows, cat.soundEffect.GetComponent<AudioSource>().timesPlayed);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheFlyDoublingRunsItsNineFliesToTheEndThroughLongFrames()
	{
		Play.Start(0);
		FlyDoublingAnimator doubling = new GameObject("flyDoubling").AddComponent<FlyDoublingAnimator>();
		Play.Do("frames 1");
		Time.timeScale = 13; // frames of 0.22 s, longer than the 0.1 s between two flies' starts
		// The cap of 20 updates ends the loop if the animation never finishes.
		for (int i = 0; i < 20 && doubling.HasNotFinishedAnimating; i++)
			doubling.UpdateAnimation();
		Assert.True(doubling.HasFinishedAnimating);
	}

	[Fact]
	public void APartyWithoutWindowsStillScrollsWithTheBackplanes()
	{
		Play.Start(0);
		PartyAnimator party = new GameObject("party").AddComponent<PartyAnimator>();
		// With no windows group, the party must still move with the backplanes without failing.
		party.partyWindowsGroup = null;
		Play.Do("frames 1");
		party.SetBackplaneWidth(20);
		// Scrolling by 3 must move the party 3 to the left, to x = -3.
		party.UpdatePositionAndAnimation(3);
		Assert.Equal(-3, party.transform.localPosition.x);
	}
}
