/*
 * Runs the main menu screen: Start reads the shared PlayerData instance, shows the model for the
 * selected plane, wires click handlers and chooses between the score window and the main window.
 * Update keeps the shown plane in step with PlayerData, and on Android turns the back key into
 * either a step back from the score window or the exit dialog. The fly button starts a delayed
 * scene load through GameSceneManager, and the share button opens the same exit dialog. While the
 * exit dialog or rating prompt is open, the fly and menu handlers return without acting.
 */
using UnityEngine;

public class MainScreenGUIHandler : MonoBehaviour {
	//regular stuff
	public GameObject buttonFly;
	public GameObject buttonMenu;
	public GameObject buttonShare;
	public GameObject loadingWindow;
	public GameObject loadingFbx;
	public GameObject plane1;
	public GameObject plane2;
	public GameObject plane3;
	public GameObject plane4;
	public GameObject plane5;

	public GameObject appExitWindow;
	public GameObject buttonYes;
	public GameObject buttonNo;
	public GameObject buttonRateApp;

	//ui windows stuff
	public GameObject mainScreenWindow;
	public GameObject menuWindow;
	public GameObject scoreScreenWindow;
	public GameObject askForRatingWindow;
	public GameObject buttonRateApp2;
	public GameObject buttonNoThanks;

	private PlayerData playerData;

	//gettin current selected plane
	private PlayerData.Plane_Type currentType;

	/// <summary>
	/// Found by tag on first need. LoadGame repeats the lookup in case it is still null when the
	/// delayed load fires.
	/// </summary>
	private GameSceneManager sceneManager;

	void Start () {
		playerData = PlayerData.GetInstance ();
		// Snapshot of the plane type; Update compares it with PlayerData each frame to detect a
		// new selection.
		currentType = playerData.curPlaneType;

		if (sceneManager == null) {
			sceneManager = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
		}

		LoadScreen ();
	}

	void OnEnable() {
		playerData = PlayerData.GetInstance ();
	}

	void OnDisable () {
		// Hides the overlay that the fly button shows, so it is not still visible when the object
		// is enabled again.
		loadingWindow.SetActive(false);
	}
	
	public void LoadScreen() {
		ShowCurrentSelectedPlane ();

		UIEventListener.Get(buttonFly).onClick += onClickFlyButton;
		UIEventListener.Get(buttonMenu).onClick += onClickMenuButton;
		
		UIEventListener.Get(buttonShare).onClick += onClickShareButton;

		loadingWindow.SetActive(false);
		askForRatingWindow.SetActive (false);
		buttonFly.SetActive (true);
		buttonMenu.SetActive (true);
		buttonShare.SetActive (true);


		// The score window takes precedence; when it shows, the rating prompt is not offered.
		if (playerData.showGameScore) { //checking if show game score now
			mainScreenWindow.SetActive(false);
			menuWindow.SetActive(false);

			scoreScreenWindow.SetActive(true);
		} else {
			scoreScreenWindow.SetActive(false);
			menuWindow.SetActive(false);

			mainScreenWindow.SetActive(true);

			// The prompt appears only while askForRating equals 1. Both prompt buttons save 0, so
			// after either is pressed this check fails on later loads.
			if(playerData.showShareButton && playerData.askForRating == 1) {
				askForRatingWindow.SetActive(true);
				
				UIEventListener.Get(buttonRateApp2).onClick += onClickRateApp2Button;
				UIEventListener.Get (buttonNoThanks).onClick += onClickNoThanksButton;
			}

		}

	}

