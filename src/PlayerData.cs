/*
 * Holds the game's run state and saved progress in one lazily created instance, read from and
 * written to PlayerPrefs. Building the instance loads the theme, difficulty levels, scores,
 * settings, plane choice and launch count, and writes default settings on the very first load.
 * During a run, resetDataOnFlyStart clears per-run counters, Crossed100Meters raises speed and
 * switches theme and level on a fixed count, and PowerActivated and PowerDeactivated manage the
 * timed power and Time.timeScale. At the end of a run, updateScores computes the score, updates
 * the high score, totals and six-run history, and saves them; the other update methods each save
 * one group of values.
 */
using UnityEngine;

public class PlayerData
{
	/// <summary>
	/// Base forward speed: loadScores sets it to 22 or 24 from the current theme's level, and
	/// Crossed100Meters raises it in steps of 2 up to a cap.
	/// </summary>
	public float regularSpeed = 22f;
	/// <summary>
	/// The constructor overwrites this and speedLeftRight from regularSpeed once; later speed
	/// changes by loadScores or Crossed100Meters do not update them here.
	/// </summary>
	public float speedUpDown = 20f;
	public float speedLeftRight = 20f;
	public float minVariation = 1f;
	public float maxVariation = 5f;
	
	public bool showFPS = false;
	public int fpsValue = 0;
	public bool showShareButton = true;
	
	//===============
	public string crashReason = string.Empty;//Shown on Game Over if needed
	/// <summary>
	/// Saved as its int value; loadScores reads 0 as Pandora Mountains and any other number as
	/// Pillars.
	/// </summary>
	public enum Game_Theme{Theme_Pandora_Mountains, Theme_Pillars};
	public Game_Theme gameTheme = Game_Theme.Theme_Pandora_Mountains;
	
	/// <summary>
	/// Saved as 0, 1 or 2; loadScores maps any other stored number to Level_Mix.
	/// </summary>
	public enum Game_Level {Level_Easy, Level_Medium, Level_Mix};
	/// <summary>
	/// Each theme keeps its own level, and Crossed100Meters raises the level of the theme being
	/// left when it switches.
	/// </summary>
	public Game_Level pandoraLevel = Game_Level.Level_Easy;
	public Game_Level pillarLevel = Game_Level.Level_Easy;
	
	/// <summary>
	/// One run's numbers or an aggregate of runs, persisted as four int keys.
	/// </summary>
	public class Score
	{
		public int score;
		public int distanceRun;
		public int coins;
		public int bonus;
		
		public Score(){}
		
		/// <summary>
		/// Copies the four ints field by field, so each Score object stays separate and later
		/// changes to data do not reach this one.
		/// </summary>
		public void Copy(Score data)
		{
			this.score = data.score;
			this.distanceRun = data.distanceRun;
			this.coins = data.coins;
			this.bonus = data.bonus;
		}
	}
	
	//Scores
	public Score highScore;
	public Score totalScore;
	/// <summary>
	/// Zeroed on load; coins and bonus are cleared per run, and distanceRun and score are filled in
	/// by updateScores.
	/// </summary>
	public Score curScore;
	//Last 6		
	public Score lastScore1;
	/// <summary>
	/// lastScore1 is the most recent finished run and lastScore6 the oldest; updateScores shifts
	/// every slot down by one.
	/// </summary>
	public Score lastScore2;
	public Score lastScore3;
	public Score lastScore4;
	public Score lastScore5;
	public Score lastScore6;
	
	
	//===============
	public bool newHighScoreMadeByPlayer = false;
	
	const string GAME_THEME = "GameTheme";
	const string GAME_DIFFICULTY_LEVEL_PANDORA = "GameDifficultyLevelPandora";
	const string GAME_DIFFICULTY_LEVEL_PILLAR = "GameDifficultyLevelPillar";
	
	//Keys for providing Max Score
	const string HIGH_SCORE = "HighScore";//For High Score
	const string TOTAL_SCORE = "TotalScore";//Total Score Till date
	const string CURRENT_SCORE = "CurrentScore";//Current Score in Game
	//last 6
	const string LAST_SCORE_1 = "LastScore1";
	const string LAST_SCORE_2 = "LastScore2";
	const string LAST_SCORE_3 = "LastScore3";
	const string LAST_SCORE_4 = "LastScore4";
	const string LAST_SCORE_5 = "LastScore5";
	const string LAST_SCORE_6 = "LastScore6";
	
	
	//Separate Score
	const string SCORE = "Score";
	/// <summary>
	/// Each Score is saved under its prefix plus one of these suffixes, for example HIGH_SCORE +
	/// COINS gives the key HighScoreCoins.
	/// </summary>
	const string DISTANCE = "Distance";
	const string COINS = "Coins";
	const string BONUS = "Bonus";
	
