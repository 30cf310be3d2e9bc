/*
 * Builds the main screen as one root object and returns it without activating anything further, so
 * the caller can hold it as a template. Build makes the main window first, because the menu and
 * the score board take it as the window they return to. Each window then gets its handler
 * component, whose fields are filled with the child objects it drives. Dialogs, the menu, the
 * score board and every loading window start inactive. Loading and Planes make the parts that
 * several windows repeat, so each window gets its own separate loading window and its own five
 * plane placeholders.
 */
using UnityEngine;
using static Kit;

/// <summary>The main screen template that GameSceneManager instantiates: the main window, its
/// dialogs, the plane menu with free gifts, and the score board.</summary>
static class MainScreenScene
{
	/// <summary>
	/// Makes an inactive loading window under parent and also hands back its animated model through
	/// loadingFbx, since each handler stores both; it runs once per handler, so the three screens
	/// never share one.
	/// </summary>
	static GameObject Loading(GameObject parent, out GameObject loadingFbx)
	{
		GameObject window = Obj("loadingWindow", parent, active: false);
		loadingFbx = Obj("loadingFbx", window);
		Animation clip = Clips(loadingFbx, 2f, "Take 001");
		clip.playAutomatically = true;
		// The single clip starts on its own whenever the window is shown and loops, so it keeps
		// running for as long as the window stays up.
		clip["Take 001"].wrapMode = WrapMode.Loop;
		GameObject image = Obj("loadingImage", window);
		Art(image);
		ImageLooper looper = image.AddComponent<ImageLooper>();
		looper.mImageSet = new Texture[] { new Texture("loading_1"), new Texture("loading_2"), new Texture("loading_3") };
		return window;
	}

	static GameObject[] Planes(GameObject parent)
	{
		// Element i is named "plane" + (i + 1), so index 0 is plane1; callers copy the array into
		// their plane1 to plane5 fields in that order.
		GameObject[] planes = new GameObject[5];
		for(int i = 0; i < 5; i++)
			planes[i] = Obj("plane" + (i + 1), parent, active: false);
		return planes;
	}

	public static GameObject Build()
	{
		GameObject root = Obj("mainScreen", null);
		MainScreenGUIHandler main = root.AddComponent<MainScreenGUIHandler>();

		GameObject mainWindow = Obj("mainScreenWindow", root);
		main.mainScreenWindow = mainWindow;
		main.buttonFly = Obj("buttonFly", mainWindow);
		main.buttonMenu = Obj("buttonMenu", mainWindow);
		main.buttonShare = Obj("buttonShare", mainWindow);
		GameObject[] planes = Planes(mainWindow);
		main.plane1 = planes[0]; main.plane2 = planes[1]; main.plane3 = planes[2]; main.plane4 = planes[3]; main.plane5 = planes[4];
		// The out argument writes straight into the handler's loadingFbx field, while the returned
		// window goes to loadingWindow.
		main.loadingWindow = Loading(root, out main.loadingFbx);

		// The exit dialog starts hidden; Yes and No sit at x -100 and 100 either side of the
		// middle, with the rating button 80 below them.
		main.appExitWindow = Obj("appExitWindow", root, active: false);
		main.buttonYes = Obj("buttonYes", main.appExitWindow, -100, 0, 0);
		main.buttonNo = Obj("buttonNo", main.appExitWindow, 100, 0, 0);
		main.buttonRateApp = Obj("buttonRateApp", main.appExitWindow, 0, -80, 0);
		main.askForRatingWindow = Obj("askForRatingWindow", root, active: false);
		main.buttonRateApp2 = Obj("buttonRateApp2", main.askForRatingWindow);
		main.buttonNoThanks = Obj("buttonNoThanks", main.askForRatingWindow);

		// Both come after mainWindow exists, since the menu keeps it as backWindow and the score
		// board as homeScreenWindow; they hang off root rather than mainWindow, so hiding the main
		// window does not hide them.
		main.menuWindow = BuildMenu(root, mainWindow);
		main.scoreScreenWindow = BuildScoreBoard(root, mainWindow);
		return root;
	}

