// Stand-in for the RevMob ad service's plug-in: a plain stand-in. There is no ad network here, so
// a fullscreen ad shows nothing and the listener object is told AdDidFail. Not the SDK's code.
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
	void AdDidReceive(string revMobAdType);
	void AdDidFail(string revMobAdType);
	void AdDisplayed(string revMobAdType);
	void UserClickedInTheAd(string revMobAdType);
	void UserClosedTheAd(string revMobAdType);
	void InstallDidReceive(string revMobAdType);
	void InstallDidFail(string revMobAdType);
}

public class RevMob
{
	readonly string listenerName;

	RevMob(string gameObjectName) { listenerName = gameObjectName; }

	/// <summary>Callbacks go to the active object of that name.</summary>
	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		return new RevMob(gameObjectName);
	}

	public void ShowFullscreen()
	{
		Debug.Log("RevMob: no ad network here, no ad shown");
		GameObject listener = GameObject.Find(listenerName);
		if(listener != null)
			listener.SendMessage("AdDidFail", "fullscreen");
	}
}
