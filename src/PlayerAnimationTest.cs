/*
 * Spawns a player from a prefab and draws a column of buttons, each playing one named clip on its
 * legacy Animation component. Each frame the run clip's speed creeps upward. Start must create the
 * player before Update uses it, and OnGUI draws nothing until the player exists.
 */
using UnityEngine;

public class PlayerAnimationTest : MonoBehaviour
{ 
	public GameObject m_playerPrefab = null;
	
	private GameObject m_player = null;
	/// <summary>
	/// Converts fractions of the screen into a pixel Rect; for example (0.025, 0.085, 0.2, 0.05) on
	/// a 1000×800 screen gives x 25, y 68, width 200, height 40.
	/// </summary>
	public static Rect screenRect(float tx, float ty, float tw, float th)
    {
        float x = tx * Screen.width;
        float y = ty * Screen.height;
        float width = tw * Screen.width;
        float height = th * Screen.height;

        return new Rect(x, y, width, height);
    }
	
	/// <summary>
	/// Base run speed; the run clip plays at twice this, so 0.75 starts it at 1.5.
	/// </summary>
	private float m_playerRunSpeed = 0.75f;
	float SensorValue = 1;
	void Start ()
	{		
		CreatePlayer();				
	}
	
	void CreatePlayer()
	{
		// A spawned instance of the prefab, so the speeds below are set on the player in the scene.
		m_player=(GameObject)Instantiate(m_playerPrefab);
		m_player.animation["run"].speed = m_playerRunSpeed * 2.0f;
		m_player.animation["jump"].speed = 1.5f;	
	}
	
    public void OnGUI()
    {
		if(null==m_player)
		{
			return;
		}
		// Buttons are 0.05 tall and step 0.06 apart, leaving a 0.01 gap; the sixteenth ends at
		// 0.025 + 15×0.06 + 0.05 = 0.975 of the height.
		float y=0.025f;		
		if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "run"))
		{
			// Play stops other clips in the same layer and starts the named one.
			m_player.animation.Play("run");		
		}
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "jump"))
        {
			m_player.animation.Play("jump");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "jumpfall"))
        {
			m_player.animation.Play("jumpfall");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "jumpland"))
        {
			m_player.animation.Play("jumpland");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "attack"))
        {
			m_player.animation.Play("attack");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "attackSlash"))
        {
			m_player.animation.Play("attackSlash");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "attackStab"))
        {
			m_player.animation.Play("attackStab");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "casting"))
        {
			m_player.animation.Play("casting");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "death"))
        {
			m_player.animation.Play("death");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "hit1"))
        {
			m_player.animation.Play("hit1");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "hit2"))
        {
			m_player.animation.Play("hit2");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "idle"))
        {
			m_player.animation.Play("idle");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "victory"))
        {
			m_player.animation.Play("victory");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "sitDown"))
        {
			m_player.animation.Play("sitDown");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "sitGetup"))
        {
			m_player.animation.Play("sitGetup");			
        }
		y += 0.06f;
        if (GUI.Button(screenRect(0.025f, y, 0.2f, 0.05f), "sitIdle"))
        {
			m_player.animation.Play("sitIdle");			
        }
    }
	
	// Update is called once per frame
	void Update ()
	{
		updatePlayer();
	}   			
	
	void updatePlayer()
	{
		// test change run speed
		m_playerRunSpeed += Time.deltaTime * 0.005f;
        // Grows 0.005 per second, so from 0.75 it reaches the 3.0 cap after 450 seconds.
        m_playerRunSpeed = Mathf.Clamp(m_playerRunSpeed, 0.5f, 3.0f);
		// Reapplied every frame, so this overrides the speed set in CreatePlayer.
		m_player.animation["run"].speed = m_playerRunSpeed * 2.0f;
	}
}
