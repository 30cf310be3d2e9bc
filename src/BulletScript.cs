/*
 * Handles bullet hits: Awake caches the rigidbody position and the collider's smallest
 * half-extent. Trigger and collision contacts with a Collider1-tagged object are handled the same
 * way. Each destroys the object held in mSelfBulletPrefab and the hit object, and spawns an
 * explosion 0.2 units toward negative z from the bullet.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {
	
	public LayerMask layerMask;
	public GameObject mExplosionPrefab;
	public GameObject mExplosionBigPrefab;
	public GameObject mFallRockPrefab;
	public GameObject mSelfBulletPrefab;

	public Rigidbody myRigidbody;
	
	public float skinWidth = 0.1f;
	 
	private float minimumExtent;
	private float partialExtent;
	private float sqrMinimumExtent;
	private Vector3 previousPosition;
	// Use this for initialization
	void Awake () {
		previousPosition = myRigidbody.position;
    	// Smallest half-extent, e.g. extents (0.5, 0.2, 0.3) give 0.2; with skinWidth 0.1,
    	// partialExtent is 0.18 and sqrMinimumExtent 0.04.
    	minimumExtent = Mathf.Min(Mathf.Min(collider.bounds.extents.x, collider.bounds.extents.y), collider.bounds.extents.z);
		partialExtent = minimumExtent * (1.0f - skinWidth);
		sqrMinimumExtent = minimumExtent * minimumExtent;
	}

	void OnTriggerEnter(Collider colliderObj){
		
		string colliderTag = colliderObj.gameObject.tag;
		Debug.Log("OnTriggerEnter - " + colliderTag);

		if(colliderTag == "Collider1"){
			
			// Destroy takes effect at the end of the frame, so myRigidbody.position below is still
			// readable.
			Destroy(mSelfBulletPrefab);
			Vector3 explosionPos = myRigidbody.position;
			explosionPos.z-=0.2f;
			
			GameObject explosionObj = (GameObject)Instantiate(mExplosionPrefab,explosionPos,Quaternion.identity);
			
			explosionObj.SetActive(true);
			Destroy(colliderObj.gameObject);
			
		}
		
	}
	
	
	/// <summary>
	/// Same hit handling for non-trigger colliders, so either collider setup explodes the bullet.
	/// </summary>
	void OnCollisionEnter(Collision colliderObj){
		
		string colliderTag = colliderObj.gameObject.tag;
		Debug.Log("OnCollisionEnter - " + colliderTag);

		
		if(colliderTag == "Collider1"){
			
			Destroy(mSelfBulletPrefab);
			Vector3 explosionPos = myRigidbody.position;
			explosionPos.z-=0.2f;
			
			GameObject explosionObj = (GameObject)Instantiate(mExplosionPrefab,explosionPos,Quaternion.identity);
			
			explosionObj.SetActive(true);
			Destroy(colliderObj.gameObject);

		}
		
	}
}
