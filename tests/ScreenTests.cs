/*
 * Exercises the game's screens end to end through the inherited Game helpers. Save seeds a stored
 * preference before Start launches the game, optionally as a given platform, and Run feeds timed
 * clicks, keys, waits and steering input. Assertions then read which objects are active, their
 * text, the Data player state, PlayerPrefs and the Output log of platform calls. Several tests
 * call Start again to check what survives a relaunch, and the Crash helper ends a race so that
 * score board tests share one path to the score screen.
 */
using UnityEngine;
using Xunit;

/// <summary>The screens: start, main screen, plane menu, free gifts, score board, saved progress.</summary>
public class ScreenTests : Game
{
	[Fact]
	public void StartShowsTheSelectedPlaneWithMusicOrAPendingScore()
	{
		// PlaneSelected is zero-based: the stored 2 shows the object named plane3.
		Save("PlaneSelected", 2);
		Start();
		Assert.True(Active("mainScreenWindow"));
		Assert.True(Active("mainScreenWindow/plane3"));
		Assert.False(Active("mainScreenWindow/plane1"));
		Assert.True(Script<AudioSource>("backgroundMusic").isPlaying);

		// With showGameScore set, the main screen hands over to the score screen after a short
		// delay, so the 0.2 second wait comes before the check.
		Data.showGameScore = true;
		Script<GameSceneManager>("GameSceneManager").ShowMainScreen();
		Run("wait 0.2");
		Assert.True(Active("scoreScreenWindow"));
		Assert.False(Active("mainScreenWindow"));
	}

	[Fact]
	public void FlyShowsLoadingAndStartsTheRaceFiveSecondsLater()
	{
		Start();
		Run("click buttonFly");
		Assert.True(Active("loadingWindow"));
		Assert.Contains("playing clip Take 001 at speed 3", Commands.Show("loadingFbx"));
		Assert.False(Active("buttonMenu"));
		// The waits of 4.8 and then 0.3 seconds bracket the five second delay before the race
		// scene appears.
		Run("wait 4.8");
		Assert.False(Active("sceneFly"));
		Run("wait 0.3");
		Assert.True(Active("sceneFly"));
		Assert.Null(Obj("mainScreen(Clone)"));
	}

	[Fact]
	public void ShareOpensTheExitDialogThatBlocksFlyAndMenu()
	{
		Start();
		Run("click buttonShare");
		Assert.True(Active("appExitWindow"));
		Assert.True(Active("buttonRateApp"));
		// With the exit dialog open, a Fly click followed by a wait longer than the race delay
		// must start nothing.
		Run("click buttonFly", "wait 5.5");
		Assert.False(Active("loadingWindow"));
		Assert.False(Active("sceneFly"));
		Run("click buttonNo");
		Assert.False(Active("appExitWindow"));
		Assert.True(Active("buttonMenu"));
		Run("click buttonMenu");
		Assert.True(Active("menuWindow"));
		Run("click menuWindow/buttonBack", "click buttonShare", "click buttonYes");
		// Splitting the log on the call and subtracting one counts its occurrences, so quit must
		// be logged once, not on the earlier No.
		Assert.Equal(1, Output.Split("Application.Quit").Length - 1);
	}

	[Fact]
	public void PhoneBackOpensTheExitDialogAndRateAppCallsTheActivity()
	{
		// On Android, Escape acts as the phone's back key and the Share button is hidden.
		Start(RuntimePlatform.Android);
		Run("key Escape");
		Assert.True(Active("appExitWindow"));
		Assert.False(Active("buttonShare"));
		Run("click buttonNo", "key Escape", "click buttonRateApp");
		Assert.Equal(1, Output.Split("currentActivity.openRateApp()").Length - 1);
		Assert.True(Application.quitRequested);

		// On the score screen, Escape goes back to the main screen instead of opening the exit
		// dialog.
		Start(RuntimePlatform.Android);
		Data.showGameScore = true;
		Script<GameSceneManager>("GameSceneManager").ShowMainScreen();
		Run("wait 0.2", "key Escape");
		Assert.False(Active("scoreScreenWindow"));
		Assert.True(Active("mainScreenWindow"));
		Assert.False(Active("appExitWindow"));
	}

