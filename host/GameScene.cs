// Scene 2, the game, as its scene file would hold it: GamePlay on the main camera (its buttons and texts
// are blank placeholders that move with the camera), the frog with its PlayerScript, the cop car, and the
// masters (prefabs) that GamePlay clones into its pools. The masters sit under an inactive parent, as
// prefabs are no live objects: they neither update nor collide, while their clones play.
// Heights are those GamePlay's numbers imply: the frog starts at y 2.05, sits 0.825 over a rafter
// (rafters at y 0 to 0.9), 1.3 over a building slice, 1.59 under a park slice (the park shark's ground
// is below -0.85), 2.07 under a lake slice whose water ends 3 over it; the street fence is below them all.
using UnityEngine;

public static class GameScene
{
	const float sliceWidth = 3f;    // ground1SliceWidth: a rafter a jump away (a jump flies 2.5)
	const float cameraSize = 3f;    // the camera shows 10.7 x 6 units, less than a backplane (13.9)
	static readonly Vector3 frogBox = new Vector3(0.6f, 0.8f, 0.5f);
	const float offstage = -50f;    // where the masters wait, left of the start, never reached

	public static GamePlay Build(GameObject camera)
	{
		camera.GetComponent<Camera>().orthographicSize = cameraSize;
		camera.transform.position = new Vector3(4.02531f, 0.7f, -10f);   // the frog (x 3.03) + 1, as UpdateCamera keeps it
		// the party's windows scroll with the backplanes, on the camera; the party animator starts before GamePlay,
		// whose Start may begin a party
		var party = new GameObject("partyAnimator");
		party.transform.SetParent(camera.transform, false);
		PartyAnimator partyAnimator = party.AddComponent<PartyAnimator>();
		GamePlay game = camera.AddComponent<GamePlay>();
		Replace(ref game.partyAnimator, partyAnimator);

		var prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		Transform p = prefabs.transform;

		GameObject slice = Art("GroundSlice", p, "Untagged", new Vector3(offstage, -2f, 0));
		slice.transform.localScale = new Vector3(sliceWidth, 1, 1);
		Box(Art("Fence", slice.transform, "Fence", Vector3.zero), Vector3.zero, new Vector3(1, 0.4f, 1));
		Replace(ref game.groundCityFenceMaster, slice.transform);

		Replace(ref game.groundBuildingSliceMaster, Building<Ground>(p, "Building", 0f, false));
		Replace(ref game.groundBuildingSliceMasterLHS, Building<Ground>(p, "BuildingLeft", 0f, true));
		Replace(ref game.groundBuildingSliceMasterRHS, Building<Ground>(p, "BuildingRight", 0f, false));
		Replace(ref game.shortBuildingSliceMaster, Building<ShortBuildingGround>(p, "ShortBuilding", -0.5f, false));
		Replace(ref game.shortBuildingSliceMasterLHS, Building<ShortBuildingGround>(p, "ShortBuildingLeft", -0.5f, true));
		Replace(ref game.shortBuildingSliceMasterRHS, Building<ShortBuildingGround>(p, "ShortBuildingRight", -0.5f, false));

		const float park = 0.39f, lake = -3f;
		ParkGround parkSlice = Prefab<ParkGround>(p, "Park", "Land", park, new Vector3(0, -2.18f, 0), new Vector3(sliceWidth, 0.4f, 1));
		Art("TreeA", parkSlice.transform, "Untagged", new Vector3(0, 0.5f, 0));
		Art("TreeB", parkSlice.transform, "Untagged", new Vector3(0, 0.5f, 0));
		Replace(ref game.parkGroundSliceMaster, parkSlice);
		Replace(ref game.parkGroundSliceMasterLHS, Prefab<ParkGround>(p, "ParkLeft", "Land", park, new Vector3(0, -2.18f, 0), new Vector3(sliceWidth, 0.4f, 1)));
		ParkGround parkEnd = Prefab<ParkGround>(p, "ParkRight", "Land", park, new Vector3(0, -2.18f, 0), new Vector3(sliceWidth, 0.4f, 1));
		Box(Art("WallEnd", parkEnd.transform, "WallEnd", new Vector3(1.4f, -1.9f, 0)), Vector3.zero, new Vector3(0.2f, 1, 1));
		// the park ends in a fence, higher than a jump from the grass: the boost before it lifts the frog out
		Box(Art("ParkFence", parkEnd.transform, "ParkFence", new Vector3(1.45f, -1.29f, 0)), Vector3.zero, new Vector3(0.1f, 1.4f, 1));
		Replace(ref game.parkGroundSliceMasterRHS, parkEnd);

		Replace(ref game.lakeGroundSliceMaster, Prefab<LakeGround>(p, "Lake", "Land", lake, new Vector3(0, -2.66f, 0), new Vector3(sliceWidth, 0.4f, 1)));
		Replace(ref game.lakeGroundSliceMasterLHS, Prefab<LakeGround>(p, "LakeLeft", "Land", lake, new Vector3(0, -2.66f, 0), new Vector3(sliceWidth, 0.4f, 1)));
		LakeGround lakeEnd = Prefab<LakeGround>(p, "LakeRight", "Land", lake, new Vector3(0, -2.66f, 0), new Vector3(sliceWidth, 0.4f, 1));
		// its pipe takes the frog in 0.5 left of the suction, 2.5 along and up through the slice's own street, whose
		// fence the game hides (the next slice's street keeps its fence), and shoots it out over the next slice
		Box(Art("LakePipeSuction", lakeEnd.transform, "LakePipeSuction", new Vector3(-1f, 0, 0)), Vector3.zero, new Vector3(1, 7, 1));
		Box(Art("LakeEnd", lakeEnd.transform, "LakeEnd", new Vector3(-1.4f, 0, 0)), Vector3.zero, new Vector3(0.2f, 7, 1));
		Replace(ref game.lakeGroundSliceMasterRHS, lakeEnd);

		Replace(ref game.rafterMaster, Prefab<Rafter>(p, "Rafter", "Rafter", 0, new Vector3(0, 0.2f, 0), new Vector3(1.6f, 0.5f, 1)));
		Replace(ref game.flyMaster, Prefab<Fly>(p, "Fly", "Fly", 0, Vector3.zero, new Vector3(0.4f, 0.4f, 1)));
		Replace(ref game.letterMaster, Prefab<Letter>(p, "Letter", "Letter", 0, Vector3.zero, new Vector3(0.5f, 0.5f, 1)));
		Replace(ref game.chopperMaster, Prefab<Chopper>(p, "Chopper", "Chopper", 0, Vector3.zero, new Vector3(1.2f, 0.8f, 1)));
		Replace(ref game.steamMaster, Prefab<Steam>(p, "Steam", "Steam", 0, Vector3.zero, new Vector3(0.6f, 1.2f, 1)));
		SteamPipe pipe = Prefab<SteamPipe>(p, "SteamPipe", "PipeEntry", 0, new Vector3(0, 0.3f, 0), new Vector3(0.8f, 0.2f, 1));
		pipe.steamPipeFireCollider.tag = "Fire";
		pipe.steamPipeFireCollider.GetComponent<Collider>().enabled = true;
		pipe.steamPipeFireCollider.localScale = new Vector3(0.8f, 0.5f, 1);
		Replace(ref game.steamPipeMaster, pipe);
		Replace(ref game.boostMaster, Prefab<Boost>(p, "Boost", "Untagged", 0, Vector3.zero, new Vector3(1f, 0.4f, 1)));
		Replace(ref game.fireMaster, Prefab<Fire>(p, "Fire", "Fire", 0, Vector3.zero, new Vector3(0.6f, 0.8f, 1)));
		Replace(ref game.catMaster, Prefab<Cat>(p, "Cat", "Cat", 0, Vector3.zero, new Vector3(0.8f, 0.8f, 1)));
		Croc croc = Prefab<Croc>(p, "Croc", "Croc", 0, Vector3.zero, new Vector3(1.6f, 0.6f, 1));
		Art("FrogInMouth", croc.optionalEatingFrame.transform, "Untagged", Vector3.zero);   // the frog its eating frame shows (GetFoodRenderer)
		Replace(ref game.crocMaster, croc);
		Replace(ref game.snakeMaster, Prefab<Snake>(p, "Snake", "Snake", 0, Vector3.zero, new Vector3(0.8f, 0.5f, 1)));
		Replace(ref game.crabMaster, Prefab<Crab>(p, "Crab", "Crab", 0, Vector3.zero, new Vector3(0.6f, 0.4f, 1)));
		Replace(ref game.spiderMaster, Prefab<Spider>(p, "Spider", "Spider", 0, Vector3.zero, new Vector3(0.5f, 0.5f, 1)));
		Replace(ref game.squidMaster, Prefab<Squid>(p, "Squid", "Squid", 0, Vector3.zero, new Vector3(0.6f, 0.8f, 1)));
		ParkShark shark = Prefab<ParkShark>(p, "ParkShark", "Shark", 0, Vector3.zero, new Vector3(1.2f, 0.6f, 1));
		GameObject sharkFront = Art("SharkCollider", shark.transform, "Untagged", new Vector3(0.6f, 0, 0));
		Box(sharkFront, Vector3.zero, new Vector3(0.2f, 0.6f, 1));
		Replace(ref sharkFront.AddComponent<ParkSharkCollider>().parentSharksScript, shark);
		// its mouth, in front of its body (the frog finds the shark two parents up)
		GameObject sharkHead = Art("SharkHead", shark.transform, "Untagged", Vector3.zero);
		Box(Art("SharkMouth", sharkHead.transform, "SharkMouth", new Vector3(0.8f, 0, 0)), Vector3.zero, new Vector3(0.4f, 0.6f, 1));
		Replace(ref game.parkSharkMaster, shark);

		// the frog, with the collider on the right of its head that some frogs have
		var frog = new GameObject("playerFrog") { tag = "Player" };
		frog.AddComponent<MeshRenderer>();
		Box(frog, Vector3.zero, frogBox);
		PlayerScript player = frog.AddComponent<PlayerScript>();
		// as many sounds as the frogs' sound tables name (GlobalSettings: the usual catch sound and 14 others, 6 flap sounds)
		player.catchFlySounds = Sounds(player.catchFlySounds, 15, frog.transform, "catchFlySounds");
		player.flapSounds = Sounds(player.flapSounds, 6, frog.transform, "flapSounds");
		Centre(frog.transform);
		GameObject head = Art("playerExtraHead", frog.transform, "PlayerExtraHead", new Vector3(0.3f, 0.25f, 0));
		head.GetComponent<MeshRenderer>().enabled = false;
		Box(head, Vector3.zero, new Vector3(0.3f, 0.3f, 0.5f));
		Replace(ref head.AddComponent<PlayerExtraHeadCollider>().thePlayerScript, player);
		Replace(ref game.playerFrog, frog.transform);
		// what the frog touched: none yet (OnTriggerEnter sets them)
		Replace(ref player.hitCatObject, null);
		Replace(ref player.hitLakePipeSuctionObject, null);
		Replace(ref player.hitSharkMouthObject, null);
		Replace(ref player.hitLetterObject, null);
		Replace(ref player.hitGroundObject, null);
		Replace(ref player.hitRafterObject, null);
		Replace(ref player.hitPipeObject, null);
		Replace(ref player.hitGemObject, null);

		// the cop car drives along the street, under the parks; its bullet flies 6 up
		var car = new GameObject("copCar") { tag = "CopCar" };
		car.AddComponent<MeshRenderer>();
		Box(car, Vector3.zero, new Vector3(1.6f, 0.7f, 1));
		CopCar cop = car.AddComponent<CopCar>();
		Centre(car.transform);
		cop.bulletTransform.tag = "Bullet";
		cop.bulletTransform.GetComponent<Collider>().enabled = true;
		cop.bulletTransform.localScale = new Vector3(0.3f, 0.3f, 1);
		car.transform.position = new Vector3(-4f, -2.3f, 0);
		Replace(ref game.copCarGameObject, car.transform);

		// what shows and hides with something else is its child: text shadows, the end game panel and its
		// buttons (the pause popup borrows the buttons), the popup's texts (not the frames it shows in turn)
		Nest(game.scoreText, game.scoreTextShadow);
		Nest(game.bestScoreText, game.bestScoreTextShadow);
		Nest(game.gameOverScore3DText, game.gameOverScore3DTextShadow);
		Nest(game.gameOverBestScore3DText, game.gameOverBestScore3DTextShadow);
		Nest(game.gameOverScoreFrog, game.gameOverScoreFrogTongue);
		Nest(game.gameOverParent, game.gameOverScore3DText, game.gameOverBestScore3DText, game.gameOverScoreFrog,
			game.freeGiftButtonFrame1, game.freeGiftButtonFrame2, game.freeGiftInfoLabel, game.timeToFreeGiftNotificationText,
			game.earnFliesForAdButtonFrame1, game.earnFliesForAdButtonFrame2, game.fliesEarnedInfoLabel, game.fliesEarnedText,
			game.rateAppButtonFrame1, game.rateAppButtonFrame2);
		Nest(game.gameOverShopButtonGroup, game.shopCounterEndgameMenu);
		Nest(game.gameOverButtonsGroup, game.gameOverOkButton, game.gameOverMenuButton, game.gameOverShopButton,
			game.gameOverShopButtonFrog, game.gameOverShopButtonGroup, game.gameOverShareSnapButton, game.gameOverLeaderboardButtonAndroid);
		Nest(game.popupButtonBuyText.transform, game.popupButtonBuyTextShadow.transform);
		Nest(game.popupGroup, game.popupTextLarge.transform, game.popupTextMystery.transform, game.popupTextDescription.transform,
			game.popupTextSale.transform, game.popupButtonBuyText.transform, game.popupButtonX, game.popupImagePodiumFrog,
			game.shopCounterPopupMenu);

		// the mystery frogs' triggers wait off stage until the game places them; the party's is one of its windows
		Place(game.mysterySkinnyTrigger, new Vector3(offstage, 0, 0));
		Place(game.mysteryUfoGroupTrigger, new Vector3(offstage, 0, 0));
		Nest(game.mysteryUfoGroupTrigger, game.mysteryUfoFrameTransforms);
		Nest(game.partyAnimator.partyWindowsGroup, game.mysteryPartyTrigger);
		game.mysteryPartyTrigger.gameObject.AddComponent<MeshRenderer>();

		// the secret room, far below the city: the frog drops in by the marker, hops along its floor (the flies
		// hang 4 to 6 under the marker) and leaves by the exit pipe
		Place(game.buildingInsideTeleportMarker, new Vector3(-100, -15, 0));
		Place(game.buildingInsideExitPipe, new Vector3(-86, -20.5f, 0));
		Place(game.insideGemCollect, new Vector3(-93, -19.5f, 0)).tag = "GemCollect";
		InsideBuildingGround floor = Art("InsideBuildingFloor", null, "Land", new Vector3(-93, -22.45f, 0)).AddComponent<InsideBuildingGround>();
		Replace(ref floor.collisionPoint, null);
		Box(floor.gameObject, new Vector3(0, 1.35f, 0), new Vector3(20, 0.4f, 1));

		// the platform the frog starts on stays where the frog starts
		Place(game.startPlatformCity, new Vector3(3.02531f, 1.45f, 0));
		return game;
	}

