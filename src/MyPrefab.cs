using UnityEngine;

/**
 * A collidable object entering the scene, like e.g. an enemy or a supply box.
 */
public class MyPrefab : MonoBehaviour
{
	// The xyz boundary we calculated in advance to fit this thing
	public Vector3 boundary;
	
	// Some stuff can't rotate in place
	public bool prefabCanBeRotated;
	
	// Some stuff's X position we should fix
	public bool fixPlacementX;
	// Some stuff can have their own Z
	public float zPosOfMyPlacement;
	
	// If this is positive, when spawned the first time,
	// "AutoPath Controller" object will use the indexed anime curve
	public int autoPathAnimIndex = -1;
	// If this is positive, when spawned the first time,
	// "Main Camera" object will use the indexed anime curve
	public int changeCameraIndex = -1;
	
	public float cameraSpeed;
	
	public bool makeFlyOverUpAfterAnim;
	public bool theme_pillar;
	
	// Need to enable the correct one(s) when one of the power-up items spawn
	public GameObject powerMagnet;
	public GameObject powerNitrox;
	public GameObject powerShield;
	
	// Use this for initialization
	void Start ()
	{
	}
}