	[Fact]
	public void TheFiftiethLaunchAsksForARatingUntilAnswered()
	{
		// Each Start raises GameLaunches by one: 48 becomes 49 here with no prompt, and 50 on the
		// next Start, which shows the rating window.
		Save("GameLaunches", 48);
		Start();
		Assert.False(Active("askForRatingWindow"));
		Start(RuntimePlatform.Android);
		Assert.Equal(50, Data.gameLaunches);
		Assert.True(Active("askForRatingWindow"));
		// While the rating window is open, the menu button does nothing.
		Run("click buttonMenu");
		Assert.False(Active("menuWindow"));
		Run("click buttonRateApp2");
		Assert.Contains("openRateApp", Output);
		Assert.False(Active("askForRatingWindow"));

		Start();
		Assert.False(Active("askForRatingWindow"));
		// A stored AskForRating of 0 after an answer keeps the next launch, the 51st, from asking
		// again.
		Assert.Equal(0, PlayerPrefs.GetInt("AskForRating"));
	}

	[Fact]
	public void NoThanksSavesTheAnswer()
	{
		// 49 becomes 50 on this Start, so the rating window is open for the No Thanks click.
		Save("GameLaunches", 49);
		Start();
		Run("click buttonNoThanks");
		Assert.False(Active("askForRatingWindow"));
		Assert.Equal(0, PlayerPrefs.GetInt("AskForRating"));
	}

	[Fact]
	public void PlaneMenuBrowsesWithWrapAroundAndShowsLocks()
	{
		Start();
		Run("click buttonMenu");
		Assert.True(Active("menuChangePlaneWindow/plane1"));
		Assert.True(Active("menuChangePlaneWindow/buttonFly"));
		// There are five planes and Left steps forward: plane1 to plane2, then four more Lefts
		// wrap back to plane1, and Right from plane1 wraps to plane5.
		Run("click buttonLeft");
		Assert.True(Active("menuChangePlaneWindow/plane2"));
		// A locked plane shows its unlock button and the big lock image and hides Fly.
		Assert.True(Active("buttonPlane2_unLock"));
		Assert.True(Active("lockBigImage"));
		Assert.False(Active("menuChangePlaneWindow/buttonFly"));
		Run("click buttonLeft", "click buttonLeft", "click buttonLeft", "click buttonLeft");
		Assert.True(Active("menuChangePlaneWindow/plane1"));
		Run("click buttonRight");
		Assert.True(Active("menuChangePlaneWindow/plane5"));
		Assert.True(Active("buttonPlane5_unLock"));
	}

	[Fact]
	public void UnlockingTakesTheCoinsOrSaysThereAreNotEnough()
	{
		// 24999 coins is too few for plane 5 but enough for plane 4, which leaves 24999 − 20000 =
		// 4999.
		Save("TotalScoreCoins", 24999);
		Start();
		Run("click buttonMenu", "click buttonRight", "click buttonPlane5_unLock");
		Assert.True(Active("notEnoughCoinsWindow"));
		// Back is ignored while the not-enough-coins window is open; only Ok closes it.
		Run("click menuWindow/buttonBack");
		Assert.True(Active("menuWindow"));
		Run("click buttonOk");
		Assert.False(Active("notEnoughCoinsWindow"));

		Run("click buttonRight", "click buttonPlane4_unLock");
		Assert.False(Active("buttonPlane4_unLock"));
		Assert.False(Active("lockBigImage"));
		Assert.True(Active("menuChangePlaneWindow/buttonFly"));
		Assert.True(Script<AudioSource>("newPlaneUnlocked_Sound").isPlaying);
		Assert.Equal("4999", Text("menuChangePlaneWindow/totalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Plane4_Unlocked"));
		Assert.Equal(4999, PlayerPrefs.GetInt("TotalScoreCoins"));
		// Unlocking also selects the plane; the stored 3 is zero-based plane 4.
		Assert.Equal(3, PlayerPrefs.GetInt("PlaneSelected"));
	}