	static T Building<T>(Transform prefabs, string name, float y, bool wallOnLeft) where T : Ground
	{
		T building = Prefab<T>(prefabs, name, "Land", y, new Vector3(0, 0.7f, 0), new Vector3(sliceWidth, 0.4f, 1));
		if (wallOnLeft)
		{
			Box(Art("Wall", building.transform, "Wall", new Vector3(-1.45f, -1.2f, 0)), Vector3.zero, new Vector3(0.1f, 3.4f, 1));
		}
		// where the frog stands on its roof: an empty point, as the other grounds snap by their own numbers
		building.collisionPoint = new GameObject("collisionPoint").transform;
		building.collisionPoint.SetParent(building.transform, false);
		building.collisionPoint.localPosition = new Vector3(0, 1.3f, 0);
		return building;
	}

	/// <summary>A master: its script on a drawn object with a box collider, waiting off stage under the inactive parent.</summary>
	static T Prefab<T>(Transform prefabs, string name, string tag, float y, Vector3 boxCentre, Vector3 boxSize) where T : Component
	{
		GameObject go = Art(name, prefabs, tag, Vector3.zero);
		Box(go, boxCentre, boxSize);
		T script = go.AddComponent<T>();
		if (script is Ground ground) Replace(ref ground.collisionPoint, null);
		Centre(go.transform);
		go.transform.position = new Vector3(offstage, y, 0);
		return script;
	}

