/*
 * Builds an endless course ahead of the player from spawned pieces kept in four z-ordered lists:
 * main obstacle or tutorial pieces, left hills, right hills and water planes. While the player is
 * alive and present, each LateUpdate first removes pieces from the front of each list whose
 * recorded end z lies more than 500 units behind the player. Then, if the list is below its cap,
 * it adds one piece starting at the last piece's end z, stored in MyPrefab.zPosOfMyPlacement.
 * Start must run first, because it lowers the water source that every height is measured from and
 * creates the lists. The choice of main piece reads and consumes flags and counters in the shared
 * PlayerData.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectCreator : MonoBehaviour {
	/// <summary>
	/// Each path prefix gets a number appended and is loaded with Resources.Load, so the numbered
	/// prefabs must sit under a Resources folder; the matching length field below gives how many
	/// there are.
	/// </summary>
	private const string Prefab_Path_Pandora_Set = "p_Pandora_Set/p_pandora_";
	private const string Prefab_Path_Pandora_Difficult_Set = "p_Pandora_Set/difficulty_set/p_pandora_d_";
	private const string Prefab_Path_Pandora_Auto_Set = "p_Pandora_Set/AutoPilot/p_auto_";
	private const string Prefab_Path_Pandora_Power_Set = "p_Pandora_Set/PowerSet/p_power_";
	private const string Prefab_Path_Pandora_Tunnel_Set = "p_Pandora_Set/Tunnel/p_tunnel_";
	
	private const string Prefab_Path_Pillar_Set = "p_Pillar_Set/p_pillar_";
	private const string Prefab_Path_Pillar_Difficult_Set ="p_Pillar_Set/difficulty_set/p_pillar_d_";
	private const string Prefab_Path_Pillar_Auto_Set ="p_Pillar_Set/AutoPilot/p_auto_";
	private const string Prefab_Path_Pillar_Power_Set = "p_Pillar_Set/PowerSet/p_power_";
	private const string Prefab_Path_Pillar_Tunnel_Set = "p_Pillar_Set/Tunnel/p_tunnel_";
	
	private const string Prefab_Path_Tutorial_Set = "p_Tutorial_Set/p_tutorial_";

	/// <summary>
	/// Count of numbered prefabs for the matching path; createPandoraFloatingMountain uses it as
	/// setLength and draws numbers from 1 up to this value.
	/// </summary>
	public int lengthPandoraSet;
	public int lengthPandoraDifficultSet;
	public int lengthPandoraAutoSet;
	public int lengthPandoraPowerSet;
	public int lengthPandoraTunnelSet;
	
	public int lengthPillarSet;
	public int lengthPillarDifficultSet;
	public int lengthPillarAutoSet;
	public int lengthPillarPowerSet;
	public int lengthPillarTunnelSet;
	
	public GameObject[] mWaterEffectObjects;
	public GameObject mWaterSource;
	/// <summary>
	/// Indexed by the hill type chosen in createSideMountains, 0 or 1, clamped to the last element
	/// of the array.
	/// </summary>
	public GameObject[] mLeftSideMountainSet;
	public GameObject[] mRightSideMountainSet;
	/// <summary>
	/// Number of tutorial prefabs; they are loaded in order from 0 to this count minus one, each
	/// once.
	/// </summary>
	public int lengthTutorialSet;
	/// <summary>
	/// Next tutorial number to load; destroyAndClearAllList resets it to 0.
	/// </summary>
	private int currentTutorialIndex = 0;

	//used to reference ToonPlane script but in this script rather than
	//public because this script  cant reference the script from prefab
	//so this was the only way i knew to do it
	private ToonPlane toonPlaneScript;
	
	//private variable
	private GameObject mCurrentPrefab;
	
	//v2
	private List<GameObject> m_MainPrefabQueue;
	/// <summary>
	/// Each list is in spawn order, which is also increasing z, so the cleanup loops test only from
	/// the front and stop at the first piece that is kept.
	/// </summary>
	private List<GameObject> m_LeftSideQueue;
	private List<GameObject> m_RightSideQueue;
	private List<GameObject> m_WaterPlaneQueue;
	
	//min distance to spawn new prefab order to hide the
	//the delay of instantiate object.
	//start point for the prefab to be created from 
	//v2
	private float m_Object_displacement_position = 200.0f; 
	
	//target object to generate new prefab when it reach min distance
	//v2
	private float prefabStartPointz = 200.0f;
	
	/// <summary>
	/// Base z gap between the end of one main piece and the start of the next;
	/// createPandoraFloatingMountain shrinks it as distance grows.
	/// </summary>
	private float gapBetweenPrefabs = 200.0f;
	
	/// <summary>
	/// Side hills sit at x = -10 and +10; main pieces get a random x within plus or minus (4 × this
	/// − piece width).
	/// </summary>
	private int m_SideHillOffset = 10;
	/// <summary>
	/// Start moves the water source down by this amount once.
	/// </summary>
	private float mWaterLevelOffsetY = 12.0f;
	private PlayerData mPlayerData;
	/// <summary>
	/// Counts autopilot pieces placed in a row while power obstacles are requested; after two it
	/// gives a power piece and resets, so the pattern is auto, auto, power, and the count is shared
	/// by both themes.
	/// </summary>
	private int lastAutoPlacement = 0;

	/// <summary>
	/// When this has any element, its first element is spawned for every regular main piece in
	/// place of a loaded prefab.
	/// </summary>
	public GameObject[] mTestSet;
	
	void Start () 
	{
		// ToonPlane is looked up on this object first, and then on the object tagged PlayerParent.
		toonPlaneScript = this.GetComponent<ToonPlane> ();
		
		//just to be safe
		if(toonPlaneScript == null)
		{
			toonPlaneScript = GameObject.FindGameObjectWithTag("PlayerParent").GetComponent<ToonPlane>();
		}
		
		mPlayerData = PlayerData.GetInstance ();
		
		//As we have a weird camera setup in the game, we have to manually place everything
		//so at this time i have taken the y coordinate of player to be 0, and since water is a child
		//of player it also have its y coordinate as zero, which is not very good for ouralignment checks
		//so what i did now its that i moved the water down by mWaterLevelOffsetY units
		//so logically when the player is spawned at 0, and the water below its y, we choose a point
		//on the water to act as 0 for our all calculations 
		
		Vector3 waterPos = mWaterSource.transform.position;
		waterPos.y -= mWaterLevelOffsetY;
		mWaterSource.transform.position = waterPos;
		
		// The lists are created here, so LateUpdate and destroyAndClearAllList rely on Start
		// having run.
		m_MainPrefabQueue = new List<GameObject> ();
		m_LeftSideQueue = new List<GameObject> ();
		m_RightSideQueue = new List<GameObject> ();
		m_WaterPlaneQueue = new List<GameObject> ();
	}
	
	/// <summary>
	/// Destroys every spawned piece and resets the tutorial and autopilot counters; with the lists
	/// empty, the next LateUpdate rebuilds each list from its fallback start z.
	/// </summary>
	public void destroyAndClearAllList()
	{
		currentTutorialIndex = 0;
		lastAutoPlacement = 0;
		clearList (m_MainPrefabQueue);
		clearList (m_LeftSideQueue);
		clearList (m_RightSideQueue);
		clearList (m_WaterPlaneQueue);
	}
	
	private void clearList(List<GameObject> list)
	{
		// The list is null when this is called before Start has created it.
		if(list == null)
			return;
		for (int i = 0; i < list.Count; i++) 
		{
			GameObject obj = list [i];
			Destroy(obj);
		}	
		list.Clear ();	
	}
	
	public void CheckFPS()
	{
	}
	
	
	// Update is called once per frame
	void LateUpdate ()
	{	
		// Nothing is spawned or cleaned up while the player is dead or absent, so the lists stay
		// as they are.
		if(mPlayerData.isPlayerDead == true)
			return;
		
		if(toonPlaneScript.getPlayer() == null)
			return;
		
		// The tutorial state selects the tutorial pieces instead of obstacles; side hills and
		// water are built in both cases.
		if(mPlayerData.showTutorial == (int)PlayerData.Show_Tutorial.Tutorial)
		{
			createTutorialMountains();
		}
		else
		{
			createPandoraFloatingMountain ();
		}
		
		createSideMountains ();
		createWaterPlanes ();
	}
	
	/// <summary>
	/// Uses the same cleanup, cap and spacing as createPandoraFloatingMountain, but with a fixed
	/// 200 gap and a random piece from the plain Pandora set numbered 0 to lengthPandoraSet − 1.
	/// </summary>
	private void createMountainsPool()
	{
		Vector3 playerPos;
		playerPos = toonPlaneScript.getPlayer().transform.position;
		for (int i = 0; i < m_MainPrefabQueue.Count; i++) 
		{
			GameObject obj = m_MainPrefabQueue [i];
			float z = obj.GetComponent<MyPrefab> ().zPosOfMyPlacement;
			// Pieces ending more than 500 units behind the player are destroyed; i is stepped back
			// after RemoveAt so the next element is not skipped.
			if(z < playerPos.z - 500.0f)
			{
				m_MainPrefabQueue.RemoveAt(i);
				i--;
				Destroy(obj);
			}
			else
			{
				break;
			}
		}
		
		// At most six main pieces exist at once, and at most one is added per frame.
		if(m_MainPrefabQueue.Count >= 6)
			return;
		
		GameObject lastObj = null;
		if(m_MainPrefabQueue.Count > 0)
		{
			lastObj = m_MainPrefabQueue[m_MainPrefabQueue.Count - 1];			
		}
		
		Vector3 nextPlacementPos;
		// x and y come from the player's start position; only z follows the last piece.
		nextPlacementPos = toonPlaneScript.getPlayerStartPosition();
		
		if(lastObj != null)
		{
			MyPrefab myPrefabScript = lastObj.GetComponent<MyPrefab>();
			nextPlacementPos.z = myPrefabScript.zPosOfMyPlacement ;
		}
		else
		{
			// With no pieces yet, the first one starts at 200 + 200 = 400.
			nextPlacementPos.z = prefabStartPointz ;
		}
		
		// Example: a last piece ending at z 650 gives the next piece a start of 850.
		nextPlacementPos.z += gapBetweenPrefabs;
		GameObject randomObj = null;
		
		int randomNum = Random.Range(0,lengthPandoraSet);		
		randomObj = (GameObject) Instantiate(Resources.Load (Prefab_Path_Pandora_Set + randomNum, typeof (GameObject)));
		randomObj.SetActive(true);
		
		MyPrefab myPrefab = randomObj.GetComponent<MyPrefab>();
		if(myPrefab == null){
			Debug.Log("*** Error: ObjectCreator -> MyPrefab NULL ***");
			return;
		}
		
		// Instantiate without a position keeps the prefab's own position, so this world-space
		// Translate adds the placement on top of it.
		randomObj.transform.Translate(nextPlacementPos, Space.World);
		randomObj.SetActive(true);
		
		myPrefab.boundary = randomObj.collider.bounds.size;
		// End z is start z plus collider depth, for example 850 + 120 = 970; both the next piece
		// and the cleanup test read this value.
		myPrefab.zPosOfMyPlacement = nextPlacementPos.z + randomObj.collider.bounds.size.z;
		m_MainPrefabQueue.Add(randomObj);
	}
	
	/*
	 * 
	 *  The create the left and right mountains we just need to create the prefab at to 
	 *  sides and keep increasing the z to create there it for infinite runner
	 * 
	 * 
	*/
	
	private void createSideMountains()
	{
		Vector3 playerPos;
		// 0 or 1 selects the element of each side set; other themes keep 0.
		int pillarType = 0;
		playerPos = toonPlaneScript.getPlayer().transform.position;
		
		// Tunnel level change swaps the hill type for the current theme; themes other than
		// these two keep type 0. Both sides use it.
		if(mPlayerData.gameTheme == PlayerData.Game_Theme.Theme_Pandora_Mountains)
		{
			pillarType = 0;
			if(mPlayerData.addTunnelOnLevelChange == true)
			{
				pillarType = 1;
			}			
		}
		else if(mPlayerData.gameTheme == PlayerData.Game_Theme.Theme_Pillars)
		{
			pillarType = 1;
			if(mPlayerData.addTunnelOnLevelChange == true)
			{
				pillarType = 0;
			}
		}
		
		// A front hill is removed once its end lies more than 500 units behind the player.
		for (int i = 0; i < m_LeftSideQueue.Count; i++) 
		{
			GameObject obj = m_LeftSideQueue [i];
			float z = obj.GetComponent<MyPrefab>().zPosOfMyPlacement ;
			if(z < playerPos.z - 500.0f)
			{
				m_LeftSideQueue.RemoveAt(i);
				i--;
				Destroy(obj);
			}
			else
			{
				break;
			}
		}
		
		// Up to six hills exist per side, with one added per frame.
		if(m_LeftSideQueue.Count < 6)
		{
			GameObject player = toonPlaneScript.getPlayer();
			Vector3 playerPos2 = player.transform.position;
			
			GameObject lastObj = null;
			if(m_LeftSideQueue.Count > 0)
			{
				lastObj = m_LeftSideQueue[m_LeftSideQueue.Count - 1];
			}
			
			Vector3 nextPlacementPos = playerPos2;
			// Hills sit 2 units below the water; on the left side only, the first hill placed into
			// an empty list is set at water level instead.
			nextPlacementPos.y = (mWaterSource.transform.position.y - 2.0f);
			
			nextPlacementPos.x = -m_SideHillOffset;
			if(lastObj != null)
			{
				MyPrefab myPrefabScript = lastObj.GetComponent<MyPrefab>();
				nextPlacementPos.z = myPrefabScript.zPosOfMyPlacement ;
			}
			else
			{
				// The first hill on each side starts at z 0, behind the first main piece at 400.
				nextPlacementPos.z = 0 ;
				nextPlacementPos.y = mWaterSource.transform.position.y;
			}
			
			
			GameObject prefab = null;
						
			// The clamp keeps the index inside the array: with two elements type 1 stays 1, and
			// with one element it becomes 0.
			if(pillarType >= mLeftSideMountainSet.Length-1)
			{
				pillarType = mLeftSideMountainSet.Length-1;
			}
			prefab = (GameObject) Instantiate(mLeftSideMountainSet[pillarType], nextPlacementPos, Quaternion.identity);
			
			prefab.SetActive(true);
			
			prefab.GetComponent<MyPrefab>().boundary = prefab.collider.bounds.size;
			// Same end-z bookkeeping as the main pieces, read by the next hill and by cleanup.
			prefab.GetComponent<MyPrefab>().zPosOfMyPlacement = nextPlacementPos.z + prefab.collider.bounds.size.z;
			
			
			m_LeftSideQueue.Add(prefab);			
		}		
		
		//Left Side Mountains Ends Here
		
		
		//Right Side Mountains Starts Here
		
		for (int i = 0; i < m_RightSideQueue.Count; i++) 
		{
			GameObject obj = m_RightSideQueue [i];
			float z = obj.GetComponent<MyPrefab>().zPosOfMyPlacement ;
			if(z < playerPos.z - 500.0f)
			{
				m_RightSideQueue.RemoveAt(i);
				i--;
				Destroy(obj);
			}
			else
			{
				break;
			}
		}
		
		if(m_RightSideQueue.Count < 6)
		{
			GameObject player = toonPlaneScript.getPlayer();
			Vector3 playerPos2 = player.transform.position;
			
			GameObject lastObj = null;
			if(m_RightSideQueue.Count > 0)
			{
				lastObj = m_RightSideQueue[m_RightSideQueue.Count - 1];
			}
			
			Vector3 nextPlacementPos = playerPos2;
			nextPlacementPos.y = (mWaterSource.transform.position.y - 2.0f);
			
			// Mirrors the left side at positive x; the first right hill stays 2 units below the
			// water.
			nextPlacementPos.x = m_SideHillOffset;
			if(lastObj != null)
			{
				MyPrefab myPrefabScript = lastObj.GetComponent<MyPrefab>();
				nextPlacementPos.z = myPrefabScript.zPosOfMyPlacement ;
			}
			else
			{
				nextPlacementPos.z = 0 ;
			}
						
			GameObject prefab = null;
			// pillarType is chosen once above for both sides, so both show the same hill type.
			if(pillarType >= mRightSideMountainSet.Length-1)
			{
				pillarType = mRightSideMountainSet.Length-1;
			}
			prefab = (GameObject) Instantiate(mRightSideMountainSet[pillarType], nextPlacementPos, Quaternion.identity);
			
			prefab.SetActive(true);
			
			prefab.GetComponent<MyPrefab>().boundary = prefab.collider.bounds.size;
			prefab.GetComponent<MyPrefab>().zPosOfMyPlacement = nextPlacementPos.z + prefab.collider.bounds.size.z;
			
			m_RightSideQueue.Add(prefab);			
		}
	}
	
	/// <summary>
	/// Places the tutorial prefabs in order, one per frame while fewer than six main pieces exist,
	/// using the plain 200 gap.
	/// </summary>
	private void createTutorialMountains()
	{
		Vector3 playerPos;
		playerPos = toonPlaneScript.getPlayer().transform.position;
		for (int i = 0; i < m_MainPrefabQueue.Count; i++) 
		{
			GameObject obj = m_MainPrefabQueue [i];
			float z = obj.GetComponent<MyPrefab> ().zPosOfMyPlacement;
			if(z < playerPos.z - 500.0f)
			{
				m_MainPrefabQueue.RemoveAt(i);
				i--;
				Destroy(obj);
			}
			else
			{
				break;
			}
		}
		
		if(m_MainPrefabQueue.Count >= 6)
			return;
		
		GameObject lastObj = null;
		if(m_MainPrefabQueue.Count > 0)
		{
			lastObj = m_MainPrefabQueue[m_MainPrefabQueue.Count - 1];			
		}
		
		Vector3 nextPlacementPos;
		nextPlacementPos = toonPlaneScript.getPlayerStartPosition();
		
		if(lastObj != null)
		{
			MyPrefab myPrefabScript = lastObj.GetComponent<MyPrefab>();
			nextPlacementPos.z = myPrefabScript.zPosOfMyPlacement ;
		}
		else
		{
			nextPlacementPos.z = prefabStartPointz ;
		}
		
		nextPlacementPos.z += gapBetweenPrefabs;
		
		
		// Once every tutorial piece has been placed, nothing more is added, though passed pieces
		// are still cleaned up.
		if(currentTutorialIndex > lengthTutorialSet-1)
			return;
		
		GameObject tutorialObj = null;
		
		string tutorialStr = Prefab_Path_Tutorial_Set + currentTutorialIndex;
		
		tutorialObj = (GameObject) Instantiate(Resources.Load (tutorialStr, typeof (GameObject)));
		tutorialObj.SetActive(true);
		// The index advances before the MyPrefab check, so a piece without MyPrefab is not
		// retried.
		currentTutorialIndex++;
		
		MyPrefab myPrefab = tutorialObj.GetComponent<MyPrefab>();
		if(myPrefab == null){
			Debug.Log("*** Error: ObjectCreator -> MyPrefab NULL ***");
			return;
		}
		
		tutorialObj.transform.Translate(nextPlacementPos, Space.World);
		tutorialObj.SetActive(true);
		
		myPrefab.boundary = tutorialObj.collider.bounds.size;
		myPrefab.zPosOfMyPlacement = nextPlacementPos.z + tutorialObj.collider.bounds.size.z;
		m_MainPrefabQueue.Add(tutorialObj);
	}
	
	/// <summary>
	/// Chooses, places and records the next regular obstacle piece, spacing pieces closer together
	/// as the run's distance grows.
	/// </summary>
	private void createPandoraFloatingMountain()
	{
		if(toonPlaneScript.getPlayer() == null)
		{
			return;
		}
		Vector3 playerPos;
		playerPos = toonPlaneScript.getPlayer().transform.position;
		for (int i = 0; i < m_MainPrefabQueue.Count; i++) 
		{
			GameObject obj = m_MainPrefabQueue [i];
			float z = obj.GetComponent<MyPrefab> ().zPosOfMyPlacement;
			if(z < playerPos.z - 500.0f)
			{
				m_MainPrefabQueue.RemoveAt(i);
				i--;
				Destroy(obj);
			}
			else
			{
				break;
			}
		}
		
		if(m_MainPrefabQueue.Count >= 6)
			return;
		
		GameObject lastObj = null;
		if(m_MainPrefabQueue.Count > 0)
		{
			lastObj = m_MainPrefabQueue[m_MainPrefabQueue.Count - 1];			
		}
		
		Vector3 nextPlacementPos;
		nextPlacementPos = toonPlaneScript.getPlayerStartPosition();
		
		if(lastObj != null)
		{
			MyPrefab myPrefabScript = lastObj.GetComponent<MyPrefab>();
			nextPlacementPos.z = myPrefabScript.zPosOfMyPlacement ;
		}
		else
		{
			nextPlacementPos.z = prefabStartPointz ;
		}
		
		// The gap shrinks with distance: over 400 it is 150, over 800 it is 100, over 1200 it is
		// 70 and over 1800 it is 40; at distance 1000, a piece ending at 900 gives the next a
		// start of 1000.
		if(mPlayerData.curDistanceCounter > 1800.0f)
		{
			nextPlacementPos.z += gapBetweenPrefabs - 160;
		}
		else if(mPlayerData.curDistanceCounter > 1200.0f)
		{
			nextPlacementPos.z += gapBetweenPrefabs - 130;
		}
		else if(mPlayerData.curDistanceCounter > 800.0f)
		{
			nextPlacementPos.z += gapBetweenPrefabs - 100;
		}
		else if(mPlayerData.curDistanceCounter > 400.0f)
		{
			nextPlacementPos.z += gapBetweenPrefabs - 50;
		}else{
			nextPlacementPos.z += gapBetweenPrefabs;
		}
				
		GameObject randomObj = null;
		
		
		string randomPath = "";
		int setLength = 1;		
		
		bool pickFromWholeSet = false;
		bool beginnerLevelBool = true;
		
		
		// Priority within each theme is tunnel, then power obstacles, then difficult pieces while
		// the counter is positive, then the normal set; other themes leave an empty path and
		// setLength 1.
		if(mPlayerData.gameTheme == PlayerData.Game_Theme.Theme_Pandora_Mountains)
		{
			if(mPlayerData.addTunnelOnLevelChange == true)
			{
				// The flag is cleared so only one tunnel piece is placed per level change;
				// LateUpdate calls this before createSideMountains, so in a frame that adds a
				// piece the side hills already see the flag cleared.
				mPlayerData.addTunnelOnLevelChange = false;
				
				randomPath = Prefab_Path_Pandora_Tunnel_Set;
				setLength = lengthPandoraTunnelSet;
			}
			else if(mPlayerData.addPowerUpObstacles == true)
			{					
				if(lastAutoPlacement < 2)
				{
					randomPath = Prefab_Path_Pandora_Auto_Set;
					setLength = lengthPandoraAutoSet;
					lastAutoPlacement++;
				}
				else
				{
					randomPath = Prefab_Path_Pandora_Power_Set;
					setLength = lengthPandoraPowerSet;
					lastAutoPlacement = 0;
				}
				
			}
			else if(mPlayerData.showDifficultySet > 0)
			{
				randomPath = Prefab_Path_Pandora_Difficult_Set;
				setLength = lengthPandoraDifficultSet;
				// Each difficult piece uses up one from the PlayerData counter.
				mPlayerData.showDifficultySet -= 1;
			}
			else
			{
				randomPath = Prefab_Path_Pandora_Set;
				setLength = lengthPandoraSet;
			}
			
			
		}
		else if(mPlayerData.gameTheme == PlayerData.Game_Theme.Theme_Pillars)
		{
			if(mPlayerData.addTunnelOnLevelChange == true)
			{
				mPlayerData.addTunnelOnLevelChange = false;
				
				randomPath = Prefab_Path_Pillar_Tunnel_Set;
				setLength = lengthPillarTunnelSet;
			}
			else if(mPlayerData.addPowerUpObstacles == true)
			{
				
				mPlayerData.addPowerUpObstacles = false;
				
				if(lastAutoPlacement < 2)
				{
					randomPath = Prefab_Path_Pillar_Auto_Set;
					setLength = lengthPillarAutoSet;
					lastAutoPlacement++;
				}
				else
				{
					randomPath = Prefab_Path_Pillar_Power_Set;
					setLength = lengthPillarPowerSet;
					lastAutoPlacement = 0;
				}
			}
			else if(mPlayerData.showDifficultySet > 0)
			{
				randomPath = Prefab_Path_Pillar_Difficult_Set;
				setLength = lengthPillarDifficultSet;
				mPlayerData.showDifficultySet -= 1;
			}
			else
			{
				randomPath = Prefab_Path_Pillar_Set;
				setLength = lengthPillarSet;
			}
		}
		
		/*
		 * 
		 *  There are two different level paths we can choose from randomly.
		 *  Beginner <= 6 levels
		 * 	Advance >= 8 levels
		 * 
		*/
		
		if(mPlayerData.levelChanger <= 6)
		{
			pickFromWholeSet = false;
			beginnerLevelBool = true;
		}
		else  if(mPlayerData.levelChanger >= 8)
		{
			pickFromWholeSet = false;
			beginnerLevelBool = false;
		}
		
		// Cleared after every pick, so one raised flag yields one power-related piece.
		mPlayerData.addPowerUpObstacles = false;
		
		int randomNum = 1;
		if(pickFromWholeSet)
		{
			// Random.Range with ints excludes the upper bound; example with setLength 10: beginner
			// picks 1 to 5, advanced picks 6 to 10, so prefab files are numbered from 1.
			randomNum = Random.Range(1,setLength);
		}
		else if(beginnerLevelBool)
		{
			randomNum = Random.Range(1,setLength/2+1);
		}
		else
		{
			randomNum = Random.Range(setLength/2+1,setLength+1);
		}
		
		// Keeps the number within the set; for example, setLength 0 gives Random.Range(1,1) = 1,
		// which is clamped to 0.
		if(randomNum > setLength)
		{
			randomNum = setLength;
		}
		
		randomPath += randomNum;
		
		
		
		if(mTestSet != null && mTestSet.Length > 0)
		{
			Debug.Log("Running Test Set");
			// Spawned at the origin, so the later Translate puts it exactly at the placement
			// position.
			randomObj = (GameObject) Instantiate(mTestSet[0], Vector3.zero, Quaternion.identity);
		}
		else
		{
			randomObj = (GameObject) Instantiate(Resources.Load (randomPath, typeof (GameObject)));
		}
		
		randomObj.SetActive(true);
		
		MyPrefab myPrefab = randomObj.GetComponent<MyPrefab>();
		
		if(myPrefab == null){
			Debug.Log("*** Error: ObjectCreator -> MyPrefab NULL ***");
			return;
		}
		
		
		
		// Pieces that do not fix their x get a random x across the lane; width 30 gives xSpread 10
		// and an x from -10 to 10, while a width of 40 or more keeps the start x.
		if(myPrefab.fixPlacementX == false)
		{
			float pieceWidth = randomObj.collider.bounds.size.x;
			
			float xSpread = m_SideHillOffset*4 - pieceWidth;
			
			if(xSpread > 0)
			{
				nextPlacementPos.x = Random.Range(-xSpread,xSpread);
			}
			
		}
		
		randomObj.transform.Translate(nextPlacementPos, Space.World);
		randomObj.SetActive(true);
		
		myPrefab.boundary = randomObj.collider.bounds.size;
		// Records the end z, as for the other lists.
		myPrefab.zPosOfMyPlacement = nextPlacementPos.z + randomObj.collider.bounds.size.z;
		
		// A piece with a power slot shows one of its three power objects (0 shield, 1 magnet, 2
		// nitrox) and switches the other two off.
		if(myPrefab.powerShield != null)
		{
			int rerolls = 0;
			
			int powerRandomNum = Random.Range(0,3);
			// Up to three rerolls avoid repeating the last power, so a repeat is less likely but
			// still possible.
			while (powerRandomNum == lastPowerRandomNum && rerolls < 3) 
			{
				powerRandomNum = Random.Range(0,3);
				rerolls++;
			}
			
			lastPowerRandomNum = powerRandomNum;
			
			if(powerRandomNum == 0)
			{
				myPrefab.powerShield.SetActive(true);
				myPrefab.powerMagnet.SetActive(false);
				myPrefab.powerNitrox.SetActive(false);
			}
			else if(powerRandomNum == 1)
			{
				myPrefab.powerMagnet.SetActive(true);
				myPrefab.powerShield.SetActive(false);
				myPrefab.powerNitrox.SetActive(false);
			}
			else
			{
				myPrefab.powerNitrox.SetActive(true);
				myPrefab.powerShield.SetActive(false);
				myPrefab.powerMagnet.SetActive(false);
			}
		}				
		
		m_MainPrefabQueue.Add(randomObj);
	}

	/// <summary>
	/// Starts at -1 so the first power pick never rerolls.
	/// </summary>
	private int lastPowerRandomNum = -1;
	
	/// <summary>
	/// Spawns one random water effect 200 units ahead of the player, along the player's heading
	/// turned by a random yaw of -40 to 39 degrees, 1.2 above the water; the spawned object is not
	/// kept in any list.
	/// </summary>
	private void createWaterEffects()
	{
		if(mWaterEffectObjects == null || mWaterSource == null)
		{
			Debug.Log("createWaterEffects--> Returns");
			return;
		}
			
		
		GameObject player = toonPlaneScript.getPlayer();
		
		//we can store the waterPosition as it dont change.
		Vector3 waterPosition = mWaterSource.transform.position;
		
		//we can create a offset between plane x axis and object x axis as we only want the x with some off set
		Vector3 playerPosition = player.transform.position;

		GameObject randomObj = null;
		int randomNum = Random.Range(0,mWaterEffectObjects.Length);		
		randomObj = (GameObject) Instantiate(mWaterEffectObjects[randomNum], Vector3.zero, Quaternion.identity);
		randomObj.SetActive(true);
		
		//calculate which point we will put the object of in world using some random function as well as use +200 distance on z axis
		Vector3 nextPlacementPos = new Vector3(playerPosition.x ,waterPosition.y + 0.2f, playerPosition.z + m_Object_displacement_position);//point where object needs to be placed
		
		Quaternion placementRotation = Quaternion.Euler (0,Random.Range(-40, 40),0);
		// Combining the player's rotation with the random yaw makes the offset follow the
		// direction the player faces.
		placementRotation = player.transform.rotation * placementRotation;
		
		nextPlacementPos = player.transform.position + placementRotation * (Vector3.forward * m_Object_displacement_position);
		nextPlacementPos.y = waterPosition.y + 1.2f;
		
		randomObj.transform.Translate(nextPlacementPos, Space.World);
	}
	
	
	//v2
	private void createWaterPlanes()
	{
		// Water planes are copies of the water source laid end to end, with up to ten at once and
		// the first starting at z -10.
		Vector3 playerPos;
		playerPos = toonPlaneScript.getPlayer().transform.position;
		for (int i = 0; i < m_WaterPlaneQueue.Count; i++) 
		{
			GameObject obj = m_WaterPlaneQueue [i];
			float z = obj.GetComponent<MyPrefab> ().zPosOfMyPlacement;
			if(z < playerPos.z - 500.0f)
			{
				m_WaterPlaneQueue.RemoveAt(i);
				i--;
				Destroy(obj);
			}
			else
			{
				break;
			}
		}
		
		if(m_WaterPlaneQueue.Count >= 10)
			return;
		
		GameObject player = toonPlaneScript.getPlayer();
		Vector3 playerPosition = player.transform.position;
		
		GameObject lastObj = null;
		if(m_WaterPlaneQueue.Count > 0)
		{
			lastObj = m_WaterPlaneQueue[m_WaterPlaneQueue.Count - 1];			
		}
		
		Vector3 nextPlacementPos;
		nextPlacementPos = playerPosition;
		nextPlacementPos.y = mWaterSource.transform.position.y;
		
		if(lastObj != null)
		{
			MyPrefab myPrefabScript = lastObj.GetComponent<MyPrefab>();
			nextPlacementPos.z = myPrefabScript.zPosOfMyPlacement ;
		}
		else
		{
			nextPlacementPos.z = -10.0f;
		}
		
		GameObject plane = null;
		//Create water here
		plane =(GameObject) Instantiate(mWaterSource, Vector3.zero, Quaternion.identity);
		plane.transform.Rotate(new Vector3(270,0,0));
		// The placement is applied only when the copy's MyPrefab leaves x free; x is then a random
		// integer from -50 to 49.
		if(plane.GetComponent<MyPrefab>().fixPlacementX == false)
		{
			nextPlacementPos.x = Random.Range(-50,50);
			plane.transform.Translate(nextPlacementPos, Space.World);
		}
		plane.SetActive(true);
		
		plane.GetComponent<MyPrefab>().boundary = plane.collider.bounds.size;
		// Records the end z for the next plane and for cleanup.
		plane.GetComponent<MyPrefab>().zPosOfMyPlacement = nextPlacementPos.z + plane.collider.bounds.size.z;
		
		m_WaterPlaneQueue.Add(plane);
	}
}
