/*
 * Keeps the attached AudioSource's volume equal to the player's sound volume, or to the music
 * volume when useSoundVolume is false. It applies the value at Start and again whenever the
 * setting changes. An AudioSource must be on the same object.
 */
using UnityEngine;

public class VolumeSetter : MonoBehaviour {
    
    /// <summary>
    /// The last level applied, so Update writes the volume only when the setting differs from it.
    /// </summary>
    private float previousVolumeLevel;
    private PlayerData playerData;
    public bool useSoundVolume = true;
    
	// Use this for initialization
	void Start () 
    {
        playerData = PlayerData.GetInstance();
        if(useSoundVolume)
        {
            previousVolumeLevel = playerData.soundVolume;
            GetComponent<AudioSource>().volume = playerData.soundVolume;
        }
        else
        {
            previousVolumeLevel = playerData.musicVolume;
            GetComponent<AudioSource>().volume = playerData.musicVolume;
        }
	}
    
    // Update is called once per frame
	void Update () {
        if(useSoundVolume && previousVolumeLevel != playerData.soundVolume)
        {
            previousVolumeLevel = playerData.soundVolume;
            GetComponent<AudioSource>().volume = playerData.soundVolume;
        }
        else if(!useSoundVolume && previousVolumeLevel != playerData.musicVolume)
        {
            previousVolumeLevel = playerData.musicVolume;
            GetComponent<AudioSource>().volume = playerData.musicVolume;
        }
	}
}
