/*
 * Starts the RevMob SDK once and shows full-screen ads, alternating between RevMob and a
 * full-screen ad method called on the Android activity; a failed RevMob ad also falls back to that
 * method. On other platforms the activity stays null, so only RevMob ads are requested.
 */
using System.Collections.Generic;
using UnityEngine;

public class RevMobAd : MonoBehaviour, IRevMobListener 
{
	AndroidJavaObject curActivity = null;
	private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>
	{
		{ "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
		{ "IOS", "YOUR_REVMOB_IOS_APP_ID" },
	};
	
	public RevMob revmob;
	int showChartBoostAdIndex = 0;
	
	void Awake()
	{
		initialize();
	}
	
	private void initialize()
	{
		if(revmob == null)
		{
			revmob = RevMob.Start(appIds, "RevMobAd");
		}
	}
	
	void Start()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		   	curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		}
		initialize();
    }
	
	public void showFullScreenAd()
	{
		// The counter alternates requests: a call at 0 shows RevMob and sets it to 1, the next
		// calls the activity and resets it to 0.
		if(showChartBoostAdIndex >= 1)
		{
			showChartBoostAdIndex = 0;
			Debug.Log("Requesting ChartBoost Ad");
			if(curActivity != null)
				curActivity.Call("showChartBoostFullScreenAd");
		}
		else
		{
			showChartBoostAdIndex++;
			Debug.Log("Requesting RevMob Ad");
			if(revmob == null)
			{
				initialize();
			}
			revmob.ShowFullscreen();
		}
	}
	
    // Events
    public void AdDidReceive(string revMobAdType)
	{
    }

    /// <summary>
    /// Only this listener callback does anything; the others are empty.
    /// </summary>
    public void AdDidFail(string revMobAdType)
	{
		if(curActivity != null)
			curActivity.Call("showChartBoostFullScreenAd");
    }

    public void AdDisplayed(string revMobAdType)
	{
    }

    public void UserClickedInTheAd(string revMobAdType)
	{
    }

    public void UserClosedTheAd(string revMobAdType)
	{
    }

    public void InstallDidReceive(string revMobAdType)
	{
    }

    public void InstallDidFail(string revMobAdType)
	{
    }
}