	[Fact]
	public void MenuFlySavesThePlaneAndStartsTheRaceThreeSecondsLater()
	{
		Save("Plane3_Unlocked", 1);
		Start();
		// Two Lefts from plane1 reach the unlocked plane3, stored as 2.
		Run("click buttonMenu", "click buttonLeft", "click buttonLeft", "click menuChangePlaneWindow/buttonFly");
		Assert.Equal(2, PlayerPrefs.GetInt("PlaneSelected"));
		Assert.True(Active("menuWindow/loadingWindow"));
		// Clicks made during the three second loading are ignored: the plane view stays and free
		// gifts stays closed.
		Run("click buttonLeft", "click menuWindow/buttonBack", "click buttonFreeGifts");
		Assert.True(Active("menuChangePlaneWindow/plane3"));
		Assert.False(Active("freeGiftsWindow"));
		// The waits of 2.9 and then 0.2 seconds bracket the three second delay of a race started
		// from the menu.
		Run("wait 2.9");
		Assert.False(Active("sceneFly"));
		Run("wait 0.2");
		Assert.True(Active("sceneFly"));
		Assert.True(Active("Plane_3"));
	}

	[Fact]
	public void MenuWindowsAndBackReturnToTheMainScreen()
	{
		Start(RuntimePlatform.Android);
		Run("click buttonMenu", "click buttonStats");
		Assert.True(Active("statsWindow"));
		Assert.False(Active("menuChangePlaneWindow"));
		Run("click menuWindow/buttonBack");
		Assert.True(Active("menuWindow"));

		Start();
		Run("click buttonMenu", "click loadingSettings");
		Assert.True(Active("settingsWindow"));
		Start(RuntimePlatform.Android);
		// Escape is ignored while the not-enough-coins window is open.
		Run("click buttonMenu", "click buttonLeft", "click buttonPlane2_unLock", "key Escape");
		Assert.True(Active("notEnoughCoinsWindow"));
		// Right returns to the unlocked plane1, and Escape during loading is ignored.
		Run("click buttonOk", "click buttonRight", "click menuChangePlaneWindow/buttonFly", "key Escape");
		Assert.True(Active("menuWindow/loadingWindow"));
		Assert.False(Active("mainScreenWindow"));
		Run("wait 3");
		Assert.True(Active("sceneFly"));
		Start(RuntimePlatform.Android);
		Run("click buttonMenu", "key Escape");
		Assert.False(Active("menuWindow"));
		Assert.True(Active("mainScreenWindow"));
	}

	[Fact]
	public void FreeGiftsPayOnceAndOpenThePages()
	{
		Start();
		// Like and Follow each pay 500 coins once: 0 + 500 + 500 = 1000, and the repeated clicks
		// add nothing.
		Run("click buttonMenu", "click buttonFreeGifts");
		Assert.False(Active("fbCheck"));
		Run("click buttonLikeUs");
		Assert.True(Active("fbCheck"));
		Assert.Equal(500, Data.totalScore.coins);
		Assert.Contains("OpenURL: https://www.facebook.com/", Output);
		Run("click buttonLikeUs", "click buttonFollowUs", "click buttonFollowUs");
		Assert.Equal(1000, PlayerPrefs.GetInt("TotalScoreCoins"));
		Assert.Equal("1000", Text("freeGiftsWindow/totalCoins"));
		Run("click freeGiftsWindow/buttonBack");
		Assert.True(Active("menuChangePlaneWindow"));

		// After a relaunch both checks stay ticked, and Follow opens the page through the Android
		// activity without paying again.
		Start(RuntimePlatform.Android);
		Run("click buttonMenu", "click buttonFreeGifts");
		Assert.True(Active("fbCheck"));
		Assert.True(Active("tweetCheck"));
		Run("click buttonFollowUs");
		Assert.Contains("currentActivity.openTweetFollowPage()", Output);
		Assert.Equal(1000, Data.totalScore.coins);
	}

	/// <summary>Starts a race and steers into the right bound.</summary>
	void Crash()
	{
		// Holding full right steer for two seconds reaches the bound and kills the player. Android
		// steers by tilt and desktop by axis, and the last second lets the score screen appear.
		Fly();
		if(Application.platform == RuntimePlatform.Android)
			Run("tilt 1", "wait 2", "tilt 0");
		else
			Run("axis 1", "wait 2", "axis 0");
		Assert.True(Data.isPlayerDead);
		Run("wait 1");
	}

