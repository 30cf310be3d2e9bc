/*
 * Runs the plane-selection menu: it shows one of five plane models at a time, lets the player
 * cycle through them, buy locked ones with coins, and start a flight. State is shared through the
 * PlayerData singleton, whose plane choice, unlock flags and coin total are changed here and saved
 * through its update methods, while currentPlaneIndex holds the menu's own position. Start maps
 * the saved plane to an index and calls ShowNextPlane, which the navigation handlers rely on to
 * set which model, title and buttons are visible. Once the fly button activates loadingWindow, all
 * the button handlers but the OK one return at once, so nothing changes while the scene switch is
 * pending.
 */
using UnityEngine;

public class MenuUIHandler : MonoBehaviour {

	public GameObject buttonBack;
	public GameObject buttonFreeGifts;
	public GameObject buttonStats;
	public GameObject loadingMoreGames;
	public GameObject loadingSettings;
	public GameObject buttonLeft;
	public GameObject buttonRight;
	public GameObject plane1;
	public GameObject plane2;
	public GameObject plane3;
	public GameObject plane4;
	public GameObject plane5;
	public GameObject plane1_Title;
	public GameObject plane2_Title;
	public GameObject plane3_Title;
	public GameObject plane4_Title;
	public GameObject plane5_Title;
	public GameObject buttonFly;
	public GameObject buttonPlane2_unLock;
	public GameObject buttonPlane3_unLock;
	public GameObject buttonPlane4_unLock;
	public GameObject buttonPlane5_unLock;
	public GameObject lockBigImage;