	static GameObject BuildMenu(GameObject root, GameObject mainWindow)
	{
		// The menu window starts inactive; children made active under it, such as the plane
		// browser, appear as soon as it is switched on.
		GameObject window = Obj("menuWindow", root, active: false);
		MenuUIHandler menu = window.AddComponent<MenuUIHandler>();
		menu.backWindow = mainWindow;

		// The plane browser is both the menu's first panel and the window the free-gifts screen
		// goes back to.
		GameObject browser = Obj("menuChangePlaneWindow", window);
		menu.menuChangePlaneWindow = browser;
		menu.buttonBack = Obj("buttonBack", browser);
		menu.buttonFreeGifts = Obj("buttonFreeGifts", browser);
		menu.buttonStats = Obj("buttonStats", browser);
		menu.loadingMoreGames = Obj("loadingMoreGames", browser);
		menu.loadingSettings = Obj("loadingSettings", browser);
		menu.buttonLeft = Obj("buttonLeft", browser);
		menu.buttonRight = Obj("buttonRight", browser);
		GameObject[] planes = Planes(browser);
		menu.plane1 = planes[0]; menu.plane2 = planes[1]; menu.plane3 = planes[2]; menu.plane4 = planes[3]; menu.plane5 = planes[4];
		menu.plane1_Title = Obj("plane1_Title", browser);
		menu.plane2_Title = Obj("plane2_Title", browser);
		menu.plane3_Title = Obj("plane3_Title", browser);
		menu.plane4_Title = Obj("plane4_Title", browser);
		menu.plane5_Title = Obj("plane5_Title", browser);
		menu.buttonFly = Obj("buttonFly", browser);
		// Unlock buttons exist for planes 2 to 5 only; plane 1 gets none.
		menu.buttonPlane2_unLock = Obj("buttonPlane2_unLock", browser);
		menu.buttonPlane3_unLock = Obj("buttonPlane3_unLock", browser);
		menu.buttonPlane4_unLock = Obj("buttonPlane4_unLock", browser);
		menu.buttonPlane5_unLock = Obj("buttonPlane5_unLock", browser);
		menu.lockBigImage = Obj("lockBigImage", browser);
		menu.totalCoins = Label(Obj("totalCoins", browser));

		menu.freeGiftsWindow = BuildFreeGifts(window, browser);
		menu.statsWindow = Obj("statsWindow", window, active: false);
		menu.moreGamesWindow = Obj("moreGamesWindow", window, active: false);
		menu.settingsWindow = Obj("settingsWindow", window, active: false);
		menu.notEnoughCoinsWindow = Obj("notEnoughCoinsWindow", window, active: false);
		menu.buttonOk = Obj("buttonOk", menu.notEnoughCoinsWindow);
		// The menu's own loading window, separate from the main screen's and the score board's.
		menu.loadingWindow = Loading(window, out menu.loadingFbx);
		// The unlock sound's object starts inactive, with a two-second clip.
		menu.newPlaneUnlocked_Sound = Sound(Obj("newPlaneUnlocked_Sound", window, active: false), "new_plane_unlocked", 2f);
		return window;
	}

	static GameObject BuildFreeGifts(GameObject menuWindow, GameObject browser)
	{
		GameObject window = Obj("freeGiftsWindow", menuWindow, active: false);
		FreeGiftsUI gifts = window.AddComponent<FreeGiftsUI>();
		// thisWindow points back at the gifts window itself, and backWindow at the browser it was
		// opened from.
		gifts.thisWindow = window;
		gifts.backWindow = browser;
		gifts.buttonLikeUs = Obj("buttonLikeUs", window);
		gifts.buttonFollowUs = Obj("buttonFollowUs", window);
		gifts.buttonBack = Obj("buttonBack", window);
		gifts.fbCheck = Obj("fbCheck", window);
		gifts.tweetCheck = Obj("tweetCheck", window);
		// The like and follow dialogs start hidden inside the gifts window, each with an accept
		// button and a no-thanks button.
		gifts.fbLikePageDialog = Obj("fbLikePageDialog", window, active: false);
		gifts.buttonFBLike = Obj("buttonFBLike", gifts.fbLikePageDialog);
		gifts.buttonNoThanksFB = Obj("buttonNoThanksFB", gifts.fbLikePageDialog);
		gifts.tweetPageDialog = Obj("tweetPageDialog", window, active: false);
		gifts.buttonTweetFollowPage = Obj("buttonTweetFollowPage", gifts.tweetPageDialog);
		gifts.buttonNoThanksTweet = Obj("buttonNoThanksTweet", gifts.tweetPageDialog);
		gifts.totalCoins = Label(Obj("totalCoins", window));
		return window;
	}