	[Fact]
	public void ScoreBoardShowsThisRaceTheBestAndEarlierRaces()
	{
		// The seeded earlier scores shift down one slot after this race: LastScore1 shows as
		// lastScore2 and LastScore4 as lastScore5, while the empty slot 3 stays hidden.
		Save("HighScoreScore", 90000);
		Save("LastScore1Score", 500);
		Save("LastScore4Score", 700);
		Save("PlaneSelected", 1);
		Save("Plane2_Unlocked", 1);
		Save("ShowTutorial", 1);
		Start();
		Crash();
		Assert.True(Active("scoreScreenWindow"));
		Assert.True(Active("scoreScreenWindow/plane2"));
		Assert.False(Active("scoreScreenWindow/plane1"));
		Assert.Equal("" + Data.curScore.score, Text("curScore"));
		Assert.Equal("90000", Text("highScore"));
		Assert.Equal("500", Text("lastScore2_score"));
		Assert.True(Active("lastScore5Parent"));
		Assert.False(Active("lastScore3Parent"));
		Assert.True(Active("scoreScreenWindow/buttonShare"));

		int first = Data.curScore.score;
		// Home clicked while Fly Again is loading is ignored.
		Run("click buttonFlyAgain", "click buttonHome");
		Assert.True(Active("scoreScreenWindow"));
		Assert.True(Active("scoreScreenWindow/loadingWindow/loadingFbx"));
		Run("wait 4.1");
		Assert.True(Active("sceneFly"));
		Assert.True(Active("Plane_2"));
		// The new race puts the player back at the origin and plays the start camera animation.
		Assert.Equal(Vector3.zero, Obj("player").transform.position);
		Assert.True(Active("startCameraAnimation"));
		// Steering left into the other bound ends the second race, and the first score moves into
		// slot 2.
		Run("wait 2.2", "axis -1", "wait 2", "axis 0", "wait 1");
		Assert.True(Active("scoreScreenWindow"));
		Assert.Equal("" + Data.curScore.score, Text("curScore"));
		Assert.Equal("" + first, Text("lastScore2_score"));
	}

	[Fact]
	public void ScoreBoardHomeShareAndSharingOff()
	{
		Save("ShowTutorial", 1);
		Start(RuntimePlatform.Android);
		Crash();
		Run("click scoreScreenWindow/buttonShare");
		Assert.Contains("currentActivity.shareScoreOnFB()", Output);
		// Home clears showGameScore so that the main screen shows instead of the score board.
		Run("click buttonHome");
		Assert.True(Active("mainScreenWindow"));
		Assert.False(Data.showGameScore);

		Start();
		// With sharing off, the share button is hidden and Home moves to the reference label's
		// position.
		Data.showShareButton = false;
		Crash();
		Assert.True(Active("scoreScreenWindow"));
		Assert.False(Active("scoreScreenWindow/buttonShare"));
		Assert.Equal(Obj("invisibleReferenceLabel").transform.position, Obj("buttonHome").transform.position);
	}

	[Fact]
	public void ProgressIsThereAgainOnTheNextRun()
	{
		// 10500 coins plus the 500 for Like, minus plane 2's price of 10000, leaves 1000 before
		// the race's own coins are added.
		Save("TotalScoreCoins", 10500);
		Start();
		Run("click buttonMenu", "click buttonFreeGifts", "click buttonLikeUs", "click freeGiftsWindow/buttonBack");
		Run("click buttonLeft", "click buttonPlane2_unLock", "click menuChangePlaneWindow/buttonFly", "wait 3.5");
		Run("wait 7", "axis -1", "wait 2", "axis 0", "wait 1");
		int score = Data.curScore.score, coins = Data.curScore.coins;
		Assert.True(score > 0);

		// The relaunch reloads coins, unlocks, the Like, the selected plane and the high score
		// from what the first run saved.
		Start();
		Assert.Equal(3, Data.gameLaunches);
		Assert.Equal(1000 + coins, Data.totalScore.coins);
		Assert.Equal(1, Data.plane2_Unlocked);
		Assert.Equal(1, Data.facebookLiked);
		Assert.Equal(PlayerData.Plane_Type.Plane_2, Data.curPlaneType);
		Assert.Equal(score, Data.highScore.score);
		Assert.True(Active("mainScreenWindow/plane2"));
		Run("click buttonMenu", "click buttonFreeGifts");
		Assert.True(Active("fbCheck"));
	}
}
