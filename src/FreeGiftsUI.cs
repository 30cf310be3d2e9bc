/*
 * Runs a free-gifts window that pays a one-time coin reward for liking a social page and another
 * for following a feed, then opens that page. Start wires the three buttons through
 * UIEventListener. It shows each check mark only when PlayerData holds the matching flag as 1. The
 * two click handlers use the check mark's active state as the guard that stops each 500-coin
 * reward from paying twice. Update copies the coin count from PlayerData to the label every frame.
 */
using UnityEngine;

public class FreeGiftsUI : MonoBehaviour {

	public GameObject buttonLikeUs;
	public GameObject buttonFollowUs;
	public GameObject buttonBack;
	public GameObject backWindow;
	public GameObject thisWindow;

	public GameObject fbCheck;
	public GameObject tweetCheck;

	public GameObject fbLikePageDialog;
	public GameObject buttonFBLike;
	public GameObject buttonNoThanksFB;
	
	public GameObject tweetPageDialog;
	public GameObject buttonTweetFollowPage;
	public GameObject buttonNoThanksTweet;

	public UILabel totalCoins;

	void Start () {
		UIEventListener.Get(buttonBack).onClick += onClickBackButton;
		UIEventListener.Get(buttonLikeUs).onClick += onClickLikeUsButton;
		UIEventListener.Get(buttonFollowUs).onClick += onClickFollowUsButton;
		
		totalCoins.text = "" + PlayerData.GetInstance().totalScore.coins;

		// Both marks start hidden, so only a saved flag equal to exactly 1 turns one on. Any other
		// value, such as 0, leaves that reward claimable.
		fbCheck.SetActive(false);
		tweetCheck.SetActive(false);

		PlayerData playerData = PlayerData.GetInstance();

		if(playerData.facebookLiked == 1) {
			fbCheck.SetActive(true);
		}
		if(playerData.tweetFollowed == 1) {
			tweetCheck.SetActive(true);
		}
	}

	void Update () {
		totalCoins.text = "" + PlayerData.GetInstance().totalScore.coins;
	}

	void onClickBackButton(GameObject button) {
		Debug.Log ("FreeGifts - back");
		thisWindow.SetActive(false);
		backWindow.SetActive(true);
	}
	
	void onClickLikeUsButton(GameObject button) {
		
		// The visible check mark, not the saved flag, decides whether coins are paid. For example,
		// coins of 1200 become 1700 on the first tap and stay 1700 on later taps. The flag is set
		// before both PlayerData update calls run.
		if(!fbCheck.activeSelf) {
			PlayerData playerData = PlayerData.GetInstance();
			playerData.totalScore.coins += 500;
			
			fbCheck.SetActive(true);
			playerData.facebookLiked = 1;
			playerData.updateFB_Tweet_FreeGifts();
			playerData.updateTotalCoins();
		}
		
		// The page opens on every tap, rewarded or not. On Android a method on the current
		// activity opens it; on other platforms it opens through Application.OpenURL.
		if(Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			jo.Call("openFacebookLikePage");
		}
		else {
			Application.OpenURL("https://www.facebook.com/pages/Sample-Studio/100000000000000");
		}
	}
	
	void onClickFollowUsButton(GameObject button) {
		
		// Same guard as the like handler, keyed on the follow check mark and the tweetFollowed
		// flag.
		if(!tweetCheck.activeSelf) {
			PlayerData playerData = PlayerData.GetInstance();
			playerData.totalScore.coins += 500;
			
			tweetCheck.SetActive(true);
			playerData.tweetFollowed = 1;
			playerData.updateFB_Tweet_FreeGifts();
			playerData.updateTotalCoins();
		}
		
		if(Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			
			jo.Call("openTweetFollowPage");
		}
		else {
			Application.OpenURL("https://twitter.com/samplestudio");
		}
	}
}