	/// <summary>
	/// One named child carrying a label, returned as the label, which is the type the score board's
	/// fields hold.
	/// </summary>
	static UILabel Row(GameObject parent, string name) { return Label(Obj(name, parent)); }

	static GameObject BuildScoreBoard(GameObject root, GameObject mainWindow)
	{
		GameObject window = Obj("scoreScreenWindow", root, active: false);
		// GameOver fills the score labels, and GameOverGUIHandler, added below to this same
		// window, handles its buttons.
		GameOver board = window.AddComponent<GameOver>();
		GameObject[] planes = Planes(window);
		board.plane1 = planes[0]; board.plane2 = planes[1]; board.plane3 = planes[2]; board.plane4 = planes[3]; board.plane5 = planes[4];
		board.curScore = Row(window, "curScore");
		board.curDistance = Row(window, "curDistance");
		board.curCoins = Row(window, "curCoins");
		board.curBonus = Row(window, "curBonus");
		board.highScore = Row(window, "highScore");
		board.highDistance = Row(window, "highDistance");
		board.highCoins = Row(window, "highCoins");
		board.highBonus = Row(window, "highBonus");
		board.totalCoins = Row(window, "totalCoins");
		// Both arrays are sized 7 so that slot n holds the parts for "lastScore" + n; slots 0 and
		// 1 stay null and are never read. Columns are 0 score, 1 distance, 2 coins, 3 bonus: n = 4
		// makes lastScore4Parent, with lastScore4_coins at rows[4, 2].
		GameObject[] parents = new GameObject[7];
		UILabel[,] rows = new UILabel[7, 4];
		for(int n = 2; n <= 6; n++) {
			parents[n] = Obj("lastScore" + n + "Parent", window);
			rows[n, 0] = Row(parents[n], "lastScore" + n + "_score");
			rows[n, 1] = Row(parents[n], "lastScore" + n + "_distance");
			rows[n, 2] = Row(parents[n], "lastScore" + n + "_coins");
			rows[n, 3] = Row(parents[n], "lastScore" + n + "_bonus");
		}
		// Each of these lines copies one past entry, numbers 2 to 6, out of the arrays into the
		// board's fields.
		board.lastScore2Parent = parents[2]; board.lastScore2_score = rows[2, 0]; board.lastScore2_distance = rows[2, 1]; board.lastScore2_coins = rows[2, 2]; board.lastScore2_bonus = rows[2, 3];
		board.lastScore3Parent = parents[3]; board.lastScore3_score = rows[3, 0]; board.lastScore3_distance = rows[3, 1]; board.lastScore3_coins = rows[3, 2]; board.lastScore3_bonus = rows[3, 3];
		board.lastScore4Parent = parents[4]; board.lastScore4_score = rows[4, 0]; board.lastScore4_distance = rows[4, 1]; board.lastScore4_coins = rows[4, 2]; board.lastScore4_bonus = rows[4, 3];
		board.lastScore5Parent = parents[5]; board.lastScore5_score = rows[5, 0]; board.lastScore5_distance = rows[5, 1]; board.lastScore5_coins = rows[5, 2]; board.lastScore5_bonus = rows[5, 3];
		board.lastScore6Parent = parents[6]; board.lastScore6_score = rows[6, 0]; board.lastScore6_distance = rows[6, 1]; board.lastScore6_coins = rows[6, 2]; board.lastScore6_bonus = rows[6, 3];

		GameOverGUIHandler buttons = window.AddComponent<GameOverGUIHandler>();
		// The three buttons share the row at y -200, at x -100, 0 and 100.
		buttons.buttonHome = Obj("buttonHome", window, -100, -200, 0);
		buttons.buttonFlyAgain = Obj("buttonFlyAgain", window, 0, -200, 0);
		buttons.buttonShare = Obj("buttonShare", window, 100, -200, 0);
		buttons.invisibleReferenceLabel = Obj("invisibleReferenceLabel", window, 50, -200, 0);
		buttons.loadingWindow = Loading(window, out buttons.loadingFbx);
		// homeScreenWindow is the shared main window made in Build, not a copy.
		buttons.homeScreenWindow = mainWindow;
		buttons.thisWindow = window;
		return window;
	}
}