	private void ShowCurrentSelectedPlane() {
		if (playerData == null) {
			playerData = PlayerData.GetInstance();
		}
		
		currentType = playerData.curPlaneType;

		// Every model is hidden first, so exactly one stays visible after the branch below.
		plane1.SetActive (false);
		plane2.SetActive (false);
		plane3.SetActive (false);
		plane4.SetActive (false);
		plane5.SetActive (false);
		
		if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_1) {
			plane1.SetActive(true);
		} else if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_2) {
			plane2.SetActive(true);
		} else if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_3) {
			plane3.SetActive(true);
		} else if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_4) {
			plane4.SetActive(true);
		} else {
			// Any type other than Plane_1 to Plane_4 falls through to the fifth model.
			plane5.SetActive(true);
		}
	}
	
	//check for escape key on Android to exit game
	void Update() {
		// ShowCurrentSelectedPlane refreshes currentType, so this runs once per change and not on
		// every frame.
		if (currentType != playerData.curPlaneType) {
			ShowCurrentSelectedPlane();
		}

		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) {
			// The score window goes back to the main window; the main window opens the exit
			// dialog; any other window, such as the menu, ignores the key.
			if(scoreScreenWindow.activeSelf) {
				scoreScreenWindow.SetActive(false);
				mainScreenWindow.SetActive(true);
			}
			else
			if(mainScreenWindow.activeSelf) {
				if(askForRatingWindow.activeSelf) {
					askForRatingWindow.SetActive(false);
				}
				
				appExitWindow.SetActive(true);
				
				buttonMenu.SetActive(false);
				buttonShare.SetActive(false);

				if(playerData.showShareButton) {
					buttonRateApp.SetActive(true);
				} else {
					buttonRateApp.SetActive(false);
				}
				
				// Removing before adding keeps the dialog's handlers from stacking each time it opens.
				UIEventListener.Get(buttonYes).onClick -= onClickYesButton;
				UIEventListener.Get(buttonNo).onClick -= onClickNoButton;
				UIEventListener.Get(buttonRateApp).onClick -= onClickRateAppButton;
				UIEventListener.Get(buttonYes).onClick += onClickYesButton;
				UIEventListener.Get(buttonNo).onClick += onClickNoButton;
				UIEventListener.Get(buttonRateApp).onClick += onClickRateAppButton;
			}
		}
	}
	
	private void onClickFlyButton(GameObject button) {
		Debug.Log ("onClickFlyButton: ");

		if (appExitWindow.activeSelf) {
			return;
		}
		if (askForRatingWindow.activeSelf) {
			return;
		}
		// Invoke looks up LoadGame by name after 5 seconds, so renaming that method breaks the
		// call silently. The loading clip plays at triple speed meanwhile.
		Invoke ("LoadGame", 5);
		loadingFbx.gameObject.animation["Take 001"].speed = 3;
		
		loadingWindow.SetActive (true);

		buttonFly.SetActive (false);
		buttonMenu.SetActive (false);
		buttonShare.SetActive (false);
	}
	
	private void onClickRateApp2Button(GameObject button) {
		askForRatingWindow.SetActive (false);

		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("openRateApp");
		}
		
		// The preference is saved whether or not the native rating call ran.
		playerData.saveAskForRating (0);
	}

	private void onClickNoThanksButton(GameObject button) {
		askForRatingWindow.SetActive (false);

		playerData.saveAskForRating (0);
	}
	
	private void onClickRateAppButton(GameObject button) {
		//add call to native android to rate the app
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call ("openRateApp");
		}

		Resources.UnloadUnusedAssets ();
		// Rating from the exit dialog also quits, as the Yes button does.
		Application.Quit ();
	}
	
	private void onClickYesButton(GameObject button) {
		Resources.UnloadUnusedAssets ();
		Application.Quit ();
	}
	
	private void onClickNoButton(GameObject button) {
		// Restores the two buttons the dialog hid; the fly button was never hidden, only blocked
		// by its handler's check.
		appExitWindow.SetActive(false);
		buttonMenu.SetActive(true);
		buttonShare.SetActive(true);
	}

	private void LoadGame() {
		// Guards against LoadGame running before Start has cached the manager.
		if (sceneManager == null) {
			sceneManager = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
		}
		
		sceneManager.StartGameFly ();
	}

	private void onClickMenuButton(GameObject button) {
		if (appExitWindow.activeSelf) {
			return;
		}
		if (askForRatingWindow.activeSelf) {
			return;
		}

		// The menu window replaces the main one; Update's back key handling does nothing while the
		// menu is showing.
		mainScreenWindow.SetActive (false);
		menuWindow.SetActive (true);
	}

	private void onClickShareButton(GameObject button) {
		if (askForRatingWindow.activeSelf) {
			askForRatingWindow.SetActive(false);
		}

		if (mainScreenWindow.activeSelf) {
			appExitWindow.SetActive (true);
			
			buttonMenu.SetActive (false);
			buttonShare.SetActive (false);
			
			if (playerData.showShareButton) {
				buttonRateApp.SetActive(true);
			} else {
				buttonRateApp.SetActive(false);
				// With the rate button hidden, No takes over its position. The move is not undone
				// when the dialog closes.
				buttonNo.transform.position = buttonRateApp.transform.position;
			}
			
			// Same remove-then-add pattern as the back key path, so opening the dialog from either
			// place leaves one handler per button.
			UIEventListener.Get (buttonYes).onClick -= onClickYesButton;
			UIEventListener.Get (buttonNo).onClick -= onClickNoButton;
			UIEventListener.Get(buttonRateApp).onClick -= onClickRateAppButton;
			UIEventListener.Get (buttonYes).onClick += onClickYesButton;
			UIEventListener.Get (buttonNo).onClick += onClickNoButton;
			UIEventListener.Get(buttonRateApp).onClick += onClickRateAppButton;
		}
	}
}
