using UnityEngine;

public class PandoraPrefab : MonoBehaviour {

	public float nextPrefabTimeInterval = 5.0f;
	public float destroy_after = 50.0f;
	
	private GameObject m_SelfDestory_Obj;
	
	void Start () 
	{
		if(m_SelfDestory_Obj == null)
		{
			m_SelfDestory_Obj = this.gameObject;
		}
		
		// Runs once, so the object is destroyed destroy_after seconds after Start.
		Invoke ("selfDestroy", this.destroy_after);
	}
	
	private void selfDestroy()
	{
		CancelInvoke ("selfDestroy");
		if(m_SelfDestory_Obj != null)
		{
			Destroy (m_SelfDestory_Obj);
		}
		else
		{
			Destroy (this);
		}
	}
}
