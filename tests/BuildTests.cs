/*
 * Checks PlayerData's own rules without the scene: how a finished race is scored and saved, how
 * 100 m marks raise speed and change theme and level, how long each power lasts, and how loading
 * falls back on unknown saved values. Every class derives from Game, whose constructor points
 * PlayerPrefs at a new temp file and clears the PlayerData singleton, so each test starts with no
 * saved data. Calling Fresh later simulates a restart on the same file, and the next Data read
 * loads everything back.
 */
using UnityEngine;
using Xunit;

public class BuildTests : Game
{
	[Fact]
	public void AFinishedRaceIsScoredSavedAndLoadedAgain()
	{
		Data.curPlaneType = PlayerData.Plane_Type.Plane_2;
		Data.curDistanceCounter = 300.4f;
		Data.curScore.coins = 12;
		Data.curScore.bonus = 2;
		// Two races are recorded in turn: a 300.4 m run with 12 coins and 2 bonuses, then a run
		// with nothing.
		Data.updateScores();
		Data.curDistanceCounter = 0f;
		Data.curScore.coins = 0;
		Data.curScore.bonus = 0;
		Data.updateScores();

		// Clearing the singleton here forces the asserts below to read what was saved, not what is
		// still in memory.
		Fresh(RuntimePlatform.LinuxPlayer);
		// 300.4 m counts as 300 m at 20 points each, plus 60 per coin and 1000 per bonus: 6000 +
		// 720 + 2000 = 8720.
		Assert.Equal(300 * 20 + 12 * 60 + 2 * 1000, Data.highScore.score);
		Assert.Equal(300, Data.lastScore2.distanceRun);
		// The empty race is recorded as 1 m worth 20 points, and it becomes lastScore1 while the
		// earlier race moves to lastScore2.
		Assert.Equal(1, Data.lastScore1.distanceRun);
		Assert.Equal(20, Data.lastScore1.score);
		Assert.Equal(12, Data.totalScore.coins);
		Assert.Equal(PlayerData.Plane_Type.Plane_2, Data.curPlaneType);
	}
}

/// <summary>The rules PlayerData keeps for the race and the saved data.</summary>
public class PlayerDataRuleTests : Game
{
	/// <summary>
	/// Each call stands for one 100 m mark crossed.
	/// </summary>
	static void Cross(int times)
	{
		for(int i = 0; i < times; i++)
			Data.Crossed100Meters();
	}

	[Fact]
	public void HundredMetreMarksRaiseSpeedByTierAndChangeThemeAndLevel()
	{
		// While showTutorial is 0, three marks leave speedChanger at 0 and the speed at 22.
		Data.showTutorial = 0;
		Cross(3);
		Assert.Equal(0, Data.speedChanger);
		Assert.Equal(22f, Data.regularSpeed);

		// The first 12 marks on Pandora's easy level are the race's own test; here what follows.
		Data.showTutorial = 1;
		Cross(6);
		Assert.Equal(2, Data.showDifficultySet);
		Cross(6);
		Assert.True(Data.addTunnelOnLevelChange);

		Data.addTunnelOnLevelChange = false;
		// Thirteen more marks, 25 since the tutorial flag was set, switch to pillars at speed 32.
		// The next single mark turns back to Pandora with the pillar level raised.
		Cross(13);
		Assert.Equal(PlayerData.Game_Theme.Theme_Pillars, Data.gameTheme);
		Assert.Equal(32f, Data.regularSpeed);
		Cross(1);
		Assert.Equal(PlayerData.Game_Theme.Theme_Pandora_Mountains, Data.gameTheme);
		Assert.Equal(PlayerData.Game_Level.Level_Medium, Data.pillarLevel);
		// At 56 marks the speed reads 40 and the Pandora level has reached Mix.
		Cross(30);
		Assert.Equal(40f, Data.regularSpeed);
		Assert.Equal(PlayerData.Game_Level.Level_Mix, Data.pandoraLevel);
	}

	[Fact]
	public void PowersLastLongerOnBetterPlanesAndLeaveTheirMargins()
	{
		// On Plane_3 a shield lasts 95 and nitrox 125. A new power replaces the timer and does not
		// add to it.
		Data.curPlaneType = PlayerData.Plane_Type.Plane_3;
		Data.PowerActivated(PlayerData.Player_Power.Power_Shield);
		Assert.Equal(95f, Data.powerRemainingTimer);
		Data.PowerActivated(PlayerData.Player_Power.Power_Nitrox);
		Assert.Equal(125f, Data.powerRemainingTimer);
		Assert.Equal(1.5f, Time.timeScale);
		// After two activations the race's bonus count is 2.
		Assert.Equal(2, Data.curScore.bonus);
		Data.PowerDeactivated();
		Assert.Equal(8f, Data.safeMarginAfterPowerEnds);
		Assert.Equal(1f, Time.timeScale);
		Data.PowerActivated(PlayerData.Player_Power.Power_Magnet);
		Data.PowerDeactivated();
		// Ending a magnet also leaves the margin at 8, and ending autopilot leaves 4 with the
		// timer cleared.
		Assert.Equal(8f, Data.safeMarginAfterPowerEnds);
		Data.PowerActivated(PlayerData.Player_Power.Power_AutoPilot);
		Assert.Equal(20f, Data.powerRemainingTimer);
		Data.PowerDeactivated();
		Assert.Equal(4f, Data.safeMarginAfterPowerEnds);
		Assert.Equal(0f, Data.powerRemainingTimer);

		// A new race starts with no power, no timer and no margin.
		Data.PowerActivated(PlayerData.Player_Power.Power_Shield);
		Data.resetDataOnFlyStart();
		Assert.Equal(PlayerData.Player_Power.Power_None, Data.playerPower);
		Assert.Equal(0f, Data.powerRemainingTimer);
		Assert.Equal(0f, Data.safeMarginAfterPowerEnds);
	}

	[Fact]
	public void LoadingFallsBackOnUnknownValuesAndWritesDefaultsOnlyOnce()
	{
		Assert.Equal(0.05f, Data.musicVolume);
		Assert.Equal(3f, Data.sensorValue);
		// A saved music volume of 0 is kept and not treated as missing. A theme of 5, a Pandora
		// level of 9 and plane 7 fall back to Pillars, Mix and Plane_1.
		PlayerPrefs.SetFloat("MusicVolume", 0f);
		Save("GameTheme", 5);
		Save("GameDifficultyLevelPillar", 1);
		Save("GameDifficultyLevelPandora", 9);
		Save("PlaneSelected", 7);
		Fresh(RuntimePlatform.LinuxPlayer);
		Assert.Equal(0f, Data.musicVolume);
		Assert.Equal(PlayerData.Game_Theme.Theme_Pillars, Data.gameTheme);
		Assert.Equal(PlayerData.Game_Level.Level_Mix, Data.pandoraLevel);
		Assert.Equal(24f, Data.regularSpeed);
		Assert.Equal(PlayerData.Plane_Type.Plane_1, Data.curPlaneType);
		Assert.Equal(1, Data.askForRating);

		Data.saveAskForRating(0);
		// With the launch counter set to 99, the next load brings askForRating back to 1. The
		// following load keeps the 0 saved after it.
		Save("GameLaunches", 99);
		Data.clearInstance();
		Assert.Equal(1, Data.askForRating);
		Data.saveAskForRating(0);
		Data.clearInstance();
		Assert.Equal(0, Data.askForRating);
	}
}
