/*
 * Plays the game's sound through volumes and pause state read from the PlayerData singleton. It
 * keeps the background track and engine loop in step with pause. One-shot effects spawn copies of
 * prefab sound objects that are destroyed after their clip length. The four effect methods return
 * early when sound volume is zero or less. The Play overloads ignore PlayerData and build a bare
 * AudioSource at an emitter or point.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour {
	
	//public variables for sound effects:
	
	public GameObject startMusicIntro;
	public AudioSource backgroundMusicTrack;
	public AudioSource planeEngineSound;
	public AudioSource planeDownUpSound;
	
	/// <summary>
	/// Coin sounds played in turn; coinSoundIndex walks through them and wraps back to 0.
	/// </summary>
	public List<GameObject> mCoinPickUpAudioList;
	public int coinSoundIndex = 0;
	
	public AudioSource coinPickOnAutoPilot;
	
	public List<GameObject> mPowerPickUpAudioList;
	
	/***
	 * 0 - PowerShield
	 * 1 - PowerMagnet
	 * 2 - PowerNitrox
	 * 3 - PowerAutoPilot
	 * */
	
	public GameObject explosion_1;
	
	PlayerData playerData;
	
	/// <summary>
	/// Kept so a pause can stop the intro; once its object is destroyed after the clip length,
	/// Unity's null comparison treats this reference as null.
	/// </summary>
	AudioSource playingStartMusic = null;
	
	// Use this for initialization	
	void Start () {
					
	
	}
	
	/// <summary>
	/// Runs on each enable, after Awake on the first activation, so that first time
	/// ResumeBackGroundMusic is reached from both methods.
	/// </summary>
	void OnEnable(){
		
		playerData = PlayerData.GetInstance();		
		
		// The intro prefab must carry an AudioSource with a clip, since its length sets the
		// destroy delay.
		if(startMusicIntro != null && playerData.musicVolume > 0.0f){
			GameObject audioIntroObj = (GameObject)Instantiate(startMusicIntro,Vector3.zero,Quaternion.identity);
			playingStartMusic = audioIntroObj.GetComponent<AudioSource>();
			
			playingStartMusic.volume = playerData.musicVolume;
			audioIntroObj.SetActive(true);
			
			Destroy(audioIntroObj, playingStartMusic.clip.length);
		}
		
		if (PlayerData.GetInstance().gameIsPaused == false) {
			ResumeBackGroundMusic();
		}		
	}
	void StartBackGroundMusic(){
		
		ResumeBackGroundMusic();		
	}
	
	/// <summary>
	/// Fetches PlayerData before other methods run, as every method here reads playerData.
	/// </summary>
	void Awake(){
		if(playerData == null){
			playerData = PlayerData.GetInstance();	
		}
		if(playerData.musicVolume <= 0.0f){
			return;	
		}
		
		if (PlayerData.GetInstance().gameIsPaused == false) {
			ResumeBackGroundMusic();
		}
		
	}
	
	public void playPlaneDownUpSound(){	

		if(playerData.soundVolume <= 0.0f){
			return;	
		}

		planeDownUpSound.volume = playerData.soundVolume;
		planeDownUpSound.gameObject.SetActive(true);
		// Stop before Play makes a repeat call restart the clip from its beginning.
		planeDownUpSound.Stop();
		planeDownUpSound.Play();
	}
	
	public void PlayExplosionSound(){
	
		if(playerData.soundVolume <= 0.0f){
			return;	
		}

		GameObject explosionObj = (GameObject)Instantiate(explosion_1,Vector3.zero,Quaternion.identity);
		
		explosionObj.GetComponent<AudioSource>().volume = playerData.soundVolume;
		explosionObj.SetActive(true);
		Destroy(explosionObj, explosionObj.GetComponent<AudioSource>().clip.length);

	}
	
	public void playHitPowerSound(PlayerData.Player_Power powerType){
		
		if(playerData.soundVolume <= 0.0f){
			return;	
		}
		
		// Any power type not listed keeps index 0, the shield sound.
		int powerSoundIndex = 0;
		
		if(powerType == PlayerData.Player_Power.Power_Shield){
			powerSoundIndex = 0;				
		}
		else if(powerType == PlayerData.Player_Power.Power_Magnet){
			powerSoundIndex = 1;				
		}
		else if(powerType == PlayerData.Player_Power.Power_Nitrox){
			powerSoundIndex = 2;				
		}
		else if(powerType == PlayerData.Player_Power.Power_AutoPilot){
			powerSoundIndex = 3;				
		}
		
		GameObject powerAudioObj = (GameObject)Instantiate(mPowerPickUpAudioList[powerSoundIndex],Vector3.zero,Quaternion.identity);
		
		powerAudioObj.GetComponent<AudioSource>().volume = playerData.soundVolume;
		powerAudioObj.SetActive(true);
		Destroy(powerAudioObj, powerAudioObj.GetComponent<AudioSource>().clip.length);
		
	}

	public void playNextCoinPickSound(){
		if(playerData.soundVolume <= 0.0f){
			return;	
		}
	
		// Wrapping before use keeps an index set too high in the inspector in range; the list must
		// hold at least one entry.
		if(coinSoundIndex >= mCoinPickUpAudioList.Count){
			coinSoundIndex = 0;
		}
	
		GameObject coinObj = (GameObject)Instantiate(mCoinPickUpAudioList[coinSoundIndex],Vector3.zero,Quaternion.identity);
		
		// Above 0.3 the coin sound plays 0.2 below the setting, e.g. 0.8 becomes 0.6; at 0.3 or
		// less the prefab's own volume is kept.
		if(playerData.soundVolume > 0.3f)
		{
			coinObj.GetComponent<AudioSource>().volume = playerData.soundVolume - 0.2f;
		}

		coinObj.SetActive(true); 

		coinSoundIndex++;
		Destroy(coinObj, coinObj.GetComponent<AudioSource>().clip.length);
	}

	/// <summary>
	/// The engine sound pauses only when a background track is assigned; the intro is stopped
	/// rather than paused, so resuming does not bring it back.
	/// </summary>
	public void PauseBackGroundMusic () {
		
		if (backgroundMusicTrack != null) {
			backgroundMusicTrack.Pause();
			
			if (planeEngineSound != null) {
				planeEngineSound.Pause();
			}
		}
		
		if(playingStartMusic != null){
			playingStartMusic.Stop();	
		}		
	}
	
	public void stopAllMusic(){
		
		if (backgroundMusicTrack != null) {
			backgroundMusicTrack.Stop();
		}
		
		if (planeEngineSound != null) {
			planeEngineSound.Stop();
		}
	}
	
	/// <summary>
	/// Callers need not check pause state, because a paused game pauses here instead. The engine
	/// starts only if not already playing, at twice the music volume, e.g. 0.4 gives 0.8.
	/// </summary>
	public void ResumeBackGroundMusic () {
		
		if (playerData.gameIsPaused == true) {
			PauseBackGroundMusic();
			return;	
		}
		
		if(playerData.musicVolume <= 0.0f){
			return;	
		}
		
		if (backgroundMusicTrack != null) {
			backgroundMusicTrack.Play();
			
			if (planeEngineSound != null && !planeEngineSound.isPlaying) {
				float engineVolume = playerData.musicVolume * 2.0f;
				
				if(engineVolume > 0.0f){
					planeEngineSound.volume = engineVolume;
					planeEngineSound.Play();
				}
			}
		}	
	}
	
	public AudioSource Play (AudioClip clip, Transform emitter) {
		return Play (clip, emitter, 1f, 1f);
	}

	//Lets you set volume
	public AudioSource Play (AudioClip clip, Transform emitter, float volume) {
		return Play (clip, emitter, volume, 1f);
	}

	//Lets you set volume and pitch
	public AudioSource Play (AudioClip clip, Transform emitter, float volume, float pitch) {
		//Create an empty game object
		GameObject go = new GameObject ("Audio: " + clip.name);
		
		go.transform.position = emitter.position;
		// As a child of emitter the sound follows it, and destroying the emitter first also
		// destroys this object.
		go.transform.parent = emitter;
		
		//Create the source
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play ();
		// The returned source lives only until clip.length seconds pass, so callers must not hold
		// it past that.
		Destroy(go, clip.length);
		return source;
	}
	
	//Lets you set volume and pitch while playing the sound at a point in space
	public AudioSource Play (AudioClip clip, Vector3 point, float volume, float pitch) {
		//Create an empty game object
		GameObject go = new GameObject ("Audio: " + clip.name);
		// Fixed point with no parent, so the sound does not follow anything.
		go.transform.position = point;
		
		//Create the source
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.Play ();
		Destroy(go, clip.length);
		return source;
	}
	
	// Lets you play a clip at a point in space
	public AudioSource Play (AudioClip clip, Vector3 point) {
		return Play (clip, point, 1f, 1f);
	}
	
	//Lets you play a clip at a point in space at a certain volume
	public AudioSource Play (AudioClip clip, Vector3 point, float volume) {
		return Play (clip, point, volume, 1f);
	}
}
