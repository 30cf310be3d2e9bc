/*
 * At start, pushes each child's rigidbody away from a random point within radius, with a random
 * whole-number force from 100 to 1999.
 */
using UnityEngine;
 
public class RockExplosion : MonoBehaviour {
 
	public float radius = 100.0F;
 	private float power = 10000.0F;
    void Start ()
    {
		foreach (Transform child in transform)
		{
            float piecePower = Random.Range(100, 2000);
			child.rigidbody.AddExplosionForce(piecePower, child.position + Random.insideUnitSphere * radius, radius, 3f);
		}
    }
}
