using UnityEngine;
using static Kit;

/// <summary>The game's scene, built like a scene load: objects made under inactive roots, fields
/// filled, then the scene manager activated. The race and the main screen template stay inactive
/// until GameSceneManager uses them.</summary>
public static class GameScene
{
	public static void Build()
	{
		GameObject managerObject = Obj("GameSceneManager", null, tag: "GameSceneManager");
		GameSceneManager manager = managerObject.AddComponent<GameSceneManager>();
		manager.backgroundMusic = Sound(Obj("backgroundMusic", managerObject), "menu_music", 60f, false, true);
		manager.backgroundMusic.gameObject.AddComponent<VolumeSetter>().useSoundVolume = false;
		manager.sceneMainScreen = MainScreenScene.Build();
		manager.sceneFly = RaceScene.Build();
		managerObject.SetActive(true);
	}
}
