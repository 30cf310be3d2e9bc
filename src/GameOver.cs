/*
 * Fills the game-over screen from PlayerData once, in Start. It shows only the plane model that
 * matches the current plane type. It writes score, distance, coins and bonus for the run just
 * played and for the high score. Each of five previous-score rows appears only when that record's
 * score is above zero. Nothing refreshes later, so values that change after Start are not shown.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	public Camera mainCamera;
	
	public GameObject  plane1;	
	public GameObject  plane2;
	public GameObject  plane3;
	public GameObject  plane4;
	public GameObject  plane5;
	
	/// <summary>
	/// The cur labels show the run just played; the high labels show the high-score record.
	/// </summary>
	public UILabel curScore;
	public UILabel curDistance;
	public UILabel curCoins;
	public UILabel curBonus;
	
	public UILabel highScore;
	public UILabel highDistance;
	public UILabel highCoins;
	public UILabel highBonus;
	
	/// <summary>
	/// Each lastScore group pairs a parent object with four labels, and the parent toggles the
	/// whole row.
	/// </summary>
	public GameObject lastScore2Parent;
	public UILabel lastScore2_score;
	public UILabel lastScore2_distance;
	public UILabel lastScore2_coins;
	public UILabel lastScore2_bonus;
	
	public GameObject lastScore3Parent;
	public UILabel lastScore3_score;
	public UILabel lastScore3_distance;
	public UILabel lastScore3_coins;
	public UILabel lastScore3_bonus;
	
	public GameObject lastScore4Parent;
	public UILabel lastScore4_score;
	public UILabel lastScore4_distance;
	public UILabel lastScore4_coins;
	public UILabel lastScore4_bonus;
	
	public GameObject lastScore5Parent;
	public UILabel lastScore5_score;
	public UILabel lastScore5_distance;
	public UILabel lastScore5_coins;
	public UILabel lastScore5_bonus;

	public GameObject lastScore6Parent;
	public UILabel lastScore6_score;
	public UILabel lastScore6_distance;
	public UILabel lastScore6_coins;
	public UILabel lastScore6_bonus;

	public UILabel totalCoins;

	PlayerData playerData;

	void Start () {
		playerData = PlayerData.GetInstance();
		
		// All five models are hidden first so at most one shows. A plane type other than the five
		// checked leaves none visible.
		plane1.SetActive(false);
		plane2.SetActive(false);
		plane3.SetActive(false);
		plane4.SetActive(false);
		plane5.SetActive(false);
		
		if(playerData.curPlaneType == PlayerData.Plane_Type.Plane_1) {
			plane1.SetActive(true);
		}
		else if(playerData.curPlaneType == PlayerData.Plane_Type.Plane_2) {
			plane2.SetActive(true);
		}
		else if(playerData.curPlaneType == PlayerData.Plane_Type.Plane_3) {
			plane3.SetActive(true);
		}
		else if(playerData.curPlaneType == PlayerData.Plane_Type.Plane_4) {
			plane4.SetActive(true);
		}
		else if(playerData.curPlaneType == PlayerData.Plane_Type.Plane_5) {
			plane5.SetActive(true);
		}
		
		
		
		// Each number becomes text by concatenating with an empty string, giving plain digits such
		// as 1500.
		totalCoins.text 	= "" + playerData.totalScore.coins;
		
		curScore.text 		= "" + playerData.curScore.score;
		curDistance.text 	= "" + playerData.curScore.distanceRun;
		curCoins.text 		= "" + playerData.curScore.coins;
		curBonus.text 		= "" + playerData.curScore.bonus;
		
		highScore.text 		= "" + playerData.highScore.score;
		highDistance.text 	= "" + playerData.highScore.distanceRun;
		highCoins.text 		= "" + playerData.highScore.coins;
		highBonus.text 		= "" + playerData.highScore.bonus;
		
		// Rows start hidden. A row whose score is 0 or below stays hidden, and its labels are left
		// as they were.
		lastScore2Parent.SetActive(false);
		lastScore3Parent.SetActive(false);
		lastScore4Parent.SetActive(false);
		lastScore5Parent.SetActive(false);
		lastScore6Parent.SetActive(false);

		// Each row is tested on its own, so gaps can appear. For example, lastScore2.score of 0
		// and lastScore3.score of 150 shows only the third row.
		if(playerData.lastScore2.score > 0) {
			lastScore2Parent.SetActive(true);
			
			lastScore2_score.text 		= "" + playerData.lastScore2.score;
			lastScore2_distance.text 	= "" + playerData.lastScore2.distanceRun;
			lastScore2_coins.text 		= "" + playerData.lastScore2.coins;
			lastScore2_bonus.text 		= "" + playerData.lastScore2.bonus;
		}
		
		if(playerData.lastScore3.score > 0) {
			lastScore3Parent.SetActive(true);
			
			lastScore3_score.text 		= "" + playerData.lastScore3.score;
			lastScore3_distance.text 	= "" + playerData.lastScore3.distanceRun;
			lastScore3_coins.text 		= "" + playerData.lastScore3.coins;
			lastScore3_bonus.text 		= "" + playerData.lastScore3.bonus;
		}
		
		if(playerData.lastScore4.score > 0) {
			lastScore4Parent.SetActive(true);
			
			lastScore4_score.text 		= "" + playerData.lastScore4.score;
			lastScore4_distance.text 	= "" + playerData.lastScore4.distanceRun;
			lastScore4_coins.text 		= "" + playerData.lastScore4.coins;
			lastScore4_bonus.text 		= "" + playerData.lastScore4.bonus;
		}
		
		if(playerData.lastScore5.score > 0) {
			lastScore5Parent.SetActive(true);
			
			lastScore5_score.text 		= "" + playerData.lastScore5.score;
			lastScore5_distance.text 	= "" + playerData.lastScore5.distanceRun;
			lastScore5_coins.text 		= "" + playerData.lastScore5.coins;
			lastScore5_bonus.text 		= "" + playerData.lastScore5.bonus;
		}

		if(playerData.lastScore6.score > 0) {
			lastScore6Parent.SetActive(true);
			
			lastScore6_score.text 		= "" + playerData.lastScore6.score;
			lastScore6_distance.text 	= "" + playerData.lastScore6.distanceRun;
			lastScore6_coins.text 		= "" + playerData.lastScore6.coins;
			lastScore6_bonus.text 		= "" + playerData.lastScore6.bonus;
		}
	}
}