	//====================
	//Setting Values
	const string SENSOR_VALUE = "SensorValue";
	const string MUSIC_VOLUME = "MusicVolume";
	const string SOUND_VOLUME = "SoundVolume";
	const string SHOW_TUTORIAL = "ShowTutorial";
	
	public float sensorValue;
	public float musicVolume;
	public float soundVolume;
	/// <summary>
	/// Used in place of the saved settings only while FirstTimeLoad is still 0, and then written to
	/// prefs.
	/// </summary>
	public float defaultSensorValue = 3f;
	public float defaultMusicVolume = 0.05f;
	public float defaultSoundVolume = 0.4f;
	
	// showTutorial holds these values: 0 while the tutorial runs, 1 once it has ended.
	public enum Show_Tutorial{Tutorial, No_Tutorial};
	/// <summary>
	/// The initializer is overwritten by loadScores, which gets 0 from PlayerPrefs when the key was
	/// never saved, so a fresh install starts with the tutorial on.
	/// </summary>
	public int showTutorial = 1;
	//====================
	const string PLANE_SELECTED_TYPE = "PlaneSelected";
	const string PLANE_2_UNLOCKED = "Plane2_Unlocked";
	const string PLANE_3_UNLOCKED = "Plane3_Unlocked";
	const string PLANE_4_UNLOCKED = "Plane4_Unlocked";
	const string PLANE_5_UNLOCKED = "Plane5_Unlocked";
	/// <summary>
	/// Stored as 0 to 4 under PlaneSelected; loadScores falls back to Plane_1 for any other value.
	/// </summary>
	public enum Plane_Type{Plane_1, Plane_2, Plane_3, Plane_4, Plane_5}
	
	public Plane_Type curPlaneType = Plane_Type.Plane_1;
	/// <summary>
	/// Plane 1 has no prefs key, so this is neither loaded nor saved here.
	/// </summary>
	public int plane1_Unlocked = 1;
	public int plane2_Unlocked = 0;
	public int plane3_Unlocked = 0;
	public int plane4_Unlocked = 0;
	public int plane5_Unlocked = 0;
	
	//===================
	const string FACEBOOK_LIKED = "FacebookLiked";
	const string TWEET_FOLLOWED = "TweetFollowed";
	public int facebookLiked = 0;
	public int tweetFollowed = 0;

	public bool gameIsPaused = false;
	public bool isPlayerDead = false;
	/// <summary>
	/// Reset at run start; updateScores rounds it into curScore.distanceRun.
	/// </summary>
	public float curDistanceCounter = 0f;
	public bool showGameScore = false;

	/// <summary>
	/// Both count calls to Crossed100Meters: speedChanger wraps every 3 calls, levelChanger
	/// whenever a theme switch happens.
	/// </summary>
	public int speedChanger = 0;
	public int levelChanger = 0;
	
	//Player Power
    public enum Player_Power
    {
        Power_None, Power_Magnet, Power_Shield, Power_Nitrox, Power_AutoPilot, Power_Level_Changer, Power_Save_Me
    }

   //Keep the Save value
	public Player_Power playerPower = Player_Power.Power_None;
	
	//Support Flags
	public bool addPowerUpObstacles = false;
	public float powerRemainingTimer = 0f;	//No Power if its value is 0
	public float safeMarginAfterPowerEnds = 0f;	//Avoids immediate Collisions when powers lifetime ends
	public bool addTunnelOnLevelChange = false;
	/// <summary>
	/// Set to 2 by Crossed100Meters at certain levelChanger counts, only while it is 0 or less;
	/// cleared at run start.
	/// </summary>
	public int showDifficultySet = 0;

	/// <summary>
	/// PlayerPrefs returns 0 for a missing key, so 0 means no load has finished yet; loadScores
	/// then stores 1.
	/// </summary>
	int firstTimeLoad;
	const string FIRST_TIME_LOAD = "FirstTimeLoad";

	const string GAME_LAUNCHES = "GameLaunches";
	const string ASK_FOR_RATING = "AskForRating";

	
	/// <summary>
	/// Incremented and saved by every loadScores call, including those from clearInstance.
	/// </summary>
	public int gameLaunches = 0;
	public int askForRating = 0;
	
