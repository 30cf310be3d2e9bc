/*
 * Shows and hides the player's power visuals and tracks the one shown effect in
 * currentActivatedPower. ActivatePowerEffect hides the previous effect and the magnet collider
 * before turning on the new one, and DisablePowerEffect clears it. Near the end of a shield or
 * nitrox power, LateUpdate starts a 0.1 second loop that blinks the effect.
 */
using UnityEngine;

public class PlaneData : MonoBehaviour {
	
	public GameObject planeObject;
	public GameObject propeller;
	
	public GameObject shieldEffect;
	public GameObject magnetEffect;
	public GameObject magnetCollider;
	public GameObject nitroxEffect;
	public GameObject angryLookMask;
	public GameObject currentActivatedPower;
	PlayerData mPlayerData;
	// Use this for initialization
	void Start () 
	{
		mPlayerData = PlayerData.GetInstance ();
		// Picks up an effect already active in the scene, so the next activation or disable turns
		// it off.
		if(shieldEffect.activeSelf)
		{
			currentActivatedPower = shieldEffect;
		}
		else if(magnetEffect.activeSelf)
		{
			currentActivatedPower = magnetEffect;
		}
	}
	
	public void DeatcivateEffectIfAny ()
	{
		magnetCollider.SetActive(false);
		magnetEffect.SetActive (false);
		shieldEffect.SetActive (false);
		nitroxEffect.SetActive(false);
	}
	
	public void ActivatePowerEffect(PlayerData.Player_Power powerType)
	{			
		if(currentActivatedPower != null)
		{
			currentActivatedPower.SetActive(false);
			currentActivatedPower = null;
		}
		
		if(magnetCollider.activeSelf == true){
			magnetCollider.SetActive (false);
		}
		if(powerType == PlayerData.Player_Power.Power_Shield )
		{
			if(shieldEffect != null)
			{
				shieldEffect.SetActive(true);
				currentActivatedPower = shieldEffect;
			}
		}
		else if(powerType == PlayerData.Player_Power.Power_Magnet)
		{
			if(magnetEffect != null)
			{
				magnetEffect.SetActive(true);
				

				// The magnet also enables its collider, which every activation and disable turns
				// off again.
				magnetCollider.SetActive (true);
				
				currentActivatedPower = magnetEffect;
			}
		}else if(powerType == PlayerData.Player_Power.Power_Nitrox)
		{
			if(nitroxEffect != null)
			{
				nitroxEffect.SetActive(true);
				currentActivatedPower = nitroxEffect;
			}
		}
		else if(powerType == PlayerData.Player_Power.Power_AutoPilot)
		{
			// Autopilot has no effect object; it shows the angry mask when Random.Range(0,3)
			// returns 1, a one-in-three chance.
			currentActivatedPower = null;
			if(angryLookMask != null)
			{
				int randomNum = Random.Range(0,3);
				if(randomNum == 1)
				{
					angryLookMask.SetActive(true);
				}
				
			}
		}
	}
	
	public void DisablePowerEffect()
	{
		if(currentActivatedPower != null)
		{
			currentActivatedPower.SetActive(false);
		}
		if(magnetCollider.activeSelf == true){
			magnetCollider.SetActive (false);
		}
		
		if(angryLookMask != null && angryLookMask.activeSelf)
		{
			angryLookMask.SetActive(false);
		}
		
		currentActivatedPower = null;
	}
	
	
	void LateUpdate ()
	{			
		if(mPlayerData.playerPower == PlayerData.Player_Power.Power_Shield)
		{				
			if(currentActivatedPower != null && mPlayerData.powerRemainingTimer <=10.0f){
				// Shield starts blinking at 10 seconds left and nitrox at 15; the loop then
				// reschedules itself.
				Invoke ("ShowFadeEffectOfLossingPower",0.1f);
			}
		}
		else if(mPlayerData.playerPower == PlayerData.Player_Power.Power_Nitrox)
		{				
			if(currentActivatedPower != null && mPlayerData.powerRemainingTimer <=15.0f){
				Invoke ("ShowFadeEffectOfLossingPower",0.1f);
			}
		}
	}
	
	private void ShowFadeEffectOfLossingPower()
	{
		CancelInvoke ("ShowFadeEffectOfLossingPower");
		// The loop ends when no effect is tracked, when the timer is 0.1 or below, or when the
		// power is magnet or autopilot.
		if(currentActivatedPower == null || mPlayerData.powerRemainingTimer <= 0.1f)
			return;
		
		
		if(mPlayerData.playerPower == PlayerData.Player_Power.Power_Magnet)
			return;
		
		if(mPlayerData.playerPower == PlayerData.Player_Power.Power_AutoPilot)
			return;
		
		
		// Toggles visibility every 0.1 seconds, which gives five blinks per second.
		currentActivatedPower.SetActive(!currentActivatedPower.activeSelf);
		
		Invoke ("ShowFadeEffectOfLossingPower",0.1f);
	}
}
