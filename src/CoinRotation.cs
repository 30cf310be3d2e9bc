/*
 * Drives a coin each frame in the first mode that applies: magnet attraction, normal attraction,
 * or spinning about its own y axis. Magnet attraction first eases the coin to a waypoint ahead of
 * the player and 6 units above it. It then homes onto the player while shrinking to 0.5 scale.
 * Normal attraction only straightens rotation and sets scale 3. Both flags are set from outside,
 * as CoinCollider does.
 */
using UnityEngine;

public class CoinRotation : MonoBehaviour {
	
	public LayerMask layerMask;
	public float skinWidth = 0.1f;
	
	private float RotationSpeed = 90.0f;
	private ToonPlane toonPlaneScript;
	private float minTravelDist = 15.0f;
	private float minDistance;
	
	/// <summary>
	/// Set to 3 in Start, giving 3 * 90 = 270 degrees of spin a second.
	/// </summary>
	private int randomMultiply;
	
	public bool attractionBcosOfMagnet;
	public bool normalAttractionTowardsPlayer;
	
	private float startTime;
	
	/// <summary>
	/// Magnet waypoint. A z of 0 means unset, so z is fixed once from the player; after that only x
	/// and y track the player.
	/// </summary>
	private Vector3 moveToPositionA;
	private Vector3 moveToPositionB;
	
	/// <summary>
	/// Becomes true once the coin is within 1 unit of the waypoint and is not reset here; after
	/// that the coin homes onto the player.
	/// </summary>
	private bool moveTowards;
	
	public float journeyTime = 10.0f;
	
	private Vector3 shrinkScaleMagnet;
	private Vector3 shrinkScaleNormal;
	
	// Use this for initialization
	void Start () {
		
		randomMultiply = 3;
		
		toonPlaneScript = this.GetComponent<ToonPlane>();
		if(toonPlaneScript == null){
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
		
		shrinkScaleNormal = new Vector3(3.0f,3.0f,3.0f);
		shrinkScaleMagnet = new Vector3(0.5f,0.5f,0.5f);
		
		moveToPositionA = Vector3.zero;
		moveToPositionB = Vector3.zero;
	
	}
	
	void OnEnable(){
		if(toonPlaneScript == null){
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
			Vector3 playerPos = toonPlaneScript.getPlayer().transform.position;
			Vector3 sourcePos = this.transform.position;
		
			float playerSpeed = toonPlaneScript.m_PlayerSpeed;
			
			if(attractionBcosOfMagnet == true){
				
				if(moveTowards == false){
						
						if(moveToPositionA.z == 0.0f){
							moveToPositionA = playerPos;
							// E.g. a player at z 100 flying at speed 20 puts the waypoint at z
							// 170, which stays put while the player advances.
							moveToPositionA.z+= playerSpeed + 50.0f;
						}
							
						
						moveToPositionA.x = playerPos.x;
						moveToPositionA.y = playerPos.y + 6.0f;
						
						float innerDistance = Vector3.Distance(sourcePos, moveToPositionA);
						if(innerDistance > 1.0f){
							
							this.transform.position = Vector3.Lerp(sourcePos, moveToPositionA, (playerSpeed/5.0f) * Time.deltaTime);

							this.transform.LookAt(toonPlaneScript.getPlayer().transform);
					
						}
						else{
							moveTowards = true;
						}
				}
				else{
					
					Vector3 innerPlayerPos = playerPos;
					innerPlayerPos.z+= 0.5f;
					this.transform.position = Vector3.Lerp(sourcePos, innerPlayerPos, (playerSpeed/4.0f) * Time.deltaTime);
					this.transform.localScale = Vector3.Lerp(this.transform.localScale, shrinkScaleMagnet, (playerSpeed/4.0f) * Time.deltaTime);
					this.transform.LookAt(toonPlaneScript.getPlayer().transform);

				}
			}
			else if(normalAttractionTowardsPlayer == true){

				// rotation.x is the quaternion's x component, not an angle; any nonzero value
				// resets rotation to identity.
				if(this.transform.rotation.x != 0.0f){
					this.transform.rotation = Quaternion.identity;
				}
				
				if(this.transform.localScale.x != shrinkScaleNormal.x){
					this.transform.localScale = shrinkScaleNormal;
				}
	
			}
			//Wheel Rotation
			else if(this.gameObject.activeSelf == true){
				
				transform.Rotate(0.0f, (randomMultiply * RotationSpeed) * Time.deltaTime, 0.0f, Space.Self);
				
			}
	}
}
