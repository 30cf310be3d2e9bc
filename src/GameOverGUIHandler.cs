/*
 * Handles the game-over window's Home, Fly Again and Share buttons. While the loading window is
 * visible, every handler returns at once, so that window works as a lock against repeated taps.
 * OnEnable hides it each time this window comes back. Fly Again shows the loading window, speeds
 * up its animation and, four seconds later, asks GameSceneManager to start a new flight.
 */
using UnityEngine;

public class GameOverGUIHandler : MonoBehaviour {

	public GameObject buttonHome;
	public GameObject buttonFlyAgain;
	public GameObject buttonShare;
	public GameObject invisibleReferenceLabel;

	public GameObject loadingWindow;
	public GameObject loadingFbx;

	public GameObject homeScreenWindow;
	public GameObject thisWindow;

	private GameSceneManager sceneManager;
	
	void Start () {
		// The scene must contain an object tagged GameSceneManager that has this component, or
		// Start throws.
		sceneManager = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
	
		PlayerData playerData = PlayerData.GetInstance();

		UIEventListener.Get(buttonHome).onClick += onClickHomeButton;
		UIEventListener.Get(buttonFlyAgain).onClick += onClickFlyAgainButton;

		// Without sharing, the share button is hidden and Home moves to the reference label's
		// position, when one is assigned.
		if(playerData.showShareButton) {
			buttonShare.SetActive(true);
			UIEventListener.Get(buttonShare).onClick += onClickShareButton;
		}
		else {
			buttonShare.SetActive(false);
			if(invisibleReferenceLabel != null) {
				buttonHome.transform.position = invisibleReferenceLabel.transform.position;
			}
		}

		loadingWindow.SetActive(false);
	}

	void OnEnable () {
		loadingWindow.SetActive(false);
	}

	void onClickHomeButton(GameObject button) {
		if(loadingWindow.activeSelf) {
			return;
		}
		// Clears showGameScore before switching back to the home window.
		PlayerData.GetInstance().showGameScore = false;

		homeScreenWindow.SetActive(true);
		thisWindow.SetActive(false);
	}
	
	void onClickFlyAgainButton(GameObject button) {
		if(loadingWindow.activeSelf) {
			return;
		}

		Debug.Log ("onClickFlyAgainButton: ");

		// The four-second delay, not the animation, decides when the flight starts. The loading
		// clip just plays at four times speed during the wait.
		Invoke("LoadBravoStartFly", 4f);
		
		loadingFbx.gameObject.animation["Take 001"].speed = 4;
		
		loadingWindow.SetActive(true);
	}

	void LoadBravoStartFly () {
		sceneManager.StartGameFly();
	}

	void onClickShareButton(GameObject button) {
		if(loadingWindow.activeSelf) {
			return;
		}

		Debug.Log ("onClickShareButton: ");
		 
		// Off Android, sharing does nothing.
		if(Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");

			jo.Call("shareScoreOnFB");
		}
	}
}
