/*
 * Passes each trigger contact to a ToonPlane, except objects tagged as the gold coin or one of
 * four power-ups. The ToonPlane comes from this object or, failing that, the PlayerParent-tagged
 * object.
 */
using UnityEngine;

public class PlaneNormalCollider : MonoBehaviour
{
	private ToonPlane toonPlaneScript;

	void Start()
	{
		toonPlaneScript = GetComponent<ToonPlane>();
		if(toonPlaneScript == null)
		{
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
	}
	/// <summary>
	/// On first enable this runs before Start, so the tagged lookup happens first. Start then
	/// replaces it with a ToonPlane on this object if there is one.
	/// </summary>
	void OnEnable()
	{
		if(toonPlaneScript == null)
		{
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
	}
	void OnTriggerEnter(Collider colliderObj)
	{
		if(colliderObj.gameObject.tag != "GoldCoin" && colliderObj.gameObject.tag != "PowerShield"  && colliderObj.gameObject.tag != "PowerMagnet"  && colliderObj.gameObject.tag != "PowerNitrox" && colliderObj.gameObject.tag != "PowerAutoPilot")
		{
			toonPlaneScript.OnNormalCollider(colliderObj);
		}
	}
}
