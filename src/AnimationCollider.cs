/*
 * Relays trigger hits: when an object tagged Anim_Prefab enters this trigger, it logs the hit and
 * starts playback on that object's AnimationInfo.
 */
using UnityEngine;

public class AnimationCollider : MonoBehaviour {
	private ToonPlane toonPlaneScript;
	
	private GameObject animObject;
	private string animName;
	
	void Start () {
	
		toonPlaneScript = this.GetComponent<ToonPlane>();
		if(toonPlaneScript == null){
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}		
	}
	
	
	void OnTriggerEnter(Collider colliderObj){
		
		string colliderTag = colliderObj.gameObject.tag;
		
		if(colliderTag == "Anim_Prefab"){
			Debug.Log("Anim_Prefab");
			// GetComponent returns null when the component is absent, so every Anim_Prefab-tagged
			// collider needs an AnimationInfo or this line throws.
			colliderObj.GetComponent<AnimationInfo>().startAnimationPlayback();			
		}
		
	}
}
