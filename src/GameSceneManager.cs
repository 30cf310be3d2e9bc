/*
 * Switches between the main-screen scene and the flying scene, both held as objects in this scene.
 * The main screen is a fresh copy of the sceneMainScreen template each time and is destroyed
 * before a flight. sceneFly is a single object toggled on and off. Background music restarts on
 * each switch when music volume is above zero.
 */
using UnityEngine;

public class GameSceneManager : MonoBehaviour {

	public GameObject sceneFly;
	public GameObject sceneMainScreen;

	private GameObject runningMainScene;
	private GameObject soundObject;

	public AudioSource backgroundMusic;

	private PlayerData playerData;

	void Start () {
		playerData = PlayerData.GetInstance();

		// Both templates start hidden; the main-screen template stays inactive and only its copy
		// is shown.
		sceneFly.SetActive(false);
		sceneMainScreen.SetActive(false);
		
		ShowMainScreen();
	}

	void resetSleepTimeOut () {

	    CancelInvoke("resetSleepTimeOut");
		if(runningMainScene != null) {
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public void ShowMainScreen () {

		// Returning from a flight waits 0.2 seconds before building the main screen. Otherwise the
		// main screen is built at once.
		if(sceneFly.activeSelf) {
			Invoke("LoadMainScreen", 0.2f);

			sceneFly.SetActive(false);

			Resources.UnloadUnusedAssets();
		}
		else {
			sceneFly.SetActive(false);

			Resources.UnloadUnusedAssets();

			LoadMainScreen();
		}
		// After 20 seconds the screen sleep timeout returns to the system setting, if a main
		// screen copy exists.
		Invoke("resetSleepTimeOut", 20f);
	}

	void LoadMainScreen () {
		CancelInvoke("LoadMainScreen");

		if(runningMainScene != null) {
			DestroyImmediate(runningMainScene);
		}
		runningMainScene = (GameObject) Instantiate(sceneMainScreen, Vector3.zero, Quaternion.identity);
		runningMainScene.SetActive(true);
		
		if(backgroundMusic != null && playerData.musicVolume > 0f) {
			backgroundMusic.Stop();
			backgroundMusic.Play();
		}
	}
	
	public void StartGameFly () {

		if(runningMainScene != null) {
			DestroyImmediate(runningMainScene);
		}
		Resources.UnloadUnusedAssets();
		
		if(backgroundMusic != null && playerData.musicVolume > 0f) {
			backgroundMusic.Stop();
			backgroundMusic.Play();
		}
		
		// clearInstance runs before the flying scene is activated.
		PlayerData.GetInstance().clearInstance();
		
		sceneFly.SetActive(true);
	}
	
	void LoadSceneFLy () {
		CancelInvoke("LoadSceneFLy");

		PlayerData.GetInstance().clearInstance();
		
		sceneFly.SetActive(true);
	}
}
