/*
 * Forwards pickups to ToonPlane.OnNormalCollider when a GoldCoin or one of the four power-up tags
 * enters the trigger, and ignores other tags. The ToonPlane comes from this object, or else from
 * the PlayerParent-tagged one.
 */
using UnityEngine;

public class CoinCollector : MonoBehaviour {

	private ToonPlane toonPlaneScript;
		// Use this for initialization
	
	
	void Start () {
	
		toonPlaneScript = this.GetComponent<ToonPlane>();
		if(toonPlaneScript == null){
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
		
	}
	
	void OnTriggerEnter(Collider colliderObj){
		
		string colliderTag = colliderObj.gameObject.tag;
		
		if(colliderTag == "GoldCoin"){
			
			toonPlaneScript.OnNormalCollider(colliderObj);			
		}
		else if(colliderTag == "PowerShield" || colliderTag == "PowerMagnet" || colliderTag == "PowerNitrox" || colliderTag == "PowerAutoPilot"){
			
			toonPlaneScript.OnNormalCollider(colliderObj);			
		}
		
	}
}
