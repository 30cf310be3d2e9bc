/*
 * Drives the player's plane for one run. Each enable looks up the tagged manager objects, shows
 * the plane model chosen in the player data, and resets position, speed and time scale. It then
 * plays an intro camera path whose finish event sets mStartFly. From then on Update moves the
 * plane every frame: tilt or the horizontal axis becomes roll and sideways speed, and swipes or
 * arrow keys become climb and dive states held in mFlyArea. The public handlers OnNormalCollider
 * and OnMagnetCollider collect coins and powers or mark the player dead. After a crash,
 * updatePlane runs a countdown, then records scores, requests an ad and returns to the main
 * screen.
 */
using UnityEngine;



/// <summary>
/// Unity adds an AudioSource to the object along with this component, because the attribute
/// requires one.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class ToonPlane : MonoBehaviour 
{
    /// <summary>
    /// Vertical state machine. The two Fly_ values mean updatePlane is climbing or diving.
    /// Flying_High and Flying_Below are set once a limit or bound is reached. Flying_Normal is set
    /// only by DisableAutoAnimation.
    /// </summary>
    public enum FlyArea{

       Flying_Normal,Flying_High,Flying_Below, 
       Fly_Down_To_BelowLimit,Fly_Up_To_UpperLimit
    };
	/// <summary>
	/// Stored in mCrashType by CreatePlaneCrash. OnNormalCollider passes the middle, left bound and
	/// right bound values.
	/// </summary>
	public enum Crash_Type{
		
		Crash_Collider_Middle,Crash_Collider_Left,
		Crash_Collider_Right,Crash_Left_Bound,
		Crash_Right_Bound
	}
    /// <summary>
    /// Heights in world units. They end a climb or dive in updatePlane, and DisableAutoAnimation
    /// compares against them to pick a fly area.
    /// </summary>
    private  float planeUpperFlyLimit  = 19.0f;
    private  float planeLowerFlyLimit  = 0.5f;
	
	/// <summary>
	/// When true, obstacle and side-bound hits return before any crash. The check comes first, so a
	/// shield is not used up either.
	/// </summary>
	private bool noCrashMode_Testing = false;
    
    /// <summary>
    /// The one plane child that CreatePlane shows; mPlaneData is read from it.
    /// </summary>
    private GameObject m_CurrentPlane;
	public GameObject startWaterFallMountain;
    public GameObject pandora_waterfall,pillar_waterfall;
	public GameObject startCameraAnimation;
    public Texture m_Texture_Secondary_Camera_BG;
    public Camera m_SecondaryCamera;
    public GameObject m_BulletPrefab;
    public GameObject m_BulletOrgin;
    public GameObject mHitCoinEffect;
    public GameObject mHitShieldEffect;
    public GameObject mHitMagnetEffect;
    public GameObject mHitNitroxEffect;
    public GameObject mHitAutoPilotEffect;
    public GameObject m_PlaneCrashExpolsionEffect;
    public GameObject m_UpperLimit;
    public GameObject m_LowerLimit;
    /// <summary>
    /// Indexed by ShowTutorial.textArrayIndex. Every entry needs an object assigned, because
    /// setTextObjectToInActive deactivates each one.
    /// </summary>
    public GameObject[] mTutorialTextSet;
	
    /// <summary>
    /// Set to this GameObject only on the first StartGameFly, so m_startPosition is the position at
    /// that first enable.
    /// </summary>
    private GameObject m_Player;
	private Vector3 m_startPosition;
    /// <summary>
    /// Forward world-z speed in units per second. It is used by the Translate in updatePlane and
    /// passed to the autopilot path.
    /// </summary>
    public float m_PlayerSpeed;
    /// <summary>
    /// Minimum seconds of Time.time between two bullets in fireBullet.
    /// </summary>
    private float mRateOfFire = 0.3f;
	/// <summary>
	/// Distance since the last 100 mark. It grows by 5 per second of game time, so at time scale 1
	/// it reaches 100 every 20 seconds.
	/// </summary>
	private float m_100_Mark_Counter = 0.0f;
	
    /// <summary>
    /// Starts true and is cleared in StartGameFly on any platform other than Android or iPhone. It
    /// selects tilt or keyboard steering in updatePlane.
    /// </summary>
    private bool mUseMobileTouch =  true;
	/// <summary>
	/// The Time.time before which fireBullet refuses to fire.
	/// </summary>
	private float mLastFireTimer = 0.0f;
    /// <summary>
    /// False during the intro camera path. Update moves the plane only after startPlaneFly sets it.
    /// </summary>
    public bool mStartFly =  false;
	public  bool isAnimationRunning =  false;
	private FlyArea mFlyArea  =  FlyArea.Flying_Below;
    private ObjectCreator mObjectCreator;
    private AudioManager mAudioManager;
    private PlayerData mPlayerData;
    private PlaneData mPlaneData;
    private RevMobAd mAdManager;
    private GameSceneManager mSceneManager;
    /// <summary>
    /// Crash countdown, set by CreatePlaneCrash and lowered once per frame in updatePlane.
    /// </summary>
    public   float waitToShowGameOver;
    public   Crash_Type mCrashType;
    private bool stopMusicOnPlayerCrash = true;

  
    private void Start() 
    {
    }
   
    /// <summary>
    /// Each enable starts a fresh run.
    /// </summary>
    void OnEnable()
    {
        StartGameFly();
    }
    
    /// <summary>
    /// The null check skips the clear if the ObjectCreator was never found.
    /// </summary>
    void OnDisable() 
    {
        if(mObjectCreator != null)
            mObjectCreator.destroyAndClearAllList();
    }
	
    /// <summary>
    /// Resets everything for a run, then starts the intro. The four tagged objects must exist in
    /// the scene, since each lookup result is used at once. mPlayerData must be set before
    /// CreatePlane reads the plane type.
    /// </summary>
    private void StartGameFly()
    {
        // Keeps the screen awake during play and asks for 60 frames per second.
        Screen.sleepTimeout =  SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        mStartFly = false;
        
        if(m_Player  ==  null)
        {
            m_Player = gameObject;
            m_startPosition = m_Player.transform.position;
        }
            
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            mUseMobileTouch = false;
        
        mPlayerData  =  PlayerData.GetInstance();
        mObjectCreator = GameObject.FindGameObjectWithTag("GameManager").GetComponent<ObjectCreator>();
        mAudioManager  =  GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioManager>();
        mAdManager  =  GameObject.FindGameObjectWithTag("AdManager").GetComponent<RevMobAd>();
        mSceneManager =  GameObject.FindGameObjectWithTag("GameSceneManager").GetComponent<GameSceneManager>();
        
        CreatePlane();
        
        // The intro scenery shows one waterfall chosen by theme: the Pandora one for the Pandora
        // theme, the pillar one for any other theme.
        if(startWaterFallMountain != null)
		{	
            startWaterFallMountain.SetActive(true);
            pandora_waterfall.SetActive(false);
            pillar_waterfall.SetActive(false);
            if(mPlayerData.gameTheme  ==  PlayerData.Game_Theme.Theme_Pandora_Mountains)
            	pandora_waterfall.SetActive(true);
            else
            	pillar_waterfall.SetActive(true);
        }
        
		// Position, fly area, speed, time scale, the crash's music stop and spawned objects are
		// reset on every enable, so re-enabling the object restarts a run.
		m_Player.transform.position = m_startPosition;
		mFlyArea = FlyArea.Flying_Below;
		stopMusicOnPlayerCrash = true;
		m_Player.transform.rotation = Quaternion.identity;
		mStartFly = false;
		m_100_Mark_Counter = 0;
        // The run restarts at regularSpeed. From the first flying frame, updatePlane turns this
        // into a clamped factor times regularSpeed.
        m_PlayerSpeed  =  mPlayerData.regularSpeed ;
        Time.timeScale = 1.0f;
        mPlayerData.resetDataOnFlyStart();
        mObjectCreator.destroyAndClearAllList();
        // Flight waits for the camera path. With no startCameraAnimation assigned, nothing here
        // calls startPlaneFly, so mStartFly stays false.
        startAnimation();
    }
    
    /// <summary>
    /// Registers startPlaneFly for the path's finish event and replays the path. Any pending
    /// delayed call to this method is cancelled first, so it cannot run a second time.
    /// </summary>
    private void startAnimation()
    {
        CancelInvoke("startAnimation");
        
        if(startCameraAnimation != null)
        {
            startCameraAnimation.SetActive(true);
            CameraPathEvent.AddListener(CameraPathEvent.ANIMATION_FINISHED, startPlaneFly);
            // Seek(0) rewinds the path, so a re-enabled run plays the intro from its start.
            startCameraAnimation.GetComponent<CameraPathBezierAnimator>().Seek(0);
            startCameraAnimation.GetComponent<CameraPathBezierAnimator>().Play();
        }
    }
    
    /// <summary>
    /// Called when the camera path finishes. It starts movement and hides the intro scenery and
    /// camera path.
    /// </summary>
    public void startPlaneFly()
    {
        mStartFly = true;
        // Paired with the AddListener in startAnimation, so each run registers the listener once.
        CameraPathEvent.RemoveListener(CameraPathEvent.ANIMATION_FINISHED, startPlaneFly);
        
        if(startWaterFallMountain != null)
		    startWaterFallMountain.SetActive(false);
		
        if(startCameraAnimation != null)
            startCameraAnimation.SetActive(false);
    }
    
    /// <summary>
    /// Hides all five plane children by tag, then shows the one matching curPlaneType; any value
    /// other than Plane_1 to Plane_4 gets Plane_5. It then sets up the model's legacy Animation
    /// clips. Each tag must exist on a direct child, because FindChildByTag returns null otherwise
    /// and SetActive would throw.
    /// </summary>
    private void CreatePlane()
    {
        FindChildByTag("Plane_1").SetActive(false);
        FindChildByTag("Plane_2").SetActive(false);
        FindChildByTag("Plane_3").SetActive(false);
        FindChildByTag("Plane_4").SetActive(false);
        FindChildByTag("Plane_5").SetActive(false);
        
        if(mPlayerData.curPlaneType == PlayerData.Plane_Type.Plane_1)
        {   
            m_CurrentPlane = FindChildByTag("Plane_1");
            m_CurrentPlane.SetActive(true);
            mPlaneData  =  m_CurrentPlane.GetComponent<PlaneData>();
        }
        else if(mPlayerData.curPlaneType == PlayerData.Plane_Type.Plane_2)
        {   
            m_CurrentPlane = FindChildByTag("Plane_2");
            m_CurrentPlane.SetActive(true);
            mPlaneData  =  m_CurrentPlane.GetComponent<PlaneData>();
        }
        else if(mPlayerData.curPlaneType == PlayerData.Plane_Type.Plane_3)
        {   
            m_CurrentPlane = FindChildByTag("Plane_3");
            m_CurrentPlane.SetActive(true);
            mPlaneData  =  m_CurrentPlane.GetComponent<PlaneData>();
        }
        else if(mPlayerData.curPlaneType == PlayerData.Plane_Type.Plane_4)
        {   
            m_CurrentPlane = FindChildByTag("Plane_4");
            m_CurrentPlane.SetActive(true);
            mPlaneData  =  m_CurrentPlane.GetComponent<PlaneData>();
        }
        else
        {    
            m_CurrentPlane = FindChildByTag("Plane_5");
            m_CurrentPlane.SetActive(true);
            mPlaneData  =  m_CurrentPlane.GetComponent<PlaneData>();
        }
        
        mPlaneData.DeatcivateEffectIfAny();
        
        // Each clip gets its own layer and a partial weight, so the wing clips and the looping
        // propeller can play at the same time. In legacy Animation, higher layers take weight
        // before lower ones.
        mPlaneData.planeObject.animation["wings_up"].speed = 0.25f;
        mPlaneData.planeObject.animation["wings_up"].layer = 1;
        mPlaneData.planeObject.animation["wings_up"].weight = 0.4f;
        
        mPlaneData.planeObject.animation["wings_down"].speed = 0.15f;
        mPlaneData.planeObject.animation["wings_down"].layer = 2;
        mPlaneData.planeObject.animation["wings_down"].weight = 0.4f;

        mPlaneData.planeObject.animation["propeller"].speed = 32.0f;
        mPlaneData.planeObject.animation["propeller"].layer = 10;
        // For Plane_1 only, the propeller clip is limited to the propeller transform and its
        // children, so the rest of the model stays free for the wing clips.
        if(mPlayerData.curPlaneType == PlayerData.Plane_Type.Plane_1)
            mPlaneData.planeObject.animation["propeller"].AddMixingTransform(mPlaneData.propeller.transform);
        mPlaneData.planeObject.animation.Play("propeller");

        mPlaneData.planeObject.animation["wing_left"].speed = 0.15f;
        mPlaneData.planeObject.animation["wing_left"].layer = 3;
        mPlaneData.planeObject.animation["wing_left"].weight = 0.1f;
        
        mPlaneData.planeObject.animation["wing_right"].speed = 0.15f;
        mPlaneData.planeObject.animation["wing_right"].layer = 4;
        mPlaneData.planeObject.animation["wing_right"].weight = 0.1f;
    }
    
    /// <summary>
    /// Scales clip speeds by regularSpeed / 140. At a regularSpeed of 140, the wing clips play at
    /// 1, wings_up at 1.6, and the propeller at 150.
    /// </summary>
    private void updateAnimationSpeed()
    {
        float mapToScale = mPlayerData.regularSpeed / 140.0f;
        
        mPlaneData.planeObject.animation["wings_up"].speed = 1.6f * mapToScale;
        mPlaneData.planeObject.animation["wings_down"].speed = mapToScale;
        mPlaneData.planeObject.animation["propeller"].speed = mPlayerData.regularSpeed + 10.0f;
        mPlaneData.planeObject.animation["wing_left"].speed = mapToScale;
        mPlaneData.planeObject.animation["wing_right"].speed = mapToScale;
    }
        
    /// <summary>
    /// Checks direct children only, not grandchildren, and returns the first match or null.
    /// </summary>
    private GameObject FindChildByTag(string tagName)
    {
        foreach(Transform child in transform)
        {
            if(child.CompareTag(tagName))
                return child.gameObject;
        }
        return null;
    }
    
    /// <summary>
    /// The back key is ignored while the game is already paused. On the frame it pauses the game,
    /// the plane is not moved.
    /// </summary>
    private void Update()
    {
        if(Application.platform == RuntimePlatform.Android && 
           Input.GetKeyDown(KeyCode.Escape) && mPlayerData.gameIsPaused == false)
        {
            // pause game, and dont close the app
            GameObject.FindGameObjectWithTag("GUIManager").GetComponent<PauseButtonHandler>().pauseGameOnBackKeyPress();
            return;
        }
        
        if(mStartFly)
            updatePlane();
    }
    
    /// <summary>
    /// Runs once per frame after the intro. It handles the death countdown, power expiry and
    /// time-scale recovery, and the speed and distance counters. It then turns input and fly state
    /// into a single world-space Translate.
    /// </summary>
    private void updatePlane()
    {
        if(mPlayerData.isPlayerDead == true)
        {   
            if(stopMusicOnPlayerCrash)
            {
                // Clearing the flag makes the music stop only once per crash; StartGameFly sets it
                // back for the next race.
                stopMusicOnPlayerCrash = false;
                mAudioManager.stopAllMusic();
            }
            // The check comes before the subtraction. Starting from 5.0, this branch first runs
            // about 51 frames after the crash, under a second at the 60 fps target.
            if(waitToShowGameOver <= 0.0f)
            {
                //update high score:
                mPlayerData.updateScores();
                // show ad if any:
                mAdManager.showFullScreenAd();
                // show game scores after ad closes or directly:
                mPlayerData.showGameScore = true;
                // Normal speed is restored before leaving, as Home from the pause window does.
                Time.timeScale = 1.0f;
                // show game scores:
                mSceneManager.ShowMainScreen();
            }
            waitToShowGameOver -=  0.1f;
            return;
        }

        // A power is switched off once its timer reaches zero. Without an active power, a time
        // scale above 1 drops by 0.1 per frame: 1.35 becomes 1.25, 1.15, 1.05, then 0.95, which is
        // clamped to 1.
        if(mPlaneData.currentActivatedPower != null && mPlayerData.powerRemainingTimer <= 0.0f)
        {
            mPlaneData.DisablePowerEffect();
            mPlayerData.PowerDeactivated();
        }
        else if(mPlaneData.currentActivatedPower == null && Time.timeScale >  1.0f)
        {
            Time.timeScale -= 0.1f;
            if(Time.timeScale < 1.0f)
                Time.timeScale = 1.0f;
        }

        // The previous value plus 0.005 per second is clamped to minVariation..maxVariation, then
        // multiplied by regularSpeed. The previous value is already that product, so the factor
        // settles at a bound. For example, with regularSpeed 140 and variations 0.8 to 1.2, 140
        // clamps to 1.2, giving 168, and 168 again on every later frame.
        m_PlayerSpeed   +=  Time.deltaTime * 0.005f;
        m_PlayerSpeed  =  Mathf.Clamp(m_PlayerSpeed, mPlayerData.minVariation, mPlayerData.maxVariation);   
        m_PlayerSpeed  = m_PlayerSpeed * mPlayerData.regularSpeed;
        
        // Distance grows by 5 per second of game time, so it grows faster while Time.timeScale is
        // above 1. OnNormalCollider ignores obstacles until it passes 10.
        mPlayerData.curDistanceCounter  += Time.deltaTime * 5;
        
        m_100_Mark_Counter += Time.deltaTime * 5;
        
        // Shrinks at the same 5 per second. Obstacle hits are ignored while it is above 0.1.
        if(mPlayerData.safeMarginAfterPowerEnds > 0)
        {
            mPlayerData.safeMarginAfterPowerEnds -= 5 * Time.deltaTime;
        }
        
        // A picked-up power runs down with the game time that passes while flying; at 0 it is
        // switched off above.
        if(mPlayerData.powerRemainingTimer > 0)
        {
            mPlayerData.powerRemainingTimer -= Time.deltaTime;
        }
        
        if(m_100_Mark_Counter >= 100)
        {
            m_100_Mark_Counter = 0;
            mPlayerData.Crossed100Meters();
        }
                      
        // The divisors turn input into quaternion components. A pitch of ±1.5 over 10 gives x =
        // ∓0.15. A full tilt roll of 3 over 2 gives z = -1.5 before the ±0.5 clamp.
        var rollDivisor = 2.0f;
        var pitchDivisor  =  10.0f;
        // Example: with a start height of 2 and a speedUpDown of 10, a climb rises 12 units per
        // second, and flight in any other state moves 2 units per second upward.
        var verticalSpeed = m_startPosition.y;
        var sidewaysSpeed = 0.0f;
        float posY = m_Player.transform.position.y;
        

        // A climb ends on the first frame the plane is above planeUpperFlyLimit. That frame's
        // vertical speed becomes the limit value, 19, rather than zero, and the state turns to
        // Flying_High.
        if(mFlyArea  == FlyArea.Fly_Up_To_UpperLimit)
        {   
            if(posY > planeUpperFlyLimit)
            {
                verticalSpeed = planeUpperFlyLimit;
                mFlyArea = FlyArea.Flying_High;
            }
            else
                verticalSpeed   += mPlayerData.speedUpDown;
        }
        
        // A dive ends the same way below planeLowerFlyLimit. That frame's vertical speed becomes
        // 0.5, and the state turns to Flying_Below.
        if(mFlyArea  == FlyArea.Fly_Down_To_BelowLimit)
        {   
            
            if(posY < planeLowerFlyLimit)
            {
                verticalSpeed = planeLowerFlyLimit;
                mFlyArea = FlyArea.Flying_Below;
            }
            else
                 verticalSpeed  -= mPlayerData.speedUpDown;

        }
          
        // Tilt steering. Pitch is ±1.5 only when verticalSpeed is beyond ±1, so it follows the
        // vertical motion. Roll comes from accelerometer x times sensorValue, held to ±3 and
        // ignored below 0.01.
        if(mUseMobileTouch)
        {
            var pitch = 0.0f;
            if(verticalSpeed > 1)
                pitch = 1.5f;
            else if(verticalSpeed < -1)
                pitch = -1.5f;
            
            var leftRightRotation = 0.0f;
            
            if(Mathf.Abs(Input.acceleration.x) > 0.01f)
            {
                leftRightRotation = Mathf.Clamp(Input.acceleration.x * mPlayerData.sensorValue, -3.0f, 3.0f);
            }
            Debug.Log("Input.acceleration.x: " + Input.acceleration.x  +  " leftRightRotation" + leftRightRotation);
            // The quaternion is built from raw components with w = 1. Quaternion.Lerp normalizes
            // the blend. Holding z to ±0.5 means any leftRightRotation beyond ±1 gives the same
            // bank.
            Quaternion targetRotation = new Quaternion((pitch/pitchDivisor) * -1 , 0, (leftRightRotation/rollDivisor) * -1, 1);
            if(targetRotation.z < -0.5f)
                targetRotation.z = -0.5f;
            if(targetRotation.z > 0.5f)
                targetRotation.z = 0.5f;
            
            // Sideways speed follows the raw accelerometer x, not the clamped roll. With x = 0.2
            // and speedLeftRight 50, it is 0.2 × 150 = 30 units per second.
            if(Mathf.Abs(targetRotation.z) > 0.0f)
            {
                sidewaysSpeed += Input.acceleration.x * (mPlayerData.speedLeftRight + 100);
            }
                          
            if(transform.rotation.z != leftRightRotation)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 0.05f + mPlayerData.sensorValue / 100);
            }
        }
        else
        {
            rollDivisor = 2.0f;
            pitchDivisor = 10.0f;
            
            var pitch = 0.0f;
            if(verticalSpeed > 1)
                pitch = 1.5f;
            else if(verticalSpeed < -1)
                pitch = -1.5f;
                
            float horizontalInput = Input.GetAxis("Horizontal");
            Quaternion targetRotation = new Quaternion((pitch/pitchDivisor) * -1 , 0, (horizontalInput/rollDivisor) * -1, 1);
            
            // Sideways speed here is -z × (speedLeftRight + 100). A full axis of 1 gives z = -0.5,
            // so with speedLeftRight 50 the plane moves 0.5 × 150 = 75 units per second along +x.
            if(Mathf.Abs(targetRotation.z) > 0.0f)
            {
                sidewaysSpeed += -(targetRotation.z * (mPlayerData.speedLeftRight + 100));
            }
            
            if(transform.rotation.z != targetRotation.z)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, 0.06f);
            }
            if(Input.GetKeyDown(KeyCode.UpArrow))
            	SwipeUp();
            else if(Input.GetKeyDown(KeyCode.DownArrow))
            	SwipeDown();
        }
            
        // Beyond 15 units per second sideways, one bank clip plays unless it is already running:
        // wing_right for negative x speed, wing_left for positive.
        if(sidewaysSpeed < -15.0f)
        {
            if(!mPlaneData.planeObject.animation.IsPlaying("wing_right"))
                mPlaneData.planeObject.animation.Play("wing_right");
        }
        else if(sidewaysSpeed > 15.0f)
        {
            if(!mPlaneData.planeObject.animation.IsPlaying("wing_left"))
                mPlaneData.planeObject.animation.Play("wing_left");
        }
                
        // verticalSpeed starts at the start height, and speedUpDown is added or subtracted while
        // climbing or diving.
        m_Player.transform.Translate(new Vector3(sidewaysSpeed, verticalSpeed, m_PlayerSpeed) * Time.deltaTime, Space.World);
    }

   
    /// <summary>
    /// Fires at most one bullet per mRateOfFire (0.3 s of Time.time), and only while flying and
    /// alive.
    /// </summary>
    public void fireBullet()
    {
        if(mPlayerData.isPlayerDead || mStartFly == false)
            return;
                
        if(mLastFireTimer < Time.time)
        {
            mLastFireTimer = Time.time + mRateOfFire;
            
            Vector3    bulletOrgin = m_BulletOrgin.transform.position;
            
            GameObject bullet = (GameObject)Instantiate(m_BulletPrefab, bulletOrgin, Quaternion.identity);
            bullet.transform.parent = m_Player.transform;
            bullet.SetActive(true);
            // The one-shot force is scaled by the physics step, so launch strength is the same at
            // any frame rate.
            bullet.rigidbody.AddForce(transform.forward * (100000.0f * Time.fixedDeltaTime));
        }
    }
    
    /// <summary>
    /// Only gold coins react. The CoinRotation on the collider's parent gets a journeyTime of 30
    /// and is flagged as pulled by the magnet, and a coin sound plays.
    /// </summary>
    public void OnMagnetCollider(Collider colliderObj)
    {
        string colliderTag  =  colliderObj.gameObject.tag;
        if(colliderTag == "GoldCoin")
        {
            colliderObj.transform.parent.gameObject.GetComponent<CoinRotation>().journeyTime = 30.0f;
            colliderObj.transform.parent.gameObject.GetComponent<CoinRotation>().attractionBcosOfMagnet = true;
            mAudioManager.playNextCoinPickSound();
        }
    }
    
    /// <summary>
    /// Dispatches on the hit collider's tag. Obstacles and side bounds can end the run, pickups are
    /// destroyed and start their effects, the upper and lower bounds adjust the fly state, and
    /// tutorial triggers show text.
    /// </summary>
    public void OnNormalCollider(Collider colliderObj)
    {
           
        string colliderTag  =  colliderObj.gameObject.tag;
        
        // The point on the collider's bounding box nearest the plane. Hit effects and the
        // explosion are placed there.
        Vector3 collisionPos = colliderObj.ClosestPointOnBounds(m_Player.transform.position);
                        
        // The distance check guards all three obstacle tags, so none counts in the first 10 m.
        if(mPlayerData.curDistanceCounter > 10 && (colliderTag == "Collider1" || colliderTag == "Collider2" || colliderTag == "Collider3"))
        {
            if(noCrashMode_Testing)
				return;
            // Obstacle rules, in order: a shield absorbs the hit and is used up; nitro and
            // autopilot pass through; the short safe margin after a power ends also protects. Only
            // then is the run lost.
            if(mPlayerData.playerPower  ==  PlayerData.Player_Power.Power_Shield)
            {   //remove shield
                mPlaneData.DisablePowerEffect();
                mPlayerData.PowerDeactivated();
                return;
            }
            if(mPlayerData.playerPower == PlayerData.Player_Power.Power_Nitrox)
                return;
            if(mPlayerData.playerPower == PlayerData.Player_Power.Power_AutoPilot)
                return;
            
            if(mPlayerData.safeMarginAfterPowerEnds > 0.1f)
                return;
            
            // From the next frame on, updatePlane runs only the game-over countdown.
            mPlayerData.isPlayerDead = true;
            CreatePlaneCrash(collisionPos, Crash_Type.Crash_Collider_Middle);
            
        }
        else if(colliderTag == "GoldCoin")
        {
            // The coin's parent holds the whole pickup, so it is hidden at once and destroyed. The
            // hit effect is made a child of the plane and removed after 2 seconds.
            colliderObj.transform.parent.gameObject.SetActive(false);
            Destroy(colliderObj.transform.parent.gameObject);
            
            GameObject hitEffect = (GameObject)Instantiate(mHitCoinEffect, collisionPos, Quaternion.identity);
            hitEffect.transform.parent = m_Player.transform;
            hitEffect.SetActive(true);
            
            mPlayerData.curScore.coins++;
            mAudioManager.playNextCoinPickSound();
            
            Destroy(hitEffect, 2.0f);
        }
        else if(colliderTag == "PowerShield")
        {
            // Each power pickup follows the same steps: remove the pickup, play a 2-second effect
            // parented to the plane and a sound, then tell PlayerData and PlaneData that the power
            // is active.
            Destroy(colliderObj.transform.parent.gameObject);
            
            GameObject hitEffect = (GameObject)Instantiate(mHitShieldEffect, collisionPos, Quaternion.identity);
            hitEffect.transform.parent = m_Player.transform;
            hitEffect.SetActive(true);
            
            mAudioManager.playHitPowerSound(PlayerData.Player_Power.Power_Shield);
            mPlayerData.PowerActivated(PlayerData.Player_Power.Power_Shield);
            mPlaneData.ActivatePowerEffect(PlayerData.Player_Power.Power_Shield);
            
            Destroy(hitEffect, 2.0f);
        }
        else if(colliderTag == "PowerMagnet")
        {
            Destroy(colliderObj.transform.parent.gameObject);
            
            GameObject hitEffect = (GameObject)Instantiate(mHitMagnetEffect, collisionPos, Quaternion.identity);
            hitEffect.transform.parent = m_Player.transform;
            hitEffect.SetActive(true);
            
            mAudioManager.playHitPowerSound(PlayerData.Player_Power.Power_Magnet);
            mPlayerData.PowerActivated(PlayerData.Player_Power.Power_Magnet);
            mPlaneData.ActivatePowerEffect(PlayerData.Player_Power.Power_Magnet);
            
            Destroy(hitEffect, 2.0f);
        }
        else if(colliderTag == "PowerNitrox")
        {
            Destroy(colliderObj.transform.parent.gameObject);
            
            GameObject hitEffect = (GameObject)Instantiate(mHitNitroxEffect, collisionPos, Quaternion.identity);
            hitEffect.transform.parent = m_Player.transform;
            hitEffect.SetActive(true);
            
            mAudioManager.playHitPowerSound(PlayerData.Player_Power.Power_Nitrox);
            mPlayerData.PowerActivated(PlayerData.Player_Power.Power_Nitrox);
            mPlaneData.ActivatePowerEffect(PlayerData.Player_Power.Power_Nitrox);
            
            Destroy(hitEffect, 2.0f);
        }
        else if(colliderTag == "PowerAutoPilot")
        {
            Destroy(colliderObj.transform.parent.gameObject);
            
            GameObject hitEffect = (GameObject)Instantiate(mHitAutoPilotEffect, collisionPos, Quaternion.identity);
            hitEffect.transform.parent = m_Player.transform;
            hitEffect.SetActive(true);
            
            mAudioManager.playHitPowerSound(PlayerData.Player_Power.Power_AutoPilot);
            
            Destroy(hitEffect, 2.0f);
            
            // The power starts only when the pickup sits under a MyPrefab_ParentSet object whose
            // autoPathAnimIndex is 0 or more. Otherwise just the effect and sound play.
            GameObject parentObj = FindParentByTag(colliderObj.transform, "MyPrefab_ParentSet");
            if( parentObj != null && parentObj.GetComponent<MyPrefab>().autoPathAnimIndex >= 0)
            {
                // Activated first: PowerActivated resets the time scale, which the path then sets.
                mPlayerData.PowerActivated(PlayerData.Player_Power.Power_AutoPilot);
                GameObject.FindGameObjectWithTag("PathAnimManager").
                	GetComponent<GamePathAnimationManager>().PlayAnimationIfMatched(
                				parentObj, m_Player.transform.position, m_PlayerSpeed);
            	mPlaneData.ActivatePowerEffect(PlayerData.Player_Power.Power_AutoPilot);
            }
        }
        else if(colliderTag == "StartBound")
        {
        }
        else if(colliderTag == "EndBound")
        {
            mAudioManager.coinSoundIndex = 0;
        }
        else if(colliderTag == "ObjectBoundary")
        {   
        }
        else if(colliderTag == "UpperBound")
        {   //plane above yAxis = 0 : so cannot go any more up
            // An upper-bound hit ends a climb early by switching to Flying_High. Other states are
            // left unchanged.
            if(mFlyArea == FlyArea.Fly_Up_To_UpperLimit)
                mFlyArea = FlyArea.Flying_High;
        }
        else if(colliderTag == "LowerBound")
        {   //plane below yAxis = 0 : so cannot go any more lower
            if(mFlyArea == FlyArea.Fly_Down_To_BelowLimit)
                mFlyArea = FlyArea.Flying_Below;
        }
        else if(colliderTag == "LeftBound")
        {   
		    if(noCrashMode_Testing)
				return;
            // Side bounds end the run with no power or distance check, so shields, nitro and
            // autopilot give no protection here.
            mPlayerData.isPlayerDead = true;
            CreatePlaneCrash(collisionPos, Crash_Type.Crash_Left_Bound);
        }
        else if(colliderTag == "RightBound")
        {   
		    if(noCrashMode_Testing)
				return;
            mPlayerData.isPlayerDead = true;
            CreatePlaneCrash(collisionPos, Crash_Type.Crash_Right_Bound);
        }
        else if(colliderTag == "TutorialCollider")
        {   
            int textIndex =  colliderObj.GetComponent<ShowTutorial>().textArrayIndex;
            // A textIndex below 0 shows no text, but the trigger can still end the tutorial below.
            if(textIndex >= 0)
            {
                // A new text replaces the one shown and the earlier text's pending hide call, so
                // each text shows for its own duration.
                setTextObjectToInActive();
                CancelInvoke("setTextObjectToInActive");
                mTutorialTextSet[textIndex].SetActive(true);
                Invoke("setTextObjectToInActive", colliderObj.GetComponent<ShowTutorial>().duration);
            }
            
            if(colliderObj.GetComponent<ShowTutorial>().tutorialEnds == true)
            {
                // tutorial finished
                mPlayerData.updateShowTutorial((int)PlayerData.Show_Tutorial.No_Tutorial);
            }
        }
    }
    
    /// <summary>
    /// Hides every tutorial text. It runs directly before a new text is shown, and later through
    /// Invoke after the shown text's duration.
    /// </summary>
    private void setTextObjectToInActive()
    {
        for(int i = 0; i < mTutorialTextSet.Length; i++)
        {
            mTutorialTextSet[i].SetActive(false);
        }
    }
    
    
    /// <summary>
    /// Ends autopilot by choosing a fly area from the current height: 19 or more is Flying_High,
    /// 0.5 or less is Flying_Below, and anything between is Flying_Normal. The power is then
    /// switched off.
    /// </summary>
    public void DisableAutoAnimation(bool changeFlyArea)
    {
        float playerPosY = m_Player.transform.position.y;
        if(playerPosY >= planeUpperFlyLimit)
            mFlyArea = FlyArea.Flying_High;
        else if(playerPosY <= planeLowerFlyLimit)
            mFlyArea =  FlyArea.Flying_Below;
        else
            mFlyArea =  FlyArea.Flying_Normal;
        
         mPlaneData.DisablePowerEffect();
        mPlayerData.PowerDeactivated();
    }
    
    /// <summary>
    /// Tests a point against a collider by counting ray hits. The collider is moved to layer 28 so
    /// the mask matches only that layer, a ray is cast from the point toward the bounds centre, and
    /// the layer is restored. It returns true when the hit count is even, 0 included.
    /// </summary>
    bool Contains(Collider col,Vector3 point)
    {
        Vector3 center = col.bounds.center;
        Vector3 directionVector = center - point;
        
        int defaultLayer = col.gameObject.layer;
        int temporaryLayer = 28;
        col.gameObject.layer = temporaryLayer;
        int mask = 1 << col.gameObject.layer;
        RaycastHit[] hit = Physics.RaycastAll(point, directionVector, Mathf.Infinity, mask);
        int count = hit.Length;
            
        bool isInside = (count % 2 == 0);
        col.gameObject.layer = defaultLayer;
        
        return isInside;
    }
    
    /// <summary>
    /// Walks up from the child's parent, so the child itself is never matched. Returns the nearest
    /// tagged ancestor or null.
    /// </summary>
    GameObject FindParentByTag(Transform child, string tagName)
    {
        Transform parent = child.parent;
        while (parent != null)
        {
            if(parent.CompareTag(tagName))
                return parent.gameObject;
            parent = parent.parent;
        }
        return null;
    }
    
    /// <summary>
    /// Records the crash type, plays the explosion sound and effect at the hit point, and starts
    /// the 5.0 countdown that updatePlane lowers each frame. Both branches do the same.
    /// </summary>
    private void CreatePlaneCrash(Vector3 collisionPos, Crash_Type crashType)
    {
        mCrashType  = crashType;
        if(mCrashType == Crash_Type.Crash_Collider_Middle)
        {
            mAudioManager.PlayExplosionSound();
            GameObject effects = (GameObject)Instantiate(m_PlaneCrashExpolsionEffect, collisionPos, Quaternion.identity);
            effects.SetActive(true);
            waitToShowGameOver = 5.0f;
        }
        else
        {
            mAudioManager.PlayExplosionSound();
            GameObject effects = (GameObject)Instantiate(m_PlaneCrashExpolsionEffect, collisionPos, Quaternion.identity);
            effects.SetActive(true);
            waitToShowGameOver = 5.0f;
        }
    }
   
    private void PlayerCrashedToCollider()
    {
    }
    
    public Vector3 getPlaneVectorPosition()
    {
        return m_Player.transform.position;
    }
    
    /// <summary>
    /// The position captured on the first enable, where every new run restarts.
    /// </summary>
    public Vector3 getPlayerStartPosition()
    {
        return m_startPosition;
    }
    
    public GameObject getPlayer()
    {
        return m_Player;
    }
    
    /// <summary>
    /// Up and down swipes map to a climb and a dive; left and right swipes do nothing here.
    /// </summary>
    public void onUserSwipe(SwipeDetector.Swipe_Type swipe)
    {
        if(swipe == SwipeDetector.Swipe_Type.Up)
        {
            SwipeUp();
        }
        else if(swipe == SwipeDetector.Swipe_Type.Down)
        {
            SwipeDown();
        }
        else if(swipe == SwipeDetector.Swipe_Type.Right)
        {
        }
        else if(swipe == SwipeDetector.Swipe_Type.Left)
        {
        }
    }
    
    /// <summary>
    /// Starts a climb from any state except Flying_High, with a sound and the wings_up clip unless
    /// it is already playing. In Flying_High, a swipe up changes nothing.
    /// </summary>
    private void SwipeUp()
    {
        if(mFlyArea != FlyArea.Flying_High)
        {
            mFlyArea =  FlyArea.Fly_Up_To_UpperLimit;
			mAudioManager.playPlaneDownUpSound();
            if(!mPlaneData.planeObject.animation.IsPlaying("wings_up"))
                mPlaneData.planeObject.animation.Play("wings_up");
        }
        else if(mFlyArea == FlyArea.Flying_Below || mFlyArea == FlyArea.Fly_Down_To_BelowLimit)
        {
            mFlyArea =  FlyArea.Fly_Up_To_UpperLimit;
            mAudioManager.playPlaneDownUpSound();
            if(!mPlaneData.planeObject.animation.IsPlaying("wings_up"))
                mPlaneData.planeObject.animation.Play("wings_up");
        }
        else if(mFlyArea == FlyArea.Flying_Normal)
        {
            mFlyArea = FlyArea.Fly_Up_To_UpperLimit;
        }
    }
    
    /// <summary>
    /// Starts a dive from any state except Flying_Below, with a sound and the wings_down clip
    /// unless it is already playing. In Flying_Below, a swipe down changes nothing.
    /// </summary>
    private void SwipeDown()
    {
        if(mFlyArea !=  FlyArea.Flying_Below)
        {
            mFlyArea = FlyArea.Fly_Down_To_BelowLimit;
			mAudioManager.playPlaneDownUpSound();
            if(!mPlaneData.planeObject.animation.IsPlaying("wings_down"))
                mPlaneData.planeObject.animation.Play("wings_down");
                
        }
        else if(mFlyArea == FlyArea.Flying_High || mFlyArea == FlyArea.Fly_Up_To_UpperLimit)
        {
            mFlyArea =  FlyArea.Fly_Down_To_BelowLimit;
            mAudioManager.playPlaneDownUpSound();
            if(!mPlaneData.planeObject.animation.IsPlaying("wings_down"))
                mPlaneData.planeObject.animation.Play("wings_down");
        }
        else if(mFlyArea == FlyArea.Flying_Normal)
        {
            mFlyArea = FlyArea.Fly_Down_To_BelowLimit;
        }
    }
    
    /// <summary>
    /// Translate here uses local space and moves by the whole position vector, with x first nudged
    /// by tilt or the horizontal axis, all scaled by frame time.
    /// </summary>
    private void PlaneMovementTest()
    {
        Vector3 playerPos = m_Player.transform.position;
        
        if(mUseMobileTouch)
        {
            playerPos.x  +=  Input.acceleration.x * 20.0f;
        }
        else
        {
            playerPos.x += Input.GetAxis("Horizontal") * Time.deltaTime;
        }
        m_Player.transform.Translate(playerPos * Time.deltaTime);   
    }   
}
