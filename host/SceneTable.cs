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
				camera.AddComponent<StartScene>();
				break;
			case GlobalSettings.sceneMain:
				GameScene.Build(camera);
				break;
			default:
				Engine.Print("SCENE " + scene + " (" + Engine.sceneName + ") is not joined yet: an empty scene");
				break;
		}
	}

	static GameObject MainCamera(float orthographicSize)
	{
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = orthographicSize;
		return camera;
	}
}
