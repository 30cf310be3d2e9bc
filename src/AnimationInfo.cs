/*
 * Plays the clip named animName on this object's Animation at a speed taken from
 * PlayerData.regularSpeed. With startOnPlay it plays once in Start and ignores
 * startAnimationPlayback. Without it, playback waits for that call, delayed by delayToPlayAnim
 * seconds when positive.
 */
using UnityEngine;

public class AnimationInfo : MonoBehaviour {

	public string animName;
	public float delayToPlayAnim;
	public bool loop;
	public bool startOnPlay;
	
	private PlayerData playerData;
	
	void Start () {
		
		playerData = PlayerData.GetInstance();
		
		if(startOnPlay == true){
			playAnimation();	
		}
		
	}
	
	public void startAnimationPlayback(){
		
		if(startOnPlay == true){
			return;	
		}
		
		if(delayToPlayAnim > 0.0f){
			Invoke ("playAnimation", delayToPlayAnim);
		}
		else{
			playAnimation();
		}
	}
	
	void playAnimation(){
		
		if(string.IsNullOrEmpty(animName)){
			return;	
		}
		
		Animation anim = this.GetComponent<Animation>();
		
		// Speed scales with the player, e.g. regularSpeed 15 gives clip speed 1.5.
		anim[animName].speed = playerData.regularSpeed/10.0f;
		
		
		if(loop == true){
			anim[animName].wrapMode = WrapMode.Loop;			
		}
		
		anim.Play(animName);
	}

}
