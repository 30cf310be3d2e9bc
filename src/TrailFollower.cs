/*
 * After every Update, places this object 0.5 units further along z than its target and logs the
 * position.
 */
using UnityEngine;

public class TrailFollower : MonoBehaviour 
{
    public   Transform mTargetToFollow;
    
    private   void Start()
    {
        
    }
    
    private   void LateUpdate()
    {
        Vector3 pos = mTargetToFollow.position;
        pos.z  += 0.5f;
        Debug.Log("trailPos :" + pos);
        transform.position = pos;
    }
}
