/*
 * Runs the pause menu. The pause button, an application pause and pauseGameOnBackKeyPress all
 * reach onClickPauseButton. It pauses music, nearly freezes time, sets PlayerData.gameIsPaused and
 * swaps the button for the pause window. Resume restores time scale, the flag and music. Home also
 * clears pause state, updates scores outside the tutorial and asks GameSceneManager for the main
 * screen.
 */
using UnityEngine;

public class PauseButtonHandler : MonoBehaviour {
	
	public GameObject pause_Button;
	public GameObject pause_Window;
	public GameObject resume_Button;
	public GameObject home_Button;
	
	private AudioManager mAudioManager;
	private GameSceneManager sceneManager;
		
	// Use this for initialization
	void Start () {
	
		mAudioManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioManager>();
		sceneManager = GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
		
		pause_Button.SetActive(true);
		pause_Window.SetActive(false);
		
		UIEventListener.Get(pause_Button).onClick			+= onClickPauseButton;
		
	}
	
	void OnApplicationPause(bool isPause){
		
		Debug.Log("Game Paused");
		
		if(isPause){
			onClickPauseButton(pause_Button);
		}
	}
	
	public void pauseGameOnBackKeyPress(){
		onClickPauseButton(pause_Button);
		
	}
	
	/// <summary>
	/// Lets the screen sleep only if the window is still open when the timer fires; CancelInvoke
	/// drops further pending calls queued by repeated pauses.
	/// </summary>
	void resetSleepTimeOut(){
		
		CancelInvoke("resetSleepTimeOut");
		
		if(pause_Window.activeSelf){
			Screen.sleepTimeout = SleepTimeout.SystemSetting;	
		}
	}
	
	void onClickPauseButton(GameObject button){
		
		// No pause once the player is dead, so the window never opens over that state.
		if(PlayerData.GetInstance().isPlayerDead == true){
			return;	
		}
		
		mAudioManager.PauseBackGroundMusic();
		// Time scale stays just above zero so the scaled-time Invoke below can still fire.
		Time.timeScale = 0.00001f;
		// Invoke counts scaled time, so the delay is scaled too: sleep returns after 15 real seconds.
		Invoke ("resetSleepTimeOut", 15.0f * Time.timeScale);
		
		PlayerData.GetInstance().gameIsPaused = true;
		
		pause_Window.SetActive(true);
		pause_Button.SetActive(false);
		
		
		// Removing before adding keeps each handler registered once, however often the game is
		// paused.
		UIEventListener.Get(resume_Button).onClick			-= onClickResumeButton;
		UIEventListener.Get(home_Button).onClick			-= onClickHomeButton;
		UIEventListener.Get(resume_Button).onClick			+= onClickResumeButton;
		UIEventListener.Get(home_Button).onClick			+= onClickHomeButton;
		
	}
	
	void onClickResumeButton(GameObject button){
		
		// The screen stays awake during play; only a long pause hands the setting back to the
		// system.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		pause_Window.SetActive(false);
		pause_Button.SetActive(true);
		
		Time.timeScale = 1.0f;
		PlayerData.GetInstance().gameIsPaused = false;
		
		mAudioManager.ResumeBackGroundMusic();
		
	}
	
	void onClickHomeButton(GameObject button){
		
	    Time.timeScale = 1.0f;
		PlayerData playerData = PlayerData.GetInstance();
		playerData.gameIsPaused = false;
		
		//Reset coins and powers in Tutorial.
		if(playerData.showTutorial == (int)PlayerData.Show_Tutorial.No_Tutorial){
			// Scores are updated only outside the tutorial; a tutorial run leaves them unchanged.
			playerData.updateScores();
		}
		 
		playerData.showGameScore = false; 
		
		sceneManager.ShowMainScreen();
		
		pause_Window.SetActive(false);
		pause_Button.SetActive(true);
	}

}