	static AudioSource[] Sounds(AudioSource[] sounds, int count, Transform owner, string name)
	{
		System.Array.Resize(ref sounds, count);
		for (int i = 0; i < count; i++)
		{
			if (sounds[i] != null) continue;
			var go = new GameObject(name + "[" + i + "]");
			go.transform.SetParent(owner, false);
			sounds[i] = go.AddComponent<AudioSource>();
		}
		return sounds;
	}

	static GameObject Art(string name, Transform parent, string tag, Vector3 localPosition)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent, false);
		go.transform.localPosition = localPosition;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static void Box(GameObject go, Vector3 centre, Vector3 size)
	{
		BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
		box.center = centre;
		box.size = size;
	}

	/// <summary>The script's blank frames and sounds are art: they stand where the object stands, and touch nothing.</summary>
	static void Centre(Transform owner)
	{
		foreach (Transform child in owner)
		{
			if (!child.gameObject.isPlaceholder) continue;
			child.localPosition = Vector3.zero;
			child.GetComponent<Collider>().enabled = false;
		}
	}

	static Transform Place(Transform item, Vector3 position)
	{
		item.SetParent(null);
		item.position = position;
		return item;
	}

	static void Nest(Transform parent, params Transform[] children)
	{
		foreach (Transform child in children)
		{
			child.SetParent(parent);
			child.localScale = Vector3.one;
		}
	}

	/// <summary>Gives a serialized field the scene's object, in place of the blank placeholder it got.</summary>
	static void Replace<T>(ref T field, T value) where T : Object
	{
		GameObject placeholder = field as GameObject ?? (field as Component)?.gameObject;
		if (placeholder != null && placeholder.isPlaceholder) Object.Destroy(placeholder);
		field = value;
	}
}