	/// <summary>
	/// Private, so the instance comes only from GetInstance; the Score objects must exist before
	/// loadScores fills them.
	/// </summary>
	PlayerData()
	{
		highScore = new Score();
		totalScore = new Score();
		curScore = new Score();
		//Last 6
		lastScore1 = new Score();
		lastScore2 = new Score();
		lastScore3 = new Score();
		lastScore4 = new Score();
		lastScore5 = new Score();
		lastScore6 = new Score();
		
		//Load Score Values from Prefs
		loadScores();
		
		// Dividing by 10, taking the absolute value and multiplying back gives the magnitude of
		// regularSpeed, e.g. 24 gives 2.4 and then 24; this runs only at construction.
		speedUpDown = Mathf.Abs(regularSpeed/10f) * 10f;
		speedLeftRight = regularSpeed;
	}
	
    public void loadScores()
	{
		firstTimeLoad = PlayerPrefs.GetInt(FIRST_TIME_LOAD);
	    //Load Game Theme
		gameTheme = Game_Theme.Theme_Pandora_Mountains;
		// Missing keys read as 0, which selects Pandora Mountains and Easy, so a first launch
		// starts there.
		int savedTheme = PlayerPrefs.GetInt(GAME_THEME);
		if(savedTheme == (int)Game_Theme.Theme_Pandora_Mountains)
		{
			gameTheme = Game_Theme.Theme_Pandora_Mountains;
		}
		else
		{
			gameTheme = Game_Theme.Theme_Pillars;
		}
		
		//Load Game Level for Theme Pandora
		int savedPandoraLevel = PlayerPrefs.GetInt(GAME_DIFFICULTY_LEVEL_PANDORA);
		if(savedPandoraLevel == (int)Game_Level.Level_Easy)
		{
			pandoraLevel = Game_Level.Level_Easy;//Start with Level1
		}
		else if(savedPandoraLevel == (int)Game_Level.Level_Medium)
		{
			pandoraLevel = Game_Level.Level_Medium;
		}
		else
		{
			pandoraLevel = Game_Level.Level_Mix;
		}
		
		//Load Game Level for Theme Pillar
		int savedPillarLevel = PlayerPrefs.GetInt(GAME_DIFFICULTY_LEVEL_PILLAR);
		if(savedPillarLevel == (int)Game_Level.Level_Easy)
		{
			pillarLevel = Game_Level.Level_Easy;//Start with Level1
		}
		else if(savedPillarLevel == (int)Game_Level.Level_Medium)
		{
			pillarLevel = Game_Level.Level_Medium;
		}
		else
		{
			pillarLevel = Game_Level.Level_Mix;
		}
		
		
		// Speed comes from the loaded level of the current theme only: Easy gives 22, Medium or
		// Mix gives 24.
		regularSpeed = 22;
		if(gameTheme == Game_Theme.Theme_Pandora_Mountains)
		{
			if(pandoraLevel == Game_Level.Level_Easy)
				regularSpeed = 22;
			else
				regularSpeed = 24;
		}
		else
		{
			if(pillarLevel == Game_Level.Level_Easy)
				regularSpeed = 22;
			else
				regularSpeed = 24;
		}
		
		highScore.score = PlayerPrefs.GetInt(HIGH_SCORE + SCORE);
		highScore.distanceRun = PlayerPrefs.GetInt(HIGH_SCORE + DISTANCE);
		highScore.coins = PlayerPrefs.GetInt(HIGH_SCORE + COINS);
		highScore.bonus = PlayerPrefs.GetInt(HIGH_SCORE + BONUS);

		totalScore.score = PlayerPrefs.GetInt(TOTAL_SCORE + SCORE);
		totalScore.distanceRun = PlayerPrefs.GetInt(TOTAL_SCORE + DISTANCE);
		totalScore.coins = PlayerPrefs.GetInt(TOTAL_SCORE + COINS);
		totalScore.bonus = PlayerPrefs.GetInt(TOTAL_SCORE + BONUS);
		//Set 0 at the Start
		curScore.score = 0;
		// The current run always starts at zero; the CurrentScore keys written by updateScores are
		// not read back here.
		curScore.distanceRun = 0;
		curScore.coins = 0;
		curScore.bonus = 0;
		//Last 6
		lastScore1.score = PlayerPrefs.GetInt(LAST_SCORE_1 + SCORE);
		lastScore1.distanceRun = PlayerPrefs.GetInt(LAST_SCORE_1 + DISTANCE);
		lastScore1.coins = PlayerPrefs.GetInt(LAST_SCORE_1 + COINS);
		lastScore1.bonus = PlayerPrefs.GetInt(LAST_SCORE_1 + BONUS);
		
		lastScore2.score = PlayerPrefs.GetInt(LAST_SCORE_2 + SCORE);
		lastScore2.distanceRun = PlayerPrefs.GetInt(LAST_SCORE_2 + DISTANCE);
		lastScore2.coins = PlayerPrefs.GetInt(LAST_SCORE_2 + COINS);
		lastScore2.bonus = PlayerPrefs.GetInt(LAST_SCORE_2 + BONUS);
		
		lastScore3.score = PlayerPrefs.GetInt(LAST_SCORE_3 + SCORE);
		lastScore3.distanceRun = PlayerPrefs.GetInt(LAST_SCORE_3 + DISTANCE);
		lastScore3.coins = PlayerPrefs.GetInt(LAST_SCORE_3 + COINS);
		lastScore3.bonus = PlayerPrefs.GetInt(LAST_SCORE_3 + BONUS);
		
		lastScore4.score = PlayerPrefs.GetInt(LAST_SCORE_4 + SCORE);
		lastScore4.distanceRun = PlayerPrefs.GetInt(LAST_SCORE_4 + DISTANCE);
		lastScore4.coins = PlayerPrefs.GetInt(LAST_SCORE_4 + COINS);
		lastScore4.bonus = PlayerPrefs.GetInt(LAST_SCORE_4 + BONUS);
		
		lastScore5.score = PlayerPrefs.GetInt(LAST_SCORE_5 + SCORE);
		lastScore5.distanceRun = PlayerPrefs.GetInt(LAST_SCORE_5 + DISTANCE);
		lastScore5.coins = PlayerPrefs.GetInt(LAST_SCORE_5 + COINS);
		lastScore5.bonus = PlayerPrefs.GetInt(LAST_SCORE_5 + BONUS);
		
		lastScore6.score = PlayerPrefs.GetInt(LAST_SCORE_6 + SCORE);
		lastScore6.distanceRun = PlayerPrefs.GetInt(LAST_SCORE_6 + DISTANCE);
		lastScore6.coins = PlayerPrefs.GetInt(LAST_SCORE_6 + COINS);
		lastScore6.bonus = PlayerPrefs.GetInt(LAST_SCORE_6 + BONUS);
		
		//Setting Values
		showTutorial = PlayerPrefs.GetInt(SHOW_TUTORIAL);
		
		sensorValue = PlayerPrefs.GetFloat(SENSOR_VALUE);
		// On the first load the saved floats, which read as 0 when missing, are replaced by the
		// defaults and written so later loads find them.
		if(firstTimeLoad == 0){
			sensorValue = defaultSensorValue;
            PlayerPrefs.SetFloat(SENSOR_VALUE, sensorValue);
		}
		
		musicVolume = PlayerPrefs.GetFloat(MUSIC_VOLUME);
		if(firstTimeLoad == 0){
			musicVolume = defaultMusicVolume;
			PlayerPrefs.SetFloat(MUSIC_VOLUME, musicVolume);
		}
		soundVolume = PlayerPrefs.GetFloat(SOUND_VOLUME); 
		if(firstTimeLoad == 0){
			soundVolume = defaultSoundVolume;
			PlayerPrefs.SetFloat(SOUND_VOLUME, soundVolume);
		}
		
		int savedPlaneType = PlayerPrefs.GetInt(PLANE_SELECTED_TYPE);
		if(savedPlaneType == (int)Plane_Type.Plane_1)
		{
			curPlaneType = Plane_Type.Plane_1;
		}
		else if(savedPlaneType == (int)Plane_Type.Plane_2)
		{
			curPlaneType = Plane_Type.Plane_2;
		}
		else if(savedPlaneType == (int)Plane_Type.Plane_3)
		{
			curPlaneType = Plane_Type.Plane_3;
		}
		else if(savedPlaneType == (int)Plane_Type.Plane_4)
		{
			curPlaneType = Plane_Type.Plane_4;
		}
		else if(savedPlaneType == (int)Plane_Type.Plane_5)
		{
			curPlaneType = Plane_Type.Plane_5;
		}
		else
		{
			curPlaneType = Plane_Type.Plane_1;
		}
		// Unlock and social flags read as 0 when their keys are absent.
		plane2_Unlocked = PlayerPrefs.GetInt(PLANE_2_UNLOCKED);
		plane3_Unlocked = PlayerPrefs.GetInt(PLANE_3_UNLOCKED);
		plane4_Unlocked = PlayerPrefs.GetInt(PLANE_4_UNLOCKED);
		plane5_Unlocked = PlayerPrefs.GetInt(PLANE_5_UNLOCKED);
		facebookLiked = PlayerPrefs.GetInt(FACEBOOK_LIKED);
		tweetFollowed = PlayerPrefs.GetInt(TWEET_FOLLOWED);

		askForRating = PlayerPrefs.GetInt(ASK_FOR_RATING);
		gameLaunches = PlayerPrefs.GetInt(GAME_LAUNCHES);
		// Each load counts as a launch and is saved at once, before the rating check reads it.
		gameLaunches++;
		PlayerPrefs.SetInt(GAME_LAUNCHES, gameLaunches);
		// Rating is requested at exactly the 50th, 100th and 200th launch; on the first two
		// launches only if the loaded Pandora level is Mix or the Pillar level is Medium. A value
		// already saved as 1 is not cleared here.
		if(gameLaunches == 50 || gameLaunches == 100 || gameLaunches == 200)//Show RunsX Dialog
		{
			askForRating = 1;	
			PlayerPrefs.SetInt(ASK_FOR_RATING, askForRating);
		}
		else if(gameLaunches <= 2)//First Time
		{
			if(pandoraLevel == Game_Level.Level_Mix || pillarLevel == Game_Level.Level_Medium)
			{
				askForRating = 1;
				PlayerPrefs.SetInt(ASK_FOR_RATING, askForRating);
			}
		}
		
		//==============
		//For rest
		firstTimeLoad = 1;
		// Marking the first load done after the settings block means the defaults are written only
		// on that load.
		PlayerPrefs.SetInt(FIRST_TIME_LOAD, firstTimeLoad);
		// Flushes the default settings, launch count, rating flag and first-load flag together.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Sets or clears the rating request and persists it at once.
	/// </summary>
	public void saveAskForRating(int val)
	{
		askForRating = val;
		PlayerPrefs.SetInt(ASK_FOR_RATING, askForRating);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Resets per-run counters and the power without touching speed, theme or levels, which carry
	/// on from the last run.
	/// </summary>
	public void resetDataOnFlyStart()
	{
		speedChanger = 0;
		levelChanger = 0;
		playerPower = Player_Power.Power_None;
		powerRemainingTimer = 0;
		safeMarginAfterPowerEnds = 0;
		
		gameIsPaused = false;
		isPlayerDead = false;
		// Only coins and bonus are cleared, because updateScores recomputes distanceRun and score
		// from curDistanceCounter and these two.
		curScore.coins = 0;//Set Coin to 0 to initialise each time
		curScore.bonus = 0;
		
		curDistanceCounter = 0;
		showDifficultySet = 0;
		addPowerUpObstacles = false;
		addTunnelOnLevelChange = false;
	}
	
	/// <summary>
	/// Advances the speed and level schedule by one step; it does nothing while showTutorial is 0.
	/// </summary>
	public void Crossed100Meters()
	{
		if(showTutorial == (int)Show_Tutorial.Tutorial)
			return;
		
		speedChanger++;
		levelChanger++;
		// Every third call adds 2 to regularSpeed while it is below the cap: from 22 on Easy
		// Pandora, calls 3, 6 and 9 give 24, 26 and 28, then it stops; Easy Pillars stops at 32
		// and any Medium or Mix level at 40.
		if(speedChanger >= 3)//Make effect after 3 crossings
		{
			speedChanger = 0;
			if(gameTheme == Game_Theme.Theme_Pandora_Mountains && pandoraLevel == Game_Level.Level_Easy)
			{
				if(regularSpeed < 28)
					regularSpeed += 2;
			}
			else if(gameTheme == Game_Theme.Theme_Pillars && pillarLevel == Game_Level.Level_Easy)
			{
				if(regularSpeed < 32)
					regularSpeed += 2;
			}
			else
			{
				if(regularSpeed < 40)
					regularSpeed += 2;
			}
			
		}
	
		// Easy Pandora switches to Pillars after 12 calls instead of 14 and its level becomes
		// Medium; the tunnel flag is set on every switch.
		if(levelChanger >= 12 && gameTheme == Game_Theme.Theme_Pandora_Mountains && pandoraLevel == Game_Level.Level_Easy)
		{
			levelChanger = 0;
			//In case Level==Easy, give Level = Medium as well as Tunnel
			addTunnelOnLevelChange = true;
			gameTheme = Game_Theme.Theme_Pillars;
			
			pandoraLevel = Game_Level.Level_Medium;
		}
		else if(levelChanger >= 14)
		{
			// Any other case switches theme after 14 calls and raises the level of the theme being
			// left: Easy becomes Medium, Medium or Mix becomes Mix. For example, Easy Pillars
			// after 14 calls moves to Pandora with pillarLevel Medium.
			levelChanger = 0;
			//Change theme_Pandora_Mountains
			if(gameTheme == Game_Theme.Theme_Pandora_Mountains)
			{
				gameTheme = Game_Theme.Theme_Pillars;
				addTunnelOnLevelChange = true;
				if(pandoraLevel == Game_Level.Level_Easy)
				{
					pandoraLevel = Game_Level.Level_Medium;
				}
				else
				{
					pandoraLevel = Game_Level.Level_Mix;
				}
			}
			//Change theme_Pillars
			else
			{
				gameTheme = Game_Theme.Theme_Pandora_Mountains;
				addTunnelOnLevelChange = true;
				if(pillarLevel == Game_Level.Level_Easy)
				{
					pillarLevel = Game_Level.Level_Medium;
				}
				else
				{
					pillarLevel = Game_Level.Level_Mix;
				}
			}
		}
		
		// These tests run after any reset, so the first can only match counts 12 and 13 that
		// caused no switch; counts 4 to 6 and 8 to 10 also set the value, but only while it is 0
		// or less.
		if(levelChanger >= 12 && showDifficultySet <= 0){
			showDifficultySet = 2;
		}
		else if(levelChanger >= 8 && levelChanger <= 10 && showDifficultySet <= 0){
			showDifficultySet = 2;
		}
		else if(levelChanger >= 4 && levelChanger <= 6 && showDifficultySet <= 0){
			showDifficultySet = 2;
		}
		
		// True whenever the timer is 50 or less, including 0 with no active power; in this class
		// only PowerDeactivated and resetDataOnFlyStart clear it.
		if(powerRemainingTimer <= 50f)
		{
				addPowerUpObstacles = true;
		}
	}
	
	public void PowerActivated(Player_Power pickedUpPower)
	{
			// Every pickup counts as one bonus for scoring, whatever the power.
			curScore.bonus++;//Update Bonus Count
			playerPower = pickedUpPower;
			// Resetting first undoes a previous Nitrox speed-up when a new power replaces it.
			if(Time.timeScale != 1f)
				Time.timeScale = 1f;
			// Only Shield, Magnet and Nitrox set the timer; other powers keep whatever value it
			// already had, and the plane bonus below is still added to it.
			if(playerPower == Player_Power.Power_Shield)//Requires timer value
			{
				powerRemainingTimer = 75;
			}
			else if(playerPower == Player_Power.Power_Magnet){//Requires timer value
				powerRemainingTimer = 75;
			}
			else if(playerPower == Player_Power.Power_Nitrox)
			{
				powerRemainingTimer = 105;
				// Nitrox also runs the game at 1.5 times speed until PowerDeactivated or another
				// pickup restores 1.
				Time.timeScale = 1.5f;
			}
			
			//Increase lifetime by 10, 20, 30, 40 for each plane
			if(curPlaneType == Plane_Type.Plane_2)
			{
				// Example: Nitrox on Plane_3 gives 105 + 20 = 125.
				powerRemainingTimer += 10;	
			}
			else if(curPlaneType == Plane_Type.Plane_3)
			{
				powerRemainingTimer += 20;	
			}
			else if(curPlaneType == Plane_Type.Plane_4)
			{
				powerRemainingTimer += 30;	
			}
			else if(curPlaneType == Plane_Type.Plane_5)
			{
				powerRemainingTimer += 40;	
			}
	}
	
	/// <summary>
	/// Ends the current power and sets a margin by its type: 8 after Nitrox, 4 after AutoPilot or
	/// Shield; other powers leave the earlier margin as it is.
	/// </summary>
	public void PowerDeactivated()
	{
		//Set small safe margin after each power
		if(playerPower == Player_Power.Power_Nitrox){
			safeMarginAfterPowerEnds = 8;
		}
		else if(playerPower == Player_Power.Power_AutoPilot || playerPower == Player_Power.Power_Shield){
			safeMarginAfterPowerEnds = 4;
		}

		// A timer of 0 marks no power, and addPowerUpObstacles stays false until Crossed100Meters
		// sets it again.
		playerPower = Player_Power.Power_None;
		powerRemainingTimer = 0;
		addPowerUpObstacles = false;
			if(Time.timeScale != 1f)
				Time.timeScale = 1f;
	}
	
	public void updateCurrentPlane()
	{
		PlayerPrefs.SetInt(PLANE_SELECTED_TYPE, (int)curPlaneType);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Saves only the coins of totalScore, so coin changes made outside updateScores persist
	/// without the other totals.
	/// </summary>
	public void updateTotalCoins()
	{
		PlayerPrefs.SetInt(TOTAL_SCORE + COINS, totalScore.coins);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Meant once per finished run: it adds the run to the totals and shifts the history, so a
	/// second call for the same run counts it twice.
	/// </summary>
	public void updateScores()
	{
	    //Update Game Theme
		PlayerPrefs.SetInt(GAME_THEME, (int)gameTheme);
		//Update Game Level
		PlayerPrefs.SetInt(GAME_DIFFICULTY_LEVEL_PANDORA, (int)pandoraLevel);
		//Update Game Level
		PlayerPrefs.SetInt(GAME_DIFFICULTY_LEVEL_PILLAR, (int)pillarLevel);
		
		// Distance is rounded and at least 1, so a run that ends at once still scores.
		curScore.distanceRun = Mathf.RoundToInt(curDistanceCounter);
		if(curScore.distanceRun <= 0)
			curScore.distanceRun = 1;
		
		// Each plane weights distance, coins and bonus differently; e.g. Plane_1 with distance
		// 120, 5 coins and 2 bonuses scores 1200 + 250 + 2000 = 3450.
		if(curPlaneType == Plane_Type.Plane_1)
			curScore.score = (curScore.distanceRun * 10) + (curScore.coins * 50) + (curScore.bonus * 1000);
		else if(curPlaneType == Plane_Type.Plane_2)
			curScore.score = (curScore.distanceRun * 20) + (curScore.coins * 60) + (curScore.bonus * 1000);
		else if(curPlaneType == Plane_Type.Plane_3)
			curScore.score = (curScore.distanceRun * 30) + (curScore.coins * 70) + (curScore.bonus * 1200);
		else if(curPlaneType == Plane_Type.Plane_4)
			curScore.score = (curScore.distanceRun * 40) + (curScore.coins * 80) + (curScore.bonus * 1300);
		else if(curPlaneType == Plane_Type.Plane_5)
			curScore.score = (curScore.distanceRun * 50) + (curScore.coins * 100) + (curScore.bonus * 1500);
		
		PlayerPrefs.SetInt(CURRENT_SCORE + SCORE, curScore.score);
		PlayerPrefs.SetInt(CURRENT_SCORE + DISTANCE, curScore.distanceRun);
		PlayerPrefs.SetInt(CURRENT_SCORE + COINS, curScore.coins);
		PlayerPrefs.SetInt(CURRENT_SCORE + BONUS, curScore.bonus);
		
		
		//========================High Score
		if(curScore.score > highScore.score)
		{
			// Only a strictly higher score replaces the high score, and the new-record flag is
			// raised only above 1000; this method does not clear the flag.
			highScore.Copy(curScore);
			if(curScore.score > 1000){
				newHighScoreMadeByPlayer = true;
			}
		}
		
		PlayerPrefs.SetInt(HIGH_SCORE + SCORE, highScore.score);
		PlayerPrefs.SetInt(HIGH_SCORE + DISTANCE, highScore.distanceRun);
		PlayerPrefs.SetInt(HIGH_SCORE + COINS, highScore.coins);
		PlayerPrefs.SetInt(HIGH_SCORE + BONUS, highScore.bonus);
		//========================Total Score
		totalScore.score += curScore.score;
		// Totals grow by every run, including one that just set a new high score.
		totalScore.distanceRun += curScore.distanceRun;
		totalScore.coins += curScore.coins;
		totalScore.bonus += curScore.bonus;
		
		PlayerPrefs.SetInt(TOTAL_SCORE + SCORE, totalScore.score);
		PlayerPrefs.SetInt(TOTAL_SCORE + DISTANCE, totalScore.distanceRun);
		PlayerPrefs.SetInt(TOTAL_SCORE + COINS, totalScore.coins);
		PlayerPrefs.SetInt(TOTAL_SCORE + BONUS, totalScore.bonus);
		
	
		//========================		
		//Update previous 6 game played
		//6 = 5, 5 = 4, 4 = 3, 3 = 2, 2 = 1, 1 = cur, 
		lastScore6.Copy(lastScore5);
		// Copying from the oldest slot down, starting with lastScore6 above, keeps each value
		// before it is overwritten; in the reverse order lastScore1 would end up in every slot.
		lastScore5.Copy(lastScore4);
		lastScore4.Copy(lastScore3);
		lastScore3.Copy(lastScore2);
		lastScore2.Copy(lastScore1);
		lastScore1.Copy(curScore);
		
		//Then Update lastScore1
		PlayerPrefs.SetInt(LAST_SCORE_1 + SCORE, lastScore1.score);
		PlayerPrefs.SetInt(LAST_SCORE_1 + DISTANCE, lastScore1.distanceRun);
		PlayerPrefs.SetInt(LAST_SCORE_1 + COINS, lastScore1.coins);
		PlayerPrefs.SetInt(LAST_SCORE_1 + BONUS, lastScore1.bonus);
		
		PlayerPrefs.SetInt(LAST_SCORE_2 + SCORE, lastScore2.score);
		PlayerPrefs.SetInt(LAST_SCORE_2 + DISTANCE, lastScore2.distanceRun);
		PlayerPrefs.SetInt(LAST_SCORE_2 + COINS, lastScore2.coins);
		PlayerPrefs.SetInt(LAST_SCORE_2 + BONUS, lastScore2.bonus);
		
		PlayerPrefs.SetInt(LAST_SCORE_3 + SCORE, lastScore3.score);
		PlayerPrefs.SetInt(LAST_SCORE_3 + DISTANCE, lastScore3.distanceRun);
		PlayerPrefs.SetInt(LAST_SCORE_3 + COINS, lastScore3.coins);
		PlayerPrefs.SetInt(LAST_SCORE_3 + BONUS, lastScore3.bonus);
		
		PlayerPrefs.SetInt(LAST_SCORE_4 + SCORE, lastScore4.score);
		PlayerPrefs.SetInt(LAST_SCORE_4 + DISTANCE, lastScore4.distanceRun);
		PlayerPrefs.SetInt(LAST_SCORE_4 + COINS, lastScore4.coins);
		PlayerPrefs.SetInt(LAST_SCORE_4 + BONUS, lastScore4.bonus);
		
		PlayerPrefs.SetInt(LAST_SCORE_5 + SCORE, lastScore5.score);
		PlayerPrefs.SetInt(LAST_SCORE_5 + DISTANCE, lastScore5.distanceRun);
		PlayerPrefs.SetInt(LAST_SCORE_5 + COINS, lastScore5.coins);
		PlayerPrefs.SetInt(LAST_SCORE_5 + BONUS, lastScore5.bonus);
		
		PlayerPrefs.SetInt(LAST_SCORE_6 + SCORE, lastScore6.score);
		PlayerPrefs.SetInt(LAST_SCORE_6 + DISTANCE, lastScore6.distanceRun);
		PlayerPrefs.SetInt(LAST_SCORE_6 + COINS, lastScore6.coins);
		PlayerPrefs.SetInt(LAST_SCORE_6 + BONUS, lastScore6.bonus);
		
		// The plane choice is saved here as well as in updateCurrentPlane.
		PlayerPrefs.SetInt(PLANE_SELECTED_TYPE, (int)curPlaneType);
		
		PlayerPrefs.Save();
		
	}
	
	/// <summary>
	/// Writes sensor, both volumes and the tutorial flag together.
	/// </summary>
	public void updateSettingsValue()
	{
		PlayerPrefs.SetFloat(SENSOR_VALUE, sensorValue);
		PlayerPrefs.SetFloat(MUSIC_VOLUME, musicVolume);
		PlayerPrefs.SetFloat(SOUND_VOLUME, soundVolume);
		PlayerPrefs.SetInt(SHOW_TUTORIAL, showTutorial);
		PlayerPrefs.Save();
		Debug.Log("musicVolume: " + musicVolume + "soundVolume" + soundVolume);
	}
	
	public void updateFB_Tweet_FreeGifts()
	{
		PlayerPrefs.SetInt(FACEBOOK_LIKED, facebookLiked);
		PlayerPrefs.SetInt(TWEET_FOLLOWED, tweetFollowed);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// The stored value also decides whether Crossed100Meters runs its schedule.
	/// </summary>
	public void updateShowTutorial(int value)
	{
		showTutorial = value;
		PlayerPrefs.SetInt(SHOW_TUTORIAL, showTutorial);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Each called method saves on its own, so this flushes prefs three times.
	/// </summary>
	public void UpdateAll()
	{
		updatePlaneUnlockStates();
		updateSettingsValue();
		updateFB_Tweet_FreeGifts();
	}
	
	public void updatePlaneUnlockStates()
	{
		PlayerPrefs.SetInt(PLANE_2_UNLOCKED, plane2_Unlocked);
		PlayerPrefs.SetInt(PLANE_3_UNLOCKED, plane3_Unlocked);
		PlayerPrefs.SetInt(PLANE_4_UNLOCKED, plane4_Unlocked);
		PlayerPrefs.SetInt(PLANE_5_UNLOCKED, plane5_Unlocked);
		
		PlayerPrefs.Save();
	}
	
	//Singleton
	static PlayerData thisPointer;
	/// <summary>
	/// Creates the instance on first use; construction reads prefs and counts a launch.
	/// </summary>
	public static PlayerData GetInstance()
	{
		if(thisPointer == null)
			thisPointer = new PlayerData();
		
		return thisPointer;
	}
	
	/// <summary>
	/// Reloads saved values into the same instance instead of making a new one, so it counts
	/// another launch; run fields such as curDistanceCounter, playerPower and gameIsPaused keep
	/// their values, and speedUpDown and speedLeftRight are not recomputed.
	/// </summary>
	public void clearInstance()
	{
		loadScores();
	}
}
