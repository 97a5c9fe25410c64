// The host's scene table: what Unity's build settings and scene files do. For each scene it creates the
// scene's scripts on their objects and sets the few values the code reads from the scene; the engine
// stand-in gives every unassigned serialized field a blank placeholder.
using UnityEngine;

public static class SceneTable
{
	public static readonly string[] names = { "Splash", "SceneStart", "SceneMain", "SceneShop", "SceneGift", "SceneSettings" };

	public static void Install()
	{
		Engine.sceneBuilder = Build;
	}

	public static void Build(int scene)
	{
		Engine.sceneName = scene < names.Length ? names[scene] : "Scene" + scene;
		GameObject camera = MainCamera(0.5f);
		switch (scene)
		{
			case GlobalSettings.sceneStart:
				// the mystery frog's popup holds its button, texts and picture: they hide with it
				StartScene menu = camera.AddComponent<StartScene>();
				foreach (Transform part in new[] { menu.popupButton, menu.popupText.transform, menu.popupSmallText.transform, menu.popupImageMysteryFrog.transform })
					Under(part, menu.popupGroup);
				break;
			case GlobalSettings.sceneMain:
				GameScene.Build(camera);
				break;
			case GlobalSettings.sceneShop:
				Shop(camera);
				break;
			case GlobalSettings.sceneGift:
				// GiftBox never asks for the camera: its own object; its placeholders stand in the 0.5 view
				new GameObject("GiftBox").AddComponent<GiftBox>();
				break;
			case GlobalSettings.sceneSettings:
				camera.GetComponent<Camera>().orthographicSize = 5f;
				// the alerts button and its overlay are in their group, which the code hides
				SettingsScript settings = camera.AddComponent<SettingsScript>();
				Under(settings.buttonAlerts, settings.buttonAlertsGroup);
				Under(settings.buttonAlertsOffOverlay, settings.buttonAlertsGroup);
				break;
			default:
				Engine.Print("SCENE " + scene + " (" + Engine.sceneName + ") is not joined yet: an empty scene");
				break;
		}
	}

	// The shop: a view 10 high, so that the GUI offsets the code gives from the corners (up to 8.4) sit in view; the
	// managers first (their Start comes before ShopScript's); the frog grid spaced by its master button's place (its
	// columns beside the placeholders' patch), the packs numbered and shared with ShopScript, the buttons drawn (a
	// renderer each); the grid under frogShopParent, the packs under addShopParent and the popup's texts and pictures
	// under its popupGroup, so that hiding a group hides what is in it (the price groups stay: the popup moves them).
	static void Shop(GameObject camera)
	{
		camera.GetComponent<Camera>().orthographicSize = 5;
		var frogs = new GameObject("frogButtonManager");
		frogs.transform.position = new Vector3(1.5f, 0, 0);
		FrogButtonManager frogButtons = frogs.AddComponent<FrogButtonManager>();
		frogButtons.masterButton.transform.localPosition = new Vector3(-3, 2.5f, 0);
		frogButtons.masterButton.gameObject.AddComponent<MeshRenderer>();
		var packs = new GameObject("packManager").AddComponent<PackManager>();
		for (int i = 0; i < packs.packButtons.Length; i++)
		{
			packs.packButtons[i].number = i;
			packs.packButtons[i].gameObject.AddComponent<MeshRenderer>();
		}
		var shop = camera.AddComponent<ShopScript>();
		for (int i = 0; i < shop.packButtons.Length; i++)
		{
			Object.Destroy(shop.packButtons[i].gameObject);
			shop.packButtons[i] = packs.packButtons[i].transform;
		}
		Under(frogs.transform, shop.frogShopParent);
		Under(packs.transform, shop.addShopParent);
		FrogPopup popup = shop.frogPopup;
		foreach (Transform part in popup.transform)
			if (part != popup.popupGroup && part != popup.priceFlyGroup && part != popup.priceGemGroup) Under(part, popup.popupGroup);
	}

	// As Unity's SetParent keeping the world place and scale.
	static void Under(Transform item, Transform parent)
	{
		Vector3 world = item.lossyScale, scale = parent.lossyScale;
		item.SetParent(parent, true);
		item.localScale = new Vector3(world.x / scale.x, world.y / scale.y, world.z / scale.z);
	}

	static GameObject MainCamera(float orthographicSize)
	{
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = orthographicSize;
		return camera;
	}
}
