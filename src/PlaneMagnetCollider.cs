/*
 * Passes trigger contacts with GoldCoin-tagged colliders to a ToonPlane, taken at Start from this
 * object or else from the PlayerParent-tagged object.
 */
using UnityEngine;

public class PlaneMagnetCollider : MonoBehaviour {
	
	private ToonPlane toonPlaneScript;
	
	void Start ()
	{
		toonPlaneScript = gameObject.GetComponent<ToonPlane>();
		if (toonPlaneScript == null)
		{
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
	}
	
	void OnTriggerEnter (Collider colliderObj)
	{
		string tagName = colliderObj.gameObject.tag;
		
		if (tagName == "GoldCoin")
		{
			// Relies on Start having already set toonPlaneScript.
			toonPlaneScript.OnMagnetCollider(colliderObj);
		}
	}
}
