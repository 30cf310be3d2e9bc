/*
 * Switches coins to normal attraction: a GoldCoin-tagged collider entering sets journeyTime 5 and
 * the attraction flag on its parent's CoinRotation. The tagged collider must therefore be the
 * child of an object holding CoinRotation, or these lines throw.
 */
using UnityEngine;

public class CoinCollider : MonoBehaviour {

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
			
			colliderObj.transform.parent.gameObject.GetComponent<CoinRotation>().journeyTime = 5.0f;
			colliderObj.transform.parent.gameObject.GetComponent<CoinRotation>().normalAttractionTowardsPlayer = true;
		}

	
	}
}
