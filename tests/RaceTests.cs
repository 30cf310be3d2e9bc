/*
 * Drives whole races through the scene with text commands and checks what the game does: the
 * intro, steering, the course that spawns and removes pieces, the tutorial, speed tiers, coins,
 * each power-up and autopilot, shooting, crashes, pause, sound volumes and ads. Race saves the
 * tutorial as done, builds the scene, flies in and waits 2 s so obstacles count. Tests then place
 * course pieces from Resources relative to the plane with Ahead and advance time with "wait".
 * Course checks compare the active objects tagged MyPrefab_ParentSet before and after frames to
 * find what the course has just added.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The race: start, flying, the course, coins, power-ups, autopilot, shooting, crash,
/// pause, sound and ads.</summary>
public class RaceTests : Game
{
	/// <summary>
	/// A plain Pandora piece whose rock and coins the tests fly into.
	/// </summary>
	const string Plain = "p_Pandora_Set/p_pandora_1";
	/// <summary>
	/// A power set holding the shield, magnet and nitrox pickups. PickUp leaves just one of them
	/// active.
	/// </summary>
	const string Power = "p_Pandora_Set/PowerSet/p_power_1";

	Vector3 At { get { return Obj("player").transform.position; } }

	void Race(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
	{
		// With the tutorial marked done, the race starts on the normal course instead of the
		// tutorial pieces.
		Save("ShowTutorial", 1);
		Start(platform);
		Fly();
		// Obstacles count only after the first 10 m.
		Run("wait 2");
	}

	[Fact]
	public void TheRaceStartsWithTheChosenPlaneAndFliesAfterTheIntro()
	{
		// Saved plane 3 shows the Plane_4 model, and saved theme 1 shows the pillar waterfall
		// instead of Pandora's.
		Save("PlaneSelected", 3);
		Save("GameTheme", 1);
		Start();
		Run("click buttonFly", "wait 5.1");
		Assert.True(Active("Plane_4"));
		Assert.False(Active("Plane_1"));
		Assert.True(Active("pillar_waterfall"));
		Assert.False(Active("pandora_waterfall"));
		Assert.True(Active("startCameraAnimation"));
		Vector3 camera = Obj("introCamera").transform.position;
		// The intro camera moves for 2 s while the plane waits at z 0. About 2.2 s in the flight
		// has started, and one second later z is between 110 and 160.
		Run("wait 1");
		Assert.NotEqual(camera, Obj("introCamera").transform.position);
		Assert.False(Plane.mStartFly);
		Assert.Equal(0f, At.z);
		Run("wait 1.2");
		Assert.True(Plane.mStartFly);
		Assert.False(Active("startCameraAnimation"));
		Assert.False(Active("startWaterFallMountain"));
		Run("wait 1");
		Assert.InRange(At.z, 110f, 160f);
	}

	[Fact]
	public void TheAxisSteersAndTheArrowsClimbAndDive()
	{
		Race();
		// Pressing left on the axis for 0.3 s moves the plane past x = -5. UpArrow climbs to about
		// 19–20 m in 2 s with the wing clip and sound, and DownArrow dives back near 0.
		Run("axis -1", "wait 0.3", "axis 0");
		Assert.True(At.x < -5f);
		Animation wings = Obj("Plane_1/planeObject").animation;
		Run("key UpArrow");
		Assert.True(wings.IsPlaying("wings_up"));
		Assert.True(Script<AudioSource>("planeDownUpSound").isPlaying);
		Run("wait 2");
		Assert.InRange(At.y, 19f, 20f);
		Run("key DownArrow");
		Assert.True(wings.IsPlaying("wings_down"));
		Run("wait 2");
		Assert.InRange(At.y, 0f, 0.5f);
		// Holding left for a full second takes the plane to the side bound, which ends the race.
		Run("axis -1", "wait 1");
		Assert.True(Data.isPlayerDead);
	}

	[Fact]
	public void OnAPhoneTiltSteersAndSwipesClimbAndDive()
	{
		// On Android a positive tilt steers right, and swipes stand in for the arrow keys.
		Race(RuntimePlatform.Android);
		Run("tilt 0.5", "wait 0.3", "tilt 0");
		Assert.True(At.x > 5f);
		Run("swipe up", "wait 2");
		Assert.InRange(At.y, 19f, 20f);
		Run("swipe down", "wait 2");
		Assert.InRange(At.y, 0f, 0.5f);
	}

	/// <summary>
	/// Only active parents of course pieces count, so destroyed or pooled pieces are left out.
	/// </summary>
	static GameObject[] Pieces()
	{
		return Engine.Objects().Where(go => go.activeInHierarchy && go.CompareTag("MyPrefab_ParentSet")).ToArray();
	}

	[Fact]
	public void TheCourseSpawnsAheadRemovesBehindAndShrinksItsGaps()
	{
		// After 20 s of racing exactly six pieces are live. None was placed more than 500 m
		// behind, and at least one lies over 200 m ahead. Hills and water sources spawn alongside
		// the course.
		Race();
		Run("wait 20");
		GameObject[] pieces = Pieces();
		Assert.Equal(6, pieces.Length);
		Assert.All(pieces, p => Assert.True(p.GetComponent<MyPrefab>().zPosOfMyPlacement >= At.z - 500f));
		Assert.Contains(pieces, p => p.transform.position.z > At.z + 200f);
		Assert.InRange(Count("leftHillPandora(Clone)"), 1, 6);
		Assert.InRange(Count("rightHillPandora(Clone)"), 1, 6);
		Assert.InRange(Count("waterSource(Clone)"), 1, 10);
		Assert.Contains(Engine.Objects(), go => go.name == "waterSource(Clone)" && go.transform.position.z > At.z + 300f);
		// Early on, the next piece starts 200 m after the previous one's placement point, compared
		// to one decimal.
		Assert.Equal(200f, pieces[1].transform.position.z - pieces[0].GetComponent<MyPrefab>().zPosOfMyPlacement, 1);

		// Above 50 the 100 m marks ask for no power sets of their own.
		Data.powerRemainingTimer = 1000f;
		// At 1900 m with a tunnel requested, the next piece is a tunnel and the gap has shrunk to
		// 40 m.
		Data.curDistanceCounter = 1900f;
		Data.addTunnelOnLevelChange = true;
		Assert.StartsWith("p_tunnel_", NextPiece());
		pieces = Pieces();
		Assert.Equal(40f, pieces[5].transform.position.z - pieces[4].GetComponent<MyPrefab>().zPosOfMyPlacement, 1);
		// Power requests give two autopilot sets to one power set, in turn.
		string[] powerSets = new string[3];
		// The request flag is set before each of three pieces, and the answers alternate in a 2 :
		// 1 ratio of autopilot to power sets.
		for(int i = 0; i < 3; i++) {
			Data.addPowerUpObstacles = true;
			powerSets[i] = NextPiece();
		}
		Assert.Equal(2, powerSets.Count(n => n.StartsWith("p_auto_")));
		Assert.Equal(1, powerSets.Count(n => n.StartsWith("p_power_")));
		// A pending difficulty request turns the next piece into a Pandora difficulty set.
		Data.showDifficultySet = 1;
		Assert.StartsWith("p_pandora_d_", NextPiece());
		// Up to 6 changes of level the first half of a set is picked, from 8 on the second half.
		Assert.Equal(new[] { "p_pandora_1(Clone)", "p_pandora_2(Clone)" }, PlainPieces(10));
		// At levelChanger 8 only the plain pieces 3 and 4 appear among the next ten.
		Data.levelChanger = 8;
		Assert.Equal(new[] { "p_pandora_3(Clone)", "p_pandora_4(Clone)" }, PlainPieces(10));
		Data.gameTheme = PlayerData.Game_Theme.Theme_Pillars;
		Assert.StartsWith("p_pillar_", NextPiece());
	}

	/// <summary>The plain pieces among the next ones the course adds, each name once.</summary>
	string[] PlainPieces(int count)
	{
		// Draws count pieces, keeps the plain Pandora ones without the "_d_" difficulty marker,
		// and returns each name once, sorted, so the order they came in does not matter.
		return Enumerable.Range(0, count).Select(i => NextPiece()).Where(n => !n.Contains("_d_") && n.StartsWith("p_pandora_")).Distinct().OrderBy(n => n).ToArray();
	}

	/// <summary>Runs frames until the course adds a piece, and names it.</summary>
	string NextPiece()
	{
		GameObject[] before = Pieces();
		// Tries at most 600 frames of 0.016 s, about 9.6 s, and returns null if nothing new
		// appears.
		for(int i = 0; i < 600; i++) {
			Run("wait 0.016");
			GameObject added = Pieces().FirstOrDefault(p => !before.Contains(p));
			if(added != null)
				return added.name;
		}
		return null;
	}

	[Fact]
	public void TheFirstRaceIsTheTutorialWhoseLastColliderEndsIt()
	{
		// A new save starts with showTutorial 0, so this first race runs the three tutorial pieces
		// in order. The second text replaces the first, and after about 10 s of flight the flag is
		// set to 1 and saved, with Pandora pieces following.
		Start();
		Assert.Equal(0, Data.showTutorial);
		Fly();
		Run("wait 4.5");
		Assert.Equal(new[] { "p_tutorial_0(Clone)", "p_tutorial_1(Clone)", "p_tutorial_2(Clone)" }, Pieces().Select(p => p.name).ToArray());
		Assert.True(Active("tutorialText0"));
		Run("wait 3.2");
		Assert.False(Active("tutorialText0"));
		Assert.True(Active("tutorialText1"));
		Run("wait 2.5");
		Assert.Equal(1, Data.showTutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowTutorial"));
		Run("wait 3");
		Assert.Contains(Pieces(), p => p.name.StartsWith("p_pandora_"));
	}

	[Fact]
	public void EveryHundredMetresTheSpeedRisesAndTheThemeAndLevelChange()
	{
		// With no input, the plane survives 240 s. Speed goes from 22 to 24 by about 60 s and to
		// 28 by the end, by which time the theme is pillars and the Pandora level is Medium.
		Race();
		Assert.Equal(22f, Data.regularSpeed);
		Run("wait 20.5");
		Assert.Equal(1, Data.levelChanger);
		Run("wait 40");
		Assert.Equal(24f, Data.regularSpeed);
		Run("wait 180");
		Assert.False(Data.isPlayerDead);
		Assert.Equal(28f, Data.regularSpeed);
		Assert.Equal(PlayerData.Game_Theme.Theme_Pillars, Data.gameTheme);
		Assert.Equal(PlayerData.Game_Level.Level_Medium, Data.pandoraLevel);
	}

	[Fact]
	public void CoinsCountWithSoundAndEffectAndNearCoinsAreDrawnIn()
	{
		Race();
		// A coin close to the plane is drawn in and scaled to 3. It counts at once with one hit
		// effect and one sound, and half a second later three coins are in.
		GameObject piece = Ahead(Plain, 3, -10);
		CoinRotation near = piece.GetComponentsInChildren(typeof(CoinRotation))[0] as CoinRotation;
		Run("wait 0.15");
		Assert.True(near.normalAttractionTowardsPlayer);
		Assert.Equal(3f, near.transform.localScale.x);
		Assert.Equal(1, Data.curScore.coins);
		Assert.Equal(1, Count("hitCoinEffect(Clone)"));
		Assert.Equal(1, Count("coinSound1(Clone)"));
		Run("wait 0.5");
		Assert.Equal(3, Data.curScore.coins);
	}

	GameObject PickUp(string holder)
	{
		// Only the named pickup stays active, and 0.8 s is enough for the plane to fly into it.
		GameObject piece = Ahead(Power, 0, -45);
		foreach(string name in new[] { "powerShield", "powerMagnet", "powerNitrox" })
			piece.transform.Find(name).gameObject.SetActive(name == holder);
		Run("wait 0.8");
		return piece;
	}

	[Fact]
	public void AShieldAbsorbsOneCrashAndBlinksBeforeItEnds()
	{
		Race();
		PickUp("powerShield");
		Assert.Equal(PlayerData.Player_Power.Power_Shield, Data.playerPower);
		Assert.True(Active("Plane_1/shieldEffect"));
		Assert.True(Count("powerShieldSound(Clone)") == 1);
		// After the pickup the shield has about 73–75 left. One rock crash uses it up instead of
		// ending the race, leaving a short margin of 1–4.
		Assert.InRange(Data.powerRemainingTimer, 73f, 75f);
		Ahead(Plain, -10, -30);
		Run("wait 0.5");
		Assert.False(Data.isPlayerDead);
		Assert.Equal(PlayerData.Player_Power.Power_None, Data.playerPower);
		Assert.False(Active("Plane_1/shieldEffect"));
		Assert.InRange(Data.safeMarginAfterPowerEnds, 1f, 4f);

		Run("wait 2");
		PickUp("powerShield");
		// With 10.5 left, the effect switches off at least once over the next 3 s while the shield
		// is still on. It is gone 8 s later.
		Data.powerRemainingTimer = 10.5f;
		bool blinked = false;
		for(int i = 0; i < 60; i++) {
			Run("wait 0.05");
			blinked |= !Active("Plane_1/shieldEffect") && Data.playerPower == PlayerData.Player_Power.Power_Shield;
		}
		Assert.True(blinked);
		Assert.InRange(Data.powerRemainingTimer, 7f, 8f);
		Run("wait 8");
		Assert.Equal(PlayerData.Player_Power.Power_None, Data.playerPower);
		Assert.False(Active("Plane_1/shieldEffect"));
	}

	[Fact]
	public void AMagnetDrawsCoinsInFromAfar()
	{
		Race();
		PickUp("powerMagnet");
		Assert.True(Active("Plane_1/magnetEffect"));
		Assert.True(Active("Plane_1/magnetCollider"));
		// A piece 25 m to the side is still reached: within 0.1 s its coin is pulled by the magnet
		// collider, and within 2 s at least three coins are added.
		GameObject piece = Ahead(Plain, 25, 40);
		Run("wait 0.1");
		CoinRotation far = piece.GetComponentsInChildren(typeof(CoinRotation))[0] as CoinRotation;
		Assert.True(far.attractionBcosOfMagnet);
		int coins = Data.curScore.coins;
		Run("wait 2");
		Assert.True(Data.curScore.coins >= coins + 3);
	}

	[Fact]
	public void NitroxSpeedsUpTimeIgnoresCrashesAndLeavesASafeMargin()
	{
		Race();
		PickUp("powerNitrox");
		Assert.True(Active("Plane_1/nitroxEffect"));
		Assert.Equal(1.5f, Time.timeScale);
		Ahead(Plain, -10, -30);
		Run("wait 0.5");
		Assert.False(Data.isPlayerDead);
		// Cutting the timer to 0.1 ends nitrox within 0.2 s and puts time back to 1. The margin
		// above 7 then lets the next rock pass harmlessly.
		Data.powerRemainingTimer = 0.1f;
		Run("wait 0.2");
		Assert.Equal(PlayerData.Player_Power.Power_None, Data.playerPower);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("Plane_1/nitroxEffect"));
		Assert.True(Data.safeMarginAfterPowerEnds > 7f);
		Ahead(Plain, -10, -30);
		Run("wait 0.5");
		Assert.False(Data.isPlayerDead);
	}

	[Fact]
	public void AutopilotFliesThePathWithItsCameraAndTimeAndRestoresBoth()
	{
		Race();
		// Flying into an autopilot set spawns a path animator, swaps the main camera for
		// animCamera1, slows time to 0.8 and lifts the plane off the ground. All of it is undone
		// about 4.5 s later.
		Ahead("p_Pandora_Set/AutoPilot/p_auto_1", 0, -45);
		Run("wait 0.6");
		Assert.Equal(PlayerData.Player_Power.Power_AutoPilot, Data.playerPower);
		Assert.Equal(1, Count("pandoraPathAnimator(Clone)"));
		Assert.False(Active("mainCamera"));
		Assert.True(Active("animCamera1"));
		Assert.Equal(0.8f, Time.timeScale);
		Assert.True(Count("powerAutoPilotSound(Clone)") == 1);
		Run("wait 0.5");
		Assert.True(At.y > 1f);
		Run("wait 4");
		Assert.Equal(0, Count("pandoraPathAnimator(Clone)"));
		Assert.True(Active("mainCamera"));
		Assert.False(Active("animCamera1"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(PlayerData.Player_Power.Power_None, Data.playerPower);

		// A second fly-through picked up during the first takes over with its own camera.
		Ahead("p_Pandora_Set/AutoPilot/p_auto_1", 0, -45);
		Run("wait 1");
		// A second set with camera index 2, picked up during the first, takes over with
		// animCamera2 and still hands back to the main camera at the end.
		Ahead("p_Pandora_Set/AutoPilot/p_auto_1", 0, -65).GetComponent<MyPrefab>().changeCameraIndex = 2;
		Run("wait 0.1");
		Assert.True(Active("animCamera2"));
		Assert.False(Active("animCamera1"));
		Run("wait 4");
		Assert.True(Active("mainCamera"));
		Assert.False(Active("animCamera2"));

		GameObject noPath = Ahead("p_Pandora_Set/AutoPilot/p_auto_1", 0, -45);
		// With path index -1 the pickup is still removed, but no power starts and no path is
		// spawned.
		noPath.GetComponent<MyPrefab>().autoPathAnimIndex = -1;
		Run("wait 0.6");
		Assert.True(noPath.transform.Find("powerAutoPilot") == null);
		Assert.Equal(PlayerData.Player_Power.Power_None, Data.playerPower);
		Assert.Equal(0, Count("pandoraPathAnimator(Clone)"));
	}

	[Fact]
	public void ShootingFiresEveryThirdOfASecondAndBreaksObstacles()
	{
		Race();
		// Two clicks in the same frame fire one bullet, and a click 0.3 s later fires a second
		// one.
		Run("click shootButtonEnabled", "click shootButtonEnabled");
		Assert.Equal(1, Count("bullet(Clone)"));
		Run("wait 0.3", "click shootButtonEnabled");
		Assert.Equal(2, Count("bullet(Clone)"));
		GameObject piece = Ahead(Plain, -10, -30);
		GameObject rock = piece.transform.Find("rock").gameObject;
		Run("wait 0.35");
		// A destroyed Unity object compares equal to null, so this proves the bullets broke the
		// rock before the plane reached it.
		Assert.True(rock == null);
		Assert.True(Count("bulletExplosion(Clone)") >= 1);
		Assert.False(Data.isPlayerDead);
	}

	[Fact]
	public void ACrashExplodesStopsTheMusicSavesAndShowsTheScoreBoardEachRace()
	{
		Race();
		// The first race ends at the bound, high up with nitrox on.
		PickUp("powerNitrox");
		// The first race is ended at the left bound within at most 2 s, checked every 0.05 s. The
		// score screen then shows with time back at 1 even though nitrox had set 1.5.
		Run("key UpArrow", "wait 0.5", "axis -1");
		for(int i = 0; i < 40 && !Data.isPlayerDead; i++)
			Run("wait 0.05");
		Run("axis 0");
		Assert.True(Data.isPlayerDead);
		Assert.False(Script<AudioSource>("backgroundMusicTrack").isPlaying);
		Run("wait 1.2");
		Assert.True(Active("scoreScreenWindow"));
		Assert.Equal(1f, Time.timeScale);
		int first = Data.curScore.score;

		// Home, then Fly: a fresh race without the power, low down, that a rock ends.
		Run("click buttonHome", "click buttonFly", "wait 5.1");
		Assert.Equal(Vector3.zero, At);
		Assert.True(Active("startCameraAnimation"));
		Run("wait 4");
		Assert.InRange(At.y, 0f, 0.5f);
		Assert.True(Script<AudioSource>("backgroundMusicTrack").isPlaying);
		Run("key UpArrow", "wait 0.5");
		Assert.True(At.y > 5f);
		Ahead(Plain, -10, -30);
		Run("wait 0.3");
		Assert.True(Data.isPlayerDead);
		Assert.Equal(1, Count("crashExplosion(Clone)"));
		Assert.Equal(1, Count("explosionSound(Clone)"));
		Assert.False(Script<AudioSource>("backgroundMusicTrack").isPlaying);
		Assert.False(Script<AudioSource>("planeEngineSound").isPlaying);
		Run("wait 1");
		Assert.Contains("Requesting RevMob Ad", Output);
		// The current race is saved, and the first race's score has moved to the second last-score
		// slot.
		Assert.Equal(Data.curScore.score, PlayerPrefs.GetInt("CurrentScoreScore"));
		Assert.Equal(first, PlayerPrefs.GetInt("LastScore2Score"));
		Assert.True(Active("scoreScreenWindow"));
		Assert.Equal("" + Data.curScore.score, Text("curScore"));
	}

	[Fact]
	public void PauseStopsTheRaceUntilResumedOrHome()
	{
		// Pausing stops time and music, holds the plane in place and keeps the screen awake. After
		// 15 s in the pause window the screen may sleep.
		Race(RuntimePlatform.Android);
		Run("click pause_Button");
		Assert.Contains("Button Click", Output);
		Assert.True(Active("pause_Window"));
		Assert.True(Time.timeScale < 0.001f);
		Assert.False(Script<AudioSource>("backgroundMusicTrack").isPlaying);
		float z = At.z;
		Run("wait 1");
		Assert.Equal(z, At.z, 0);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// After 15 s in the pause window the screen may sleep again, until the race resumes.
		Run("wait 14.1");
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		Run("click resume_Button");
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Script<AudioSource>("backgroundMusicTrack").isPlaying);
		// Escape and the app's own pause both open the pause window. Home from there goes back to
		// the main screen with time at 1 and the distance saved.
		Run("key Escape");
		Assert.True(Active("pause_Window"));
		Run("click resume_Button", "pause");
		Assert.True(Active("pause_Window"));
		Run("resume", "click home_Button", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("sceneFly"));
		Assert.True(Active("mainScreenWindow"));
		Assert.True(PlayerPrefs.GetInt("CurrentScoreDistance") > 10);
	}

	[Fact]
	public void SoundsFollowTheSavedVolumes()
	{
		Save("ShowTutorial", 1);
		// Saved volumes of 0.3 for music and 0.8 for sound. The engine and the coin sounds play at
		// 0.6, and music sources use the music volume as is.
		PlayerPrefs.SetFloat("MusicVolume", 0.3f);
		PlayerPrefs.SetFloat("SoundVolume", 0.8f);
		Save("FirstTimeLoad", 1);
		Start();
		Assert.Equal(0.3f, Script<AudioSource>("backgroundMusic").volume);
		Run("click buttonFly", "wait 5.1");
		Assert.Equal(0.3f, Script<AudioSource>("startMusicIntro(Clone)").volume);
		Assert.Equal(0.3f, Script<AudioSource>("backgroundMusicTrack").volume);
		Assert.Equal(0.6f, Script<AudioSource>("planeEngineSound").volume);
		Assert.True(Script<AudioSource>("planeEngineSound").isPlaying);
		AudioManager sounds = Script<AudioManager>("SoundManager");
		sounds.playNextCoinPickSound();
		// Four picks produce only two coinSound1 clones, and a coinSound2 clone is also present.
		sounds.playNextCoinPickSound();
		sounds.playNextCoinPickSound();
		sounds.playNextCoinPickSound();
		Assert.Equal(2, Count("coinSound1(Clone)"));
		Assert.Equal(0.6f, Script<AudioSource>("coinSound2(Clone)").volume, 3);
		// Play parents the new source under the given transform and removes it once the 1 s clip
		// has ended.
		AudioSource one = sounds.Play(new AudioClip("horn", 1f), Obj("player").transform, 0.5f);
		Assert.True(one.isPlaying);
		Assert.Equal(Obj("player").transform, one.transform.parent);
		Run("wait 1.1");
		Assert.True(one == null);

		// With both volumes at 0, the music does not play, no intro music is spawned and
		// explosions make no sound object.
		PlayerPrefs.SetFloat("MusicVolume", 0f);
		PlayerPrefs.SetFloat("SoundVolume", 0f);
		PlayerPrefs.Save();
		Start();
		Run("click buttonFly", "wait 5.1");
		Assert.False(Script<AudioSource>("backgroundMusicTrack").isPlaying);
		Assert.Null(Obj("startMusicIntro(Clone)"));
		Script<AudioManager>("SoundManager").PlayExplosionSound();
		Assert.Equal(0, Count("explosionSound(Clone)"));
	}

	[Fact]
	public void AdsAlternateBetweenRevMobAndChartboost()
	{
		Race(RuntimePlatform.Android);
		RevMobAd ads = Script<RevMobAd>("RevMobAd");
		// With no RevMob network, the first call falls back to Chartboost through the Android
		// activity. The second asks Chartboost directly and the third goes back to RevMob, so each
		// shows up twice.
		ads.showFullScreenAd();
		Assert.Contains("RevMob: no ad network here", Output);
		Assert.Contains("currentActivity.showChartBoostFullScreenAd()", Output);
		ads.showFullScreenAd();
		Assert.Contains("Requesting ChartBoost Ad", Output);
		Assert.Equal(2, Output.Split("showChartBoostFullScreenAd").Length - 1);
		ads.showFullScreenAd();
		Assert.Equal(2, Output.Split("Requesting RevMob Ad").Length - 1);
	}
}