	public GameObject backWindow;
	public GameObject menuChangePlaneWindow;
	public GameObject freeGiftsWindow;
	public GameObject statsWindow;
	public GameObject moreGamesWindow;
	public GameObject settingsWindow;
	public GameObject notEnoughCoinsWindow;
	public GameObject buttonOk;
	public UILabel totalCoins;
	public GameObject loadingWindow;
	public GameObject loadingFbx;
	public AudioSource newPlaneUnlocked_Sound;
	/// <summary>
	/// Menu position 0 to 4, matching Plane_1 to Plane_5; both navigation handlers wrap it so it
	/// stays in that range.
	/// </summary>
	private int currentPlaneIndex;
	private PlayerData playerData;
	private GameSceneManager sceneManager;
	
	
	// Use this for initialization
	void Start () {
		playerData = PlayerData.GetInstance();
		// Requires an object tagged GameSceneManager in the scene; it is used only when the
		// delayed fly call runs.
		sceneManager = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
		
		UIEventListener.Get(buttonBack).onClick += onClickBackButton;
		UIEventListener.Get(buttonFreeGifts).onClick += onClickFreeGiftsButton;
		UIEventListener.Get(buttonStats).onClick += onClickStatsButton;
		UIEventListener.Get(loadingMoreGames).onClick += onClickMoreGamesButton;
		UIEventListener.Get(loadingSettings).onClick += onClickSettingsButton;
		
		UIEventListener.Get(buttonLeft).onClick += onClickLeftButton;
		UIEventListener.Get(buttonRight).onClick += onClickRightButton;
		UIEventListener.Get(buttonFly).onClick += onClickFlyButton;
		UIEventListener.Get(buttonPlane2_unLock).onClick += onClickPlane2UnlockButton;
		UIEventListener.Get(buttonPlane3_unLock).onClick += onClickPlane3UnlockButton;
		UIEventListener.Get(buttonPlane4_unLock).onClick += onClickPlane4UnlockButton;
		UIEventListener.Get(buttonPlane5_unLock).onClick += onClickPlane5UnlockButton;
		
		// Seeded here and refreshed each frame in Update, so coin deductions from unlocks show at
		// once.
		totalCoins.text = "" + PlayerData.GetInstance().totalScore.coins;
		
		loadingWindow.SetActive(false);
		
		// hide plane models
		plane1.SetActive(false);
		plane1_Title.SetActive(false);
		plane2.SetActive(false);
		plane2_Title.SetActive(false);
		plane3.SetActive(false);
		plane3_Title.SetActive(false);
		plane4.SetActive(false);
		plane4_Title.SetActive(false);
		plane5.SetActive(false);
		plane5_Title.SetActive(false);
		
		// selected the plane to show
		if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_1)
		{
			currentPlaneIndex = 0;
		}
		else if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_2)
		{
			currentPlaneIndex = 1;
		}
		else if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_3)
		{
			currentPlaneIndex = 2;
		}
		else if (playerData.curPlaneType == PlayerData.Plane_Type.Plane_4)
		{
			currentPlaneIndex = 3;
		}
		else
		{
			// Any other plane type, including Plane_5, falls to index 4.
			currentPlaneIndex = 4;
		}
		
		// Despite its name, ShowNextPlane only redraws the plane at currentPlaneIndex; it does not
		// advance it.
		ShowNextPlane();
		
	}
	
	/// <summary>
	/// Saves the displayed plane as the current one, then starts the scene change after a delay.
	/// </summary>
	void onClickFlyButton(GameObject button)
	{
		// A second press while the loading window is up would queue another delayed start.
		if (loadingWindow.activeSelf == true)
			return;
		
		Debug.Log("onClickFlyButton");
		if (currentPlaneIndex == 0)
		{
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_1;
		}
		else if (currentPlaneIndex == 1)
		{
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_2;
		}
		else if (currentPlaneIndex == 2)
		{
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_3;
		}
		else if (currentPlaneIndex == 3)
		{
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_4;
		}
		else
		{
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_5;
		}
		// The index is mapped back to the enum in the same order Start used, and saved before the
		// scene changes.
		playerData.updateCurrentPlane();

		// Invoke looks the method up by its name string, so renaming LoadBravoStartFly requires
		// changing this string too.
		Invoke("LoadBravoStartFly", 3f);
		// Plays the loading model's named clip at four times normal speed.
		loadingFbx.gameObject.animation["Take 001"].speed = 4f;
		// Activating the loading window is what blocks the other handlers during the 3 second
		// wait.
		loadingWindow.SetActive(true);
	}
	void LoadBravoStartFly()
	{
		sceneManager.StartGameFly();
	}
	
	/// <summary>
	/// Buys plane 2 for 10000 coins; the three handlers below repeat this flow with 15000, 20000
	/// and 25000.
	/// </summary>
	void onClickPlane2UnlockButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		Debug.Log("onClickPlane2UnlockButton");
		// Exactly 10000 coins is enough: with 12000 the purchase goes ahead and leaves 2000.
		if (playerData.totalScore.coins < 10000)
		{
			notEnoughCoinsWindow.SetActive(true);
			// Removing before adding keeps a single OK subscription however many failed purchases
			// happen.
			UIEventListener.Get(buttonOk).onClick -= onClickOkButton;
			UIEventListener.Get(buttonOk).onClick += onClickOkButton;
		}
		else
		{
			// These lines set by hand what ShowNextPlane would draw for an unlocked plane, so the
			// view updates without a redraw.
			buttonPlane2_unLock.SetActive(false);
			lockBigImage.SetActive(false);
			buttonFly.SetActive(true);
			
			playerData.plane2_Unlocked = 1;
			// The flag is set to 1; ShowNextPlane treats any nonzero value as unlocked.
			playerData.updatePlaneUnlockStates();
			
			// The new plane is selected and saved, so the race flies it.
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_2;
			playerData.updateCurrentPlane();
			// Coins are deducted after the unlock is recorded; this amount must match the
			// threshold checked above.
			playerData.totalScore.coins -= 10000;
			playerData.updateTotalCoins();
			
			// The sound's object is activated first, since an AudioSource on an inactive object
			// does not play.
			newPlaneUnlocked_Sound.gameObject.SetActive(true);
			newPlaneUnlocked_Sound.Play();
		}
	}
	void onClickPlane3UnlockButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		Debug.Log("onClickPlane3UnlockButton");
		// Same flow as the plane 2 handler, with 15000 as both the threshold and the deduction.
		if (playerData.totalScore.coins < 15000)
		{
			notEnoughCoinsWindow.SetActive(true);
			UIEventListener.Get(buttonOk).onClick -= onClickOkButton;
			UIEventListener.Get(buttonOk).onClick += onClickOkButton;
		}
		else
		{
			buttonPlane3_unLock.SetActive(false);
			lockBigImage.SetActive(false);
			buttonFly.SetActive(true);
			
			playerData.plane3_Unlocked = 1;
			playerData.updatePlaneUnlockStates();
			
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_3;
			playerData.updateCurrentPlane();
			playerData.totalScore.coins -= 15000;
			playerData.updateTotalCoins();
			
			newPlaneUnlocked_Sound.gameObject.SetActive(true);
			newPlaneUnlocked_Sound.Play();
		}
	}
	void onClickPlane4UnlockButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		Debug.Log("onClickPlane4UnlockButton");
		// Same flow again, with 20000 as threshold and deduction.
		if (playerData.totalScore.coins < 20000)
		{
			notEnoughCoinsWindow.SetActive(true);
			UIEventListener.Get(buttonOk).onClick -= onClickOkButton;
			UIEventListener.Get(buttonOk).onClick += onClickOkButton;
		}
		else
		{
			buttonPlane4_unLock.SetActive(false);
			lockBigImage.SetActive(false);
			buttonFly.SetActive(true);
			
			playerData.plane4_Unlocked = 1;
			playerData.updatePlaneUnlockStates();
			
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_4;
			playerData.updateCurrentPlane();
			playerData.totalScore.coins -= 20000;
			playerData.updateTotalCoins();
			
			newPlaneUnlocked_Sound.gameObject.SetActive(true);
			newPlaneUnlocked_Sound.Play();
		}
	}
	void onClickPlane5UnlockButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		Debug.Log("onClickPlane5UnlockButton");
		// Same flow again, with 25000 as threshold and deduction.
		if (playerData.totalScore.coins < 25000)
		{
			notEnoughCoinsWindow.SetActive(true);
			UIEventListener.Get(buttonOk).onClick -= onClickOkButton;
			UIEventListener.Get(buttonOk).onClick += onClickOkButton;
		}
		else
		{
			buttonPlane5_unLock.SetActive(false);
			lockBigImage.SetActive(false);
			buttonFly.SetActive(true);
			
			playerData.plane5_Unlocked = 1;
			playerData.updatePlaneUnlockStates();
			
			playerData.curPlaneType = PlayerData.Plane_Type.Plane_5;
			playerData.updateCurrentPlane();
			playerData.totalScore.coins -= 25000;
			playerData.updateTotalCoins();
			
			newPlaneUnlocked_Sound.gameObject.SetActive(true);
			newPlaneUnlocked_Sound.Play();
		}
	}
	void onClickOkButton(GameObject button)
	{
		// Only closes the message; the subscription stays and is replaced on the next failed
		// purchase.
		notEnoughCoinsWindow.SetActive(false);
	}
	
	void onClickLeftButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		// The left button moves forward through the list and wraps from 4 to 0; the right button
		// does the reverse.
		currentPlaneIndex ++;
		if (currentPlaneIndex > 4)
		{
			currentPlaneIndex = 0;
		}
		ShowNextPlane();
	}
	void onClickRightButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		currentPlaneIndex --;
		if (currentPlaneIndex < 0)
		{
			// Going back from the first plane wraps to the fifth.
			currentPlaneIndex = 4;
		}
		ShowNextPlane();
	}
	void ShowNextPlane()
	{
		// Hides every model, title, action button and the lock image first, then shows the set for
		// the current index, so for indices 0 to 4 one plane and one of fly or unlock is visible.
		plane1.SetActive(false);
		plane1_Title.SetActive(false);
		buttonFly.SetActive(false);
		plane2.SetActive(false);
		plane2_Title.SetActive(false);
		buttonPlane2_unLock.SetActive(false);
		plane3.SetActive(false);
		plane3_Title.SetActive(false);
		buttonPlane3_unLock.SetActive(false);
		plane4.SetActive(false);
		plane4_Title.SetActive(false);
		buttonPlane4_unLock.SetActive(false);
		plane5.SetActive(false);
		plane5_Title.SetActive(false);
		buttonPlane5_unLock.SetActive(false);
		lockBigImage.SetActive(false);
		
		
		// This local shadows the field, fetching the instance again.
		PlayerData playerData = PlayerData.GetInstance();
		
		if (currentPlaneIndex == 0)
		{
			plane1.SetActive(true);
			plane1_Title.SetActive(true);
			// Plane 1 has no unlock flag and always shows the fly button.
			buttonFly.SetActive(true);
		}
		else if (currentPlaneIndex == 1)
		{
			plane2.SetActive(true);
			plane2_Title.SetActive(true);
			// A flag of 0 means locked and shows the unlock button with the lock image; any other
			// value shows the fly button.
			if (playerData.plane2_Unlocked == 0)
			{
				buttonPlane2_unLock.SetActive(true);
				lockBigImage.SetActive(true);
			}
			else
			{
				buttonFly.SetActive(true);
			}
		}
		else if (currentPlaneIndex == 2)
		{
			plane3.SetActive(true);
			plane3_Title.SetActive(true);
			if (playerData.plane3_Unlocked == 0)
			{
				buttonPlane3_unLock.SetActive(true);
				lockBigImage.SetActive(true);
			}
			else
			{
				buttonFly.SetActive(true);
			}
		}
		else if (currentPlaneIndex == 3)
		{
			plane4.SetActive(true);
			plane4_Title.SetActive(true);
			if (playerData.plane4_Unlocked == 0)
			{
				buttonPlane4_unLock.SetActive(true);
				lockBigImage.SetActive(true);
			}
			else
			{
				buttonFly.SetActive(true);
			}
		}
		else if (currentPlaneIndex == 4)
		{
			plane5.SetActive(true);
			plane5_Title.SetActive(true);
			if (playerData.plane5_Unlocked == 0)
			{
				buttonPlane5_unLock.SetActive(true);
				lockBigImage.SetActive(true);
			}
			else
			{
				buttonFly.SetActive(true);
			}
		}
	}
	void onClickBackButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		// Back works only from the plane menu itself and not while the coins message is open.
		if (menuChangePlaneWindow.activeSelf == false)
			return;
		
		if (notEnoughCoinsWindow.activeSelf == true)
		   return;
		
		backWindow.SetActive(true);
		// Deactivating this object also stops its Update calls, so the Android back key is ignored
		// until it is reactivated.
		this.gameObject.SetActive(false);
	}
	void onClickFreeGiftsButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		if (notEnoughCoinsWindow.activeSelf == true)
			return;
		
		if (menuChangePlaneWindow.activeSelf == false)
			return;
		
		// Swaps the plane menu for the gifts window; because each of these handlers requires the
		// plane menu to be active, one sub-window cannot open another.
		menuChangePlaneWindow.SetActive(false);
		freeGiftsWindow.SetActive(true);
	}
	void onClickStatsButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		if (notEnoughCoinsWindow.activeSelf == true)
		  return;
		
		if (menuChangePlaneWindow.activeSelf == false)
			return;
		
		menuChangePlaneWindow.SetActive(false);
		// Same swap as the gifts button, for the stats window.
		statsWindow.SetActive(true);
		
	}
	void onClickMoreGamesButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		if (notEnoughCoinsWindow.activeSelf == true)
			return;
		
		if (menuChangePlaneWindow.activeSelf == false)
			return;
	}
	void onClickSettingsButton(GameObject button)
	{
		if (loadingWindow.activeSelf == true)
			return;
		
		if (notEnoughCoinsWindow.activeSelf == true)
			return;
		
		if (menuChangePlaneWindow.activeSelf == false)
			return;
		
		menuChangePlaneWindow.SetActive(false);
		// Same swap again, for the settings window.
		settingsWindow.SetActive(true);
	}
	// Update is called once per frame
	void Update () {
		
		// Reread every frame so any change to the coin total appears without an explicit refresh.
		totalCoins.text = "" + PlayerData.GetInstance().totalScore.coins;
		
		// The hardware back key is checked only on Android, with the same checks as
		// onClickBackButton and the backWindow reference.
		if(Application.platform == RuntimePlatform.Android)
		{
		    if(Input.GetKeyDown(KeyCode.Escape))
			{
			    if (menuChangePlaneWindow.activeSelf == true && loadingWindow.activeSelf == false && notEnoughCoinsWindow.activeSelf == false)
				{
					// click back button - show the back window
					if (backWindow != null)
					{
						backWindow.SetActive(true);
						this.gameObject.SetActive(false);
					}
				}
			}
		}
		
	}
}
