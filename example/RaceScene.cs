/*
 * Builds the race scene and registers the course pieces. Build makes the sceneFly root with an
 * inactive templates child for objects meant to be copied (bullet, effects, hills, path animators,
 * one-shot sounds), then the player, course manager, audio, cameras, path manager, GUI, intro and
 * scenery, filling each script's fields with the objects it needs. The player is built first,
 * because most later parts follow or move its transform. BuildCourse then makes the course pieces
 * under a separate Resources root and registers each one by path, with SetLength and
 * TutorialLength keeping the pieces made equal to the set lengths given to ObjectCreator.
 */
using UnityEngine;
using static Kit;

/// <summary>The race (GameSceneManager.sceneFly) and the course pieces that ObjectCreator loads
/// from Resources, as the scripts expect them, with blank placeholder art.</summary>
static class RaceScene
{
	/// <summary>
	/// Pieces per themed set; both the ten length fields on ObjectCreator and the loop in
	/// BuildCourse read it, so changing it changes both.
	/// </summary>
	public const int SetLength = 4;
	/// <summary>
	/// Tutorial pieces are numbered from 0 and each uses its number as textArrayIndex, so this must
	/// not exceed TutorialTexts' length, which sets how many tutorial text objects the player gets.
	/// </summary>
	public const int TutorialLength = 3;
	static readonly string[] TutorialTexts = { "Tilt or steer left and right", "Swipe up to climb, down to dive", "Collect coins and power-ups" };

	public static GameObject Build()
	{
		GameObject root = Obj("sceneFly", null);
		// Everything under this inactive object stays inactive in the hierarchy, so the templates
		// do nothing until copied out.
		GameObject templates = Obj("templates", root, active: false);
		GameObject player = BuildPlayer(root, templates);
		ToonPlane plane = player.GetComponent<ToonPlane>();

		ObjectCreator creator = Obj("GameManager", root, tag: "GameManager").AddComponent<ObjectCreator>();
		creator.lengthPandoraSet = creator.lengthPandoraDifficultSet = creator.lengthPandoraAutoSet = creator.lengthPandoraPowerSet = creator.lengthPandoraTunnelSet = SetLength;
		creator.lengthPillarSet = creator.lengthPillarDifficultSet = creator.lengthPillarAutoSet = creator.lengthPillarPowerSet = creator.lengthPillarTunnelSet = SetLength;
		creator.lengthTutorialSet = TutorialLength;
		// Looks the water source up by name, so BuildPlayer must make a child called waterSource;
		// without it Find returns null and this line throws.
		creator.mWaterSource = player.transform.Find("waterSource").gameObject;
		// Both hill arrays list the pandora template first and the pillar one second, the same
		// order as the themes in BuildCourse.
		creator.mLeftSideMountainSet = new GameObject[] { Hill("leftHillPandora", templates), Hill("leftHillPillar", templates) };
		creator.mRightSideMountainSet = new GameObject[] { Hill("rightHillPandora", templates), Hill("rightHillPillar", templates) };

		BuildSound(root, templates);
		Obj("RevMobAd", root, tag: "AdManager").AddComponent<RevMobAd>();

		// The start offsets, 3 up and 10 back, equal the follow height and distance set just
		// below.
		GameObject mainCamera = Obj("mainCamera", root, 0, 3, -10, tag: "MainCamera");
		Camera main = mainCamera.AddComponent<Camera>();
		PlaneCameraFollow follow = mainCamera.AddComponent<PlaneCameraFollow>();
		follow.mTargetToFollow = player.transform;
		follow.distance = 10f;
		follow.height = 3f;
		// The zoom and side cameras carry the MainCamera tag as well, but start inactive.
		GameObject zoomCamera = Obj("animCamera1", root, tag: "MainCamera", active: false);
		CameraZoomFollowUp zoom = zoomCamera.AddComponent<CameraZoomFollowUp>();
		zoom.m_Camera_SelfPointer = zoomCamera.AddComponent<Camera>();
		zoom.mTargetToFollow = player.transform;
		GameObject sideCamera = Obj("animCamera2", root, tag: "MainCamera", active: false);

		GamePathAnimationManager paths = Obj("PathAnimManager", root, tag: "PathAnimManager").AddComponent<GamePathAnimationManager>();
		paths.pandoraPathAnimatorList = new GameObject[] { PathAnimator("pandoraPathAnimator", templates, player) };
		paths.pillarPathAnimatorList = new GameObject[] { PathAnimator("pillarPathAnimator", templates, player) };
		paths.mainCamera = main;
		// Index 0 is the main camera, 1 the zoom camera, 2 the side camera; auto pieces set
		// changeCameraIndex = 1 and autoPathAnimIndex = 0, both within these lists' sizes.
		paths.animCameraList = new Camera[] { main, zoom.m_Camera_SelfPointer, sideCamera.AddComponent<Camera>() };
		paths.autoBG_effect = Obj("autoBG_effect", root, active: false);

		BuildGUI(root);

		// The intro: a camera path whose end starts the flight, with the intro clip's end event
		// placed just before the path ends, while the intro is still on.
		GameObject intro = Obj("startCameraAnimation", root, active: false);
		// Moves its own introCamera child, which gets its own Camera, through three points
		// descending from (0, 20, -80) to (0, 4, -16).
		CameraPathBezierAnimator introPath = intro.AddComponent<CameraPathBezierAnimator>();
		introPath.animationObject = Obj("introCamera", intro).transform;
		introPath.animationObject.gameObject.AddComponent<Camera>();
		introPath.controlPoints = new Vector3[] { new Vector3(0, 20, -80), new Vector3(0, 12, -48), new Vector3(0, 4, -16) };
		introPath.pathSpeed = 33f;
		Animation introClip = Clips(intro, 2f, "intro");
		introClip.playAutomatically = true;
		// An animation event calls its function on components of the object playing the clip,
		// hence CameraCallbacks on this same object; 1.9 s is 0.1 s before the 2 s clip ends.
		introClip["intro"].clip.AddEvent(new AnimationEvent { time = 1.9f, functionName = "start_camera_anim_ends" });
		intro.AddComponent<CameraCallbacks>();
		plane.startCameraAnimation = intro;

		plane.startWaterFallMountain = Obj("startWaterFallMountain", root, 0, 0, 300);
		plane.pandora_waterfall = Waterfall("pandora_waterfall", plane.startWaterFallMountain);
		plane.pillar_waterfall = Waterfall("pillar_waterfall", plane.startWaterFallMountain);
		// The volume setter comes before Sound gives the object its source, and here
		// useSoundVolume keeps its default, unlike on the music objects.
		VolumeSetter volume = Obj("waterfallSound", root).AddComponent<VolumeSetter>();
		Sound(volume.gameObject, "waterfall", 10f, true, true);

		// The bounds sit at x -45 and 45, outside the 40-wide pieces, and stretch 200000 along z
		// so they cover the whole flight.
		Box(Obj("leftBound", root, -45, 0, 0, tag: "LeftBound"), 10, 400, 200000, false);
		Box(Obj("rightBound", root, 45, 0, 0, tag: "RightBound"), 10, 400, 200000, false);

		GameObject sun = Obj("sunParticle", root);
		sun.AddComponent<MoveSunParticle>().mTargetToFollow = player.transform;
		Obj("sunRays", sun).AddComponent<RayEffect>();
		Obj("sunGlow", sun).AddComponent<FaceCameraAlways>().playerToLookAt = player;
		// The sky starts 40 up and, with keepYAxisAtConstantHeight, is meant to keep that height
		// while following the player.
		PlayerFollower sky = Obj("skyFollower", root, 0, 40, 0).AddComponent<PlayerFollower>();
		sky.mTargetToFollow = player.transform;
		sky.keepYAxisAtConstantHeight = true;

		// Runs last; the pieces live under their own Resources root, not under sceneFly.
		BuildCourse();
		return root;
	}

	static GameObject BuildPlayer(GameObject root, GameObject templates)
	{
		// SwipeDetector falls back to this tag only when its own object lacks ToonPlane; here both
		// sit on the player.
		GameObject player = Obj("player", root, tag: "PlayerParent");
		ToonPlane plane = player.AddComponent<ToonPlane>();
		Box(player, 2, 1, 3, true);
		Rigidbody body = player.AddComponent<Rigidbody>();
		// A trigger or collision message needs a rigidbody on one side; making it kinematic stops
		// physics from moving the player.
		body.isKinematic = true;
		player.AddComponent<PlaneNormalCollider>();
		player.AddComponent<CoinCollector>();
		player.AddComponent<AnimationCollider>();
		player.AddComponent<SwipeDetector>();

		// Five models, each named and tagged Plane_1 to Plane_5, each with its own PlaneData,
		// propeller and inactive power-up effects.
		for(int i = 1; i <= 5; i++) {
			GameObject model = Obj("Plane_" + i, player, tag: "Plane_" + i);
			PlaneData data = model.AddComponent<PlaneData>();
			data.planeObject = Obj("planeObject", model);
			Animation clips = Clips(data.planeObject, 1f, "wings_up", "wings_down", "propeller", "wing_left", "wing_right");
			// Only the propeller loops; the wing clips play once each.
			clips["propeller"].wrapMode = WrapMode.Loop;
			Quad(Obj("body", data.planeObject));
			Quad(Obj("wings", data.planeObject, 0, 0.2f, 0));
			data.planeObject.AddComponent<MeshMerger>().meshFilters = new MeshFilter[0];
			data.propeller = Obj("propeller", data.planeObject, 0, 0, 1.5f);
			data.propeller.AddComponent<PropellerRotator>();
			data.shieldEffect = Obj("shieldEffect", model, active: false);
			data.magnetEffect = Obj("magnetEffect", model, active: false);
			data.nitroxEffect = Obj("nitroxEffect", model, active: false);
			data.angryLookMask = Obj("angryLookMask", model, active: false);
			data.magnetCollider = Obj("magnetCollider", model, active: false);
			// The magnet collider starts inactive and is far bigger than the 2 by 1 by 3 body box.
			Box(data.magnetCollider, 60, 40, 160, true);
			data.magnetCollider.AddComponent<PlaneMagnetCollider>();
		}
		Box(Obj("coinCollider", player), 8, 8, 8, true).gameObject.AddComponent<CoinCollider>();
		plane.m_BulletOrgin = Obj("bulletOrigin", player, 0, 0, 3);
		GameObject water = Obj("waterSource", player);
		water.AddComponent<MyPrefab>();
		Box(water, 200, 1, 100, false, 0, 50);

		// One inactive text object per TutorialTexts entry, so element i carries text i, the index
		// tutorial pieces give as textArrayIndex.
		plane.mTutorialTextSet = new GameObject[TutorialTexts.Length];
		for(int i = 0; i < TutorialTexts.Length; i++)
			Label(plane.mTutorialTextSet[i] = Obj("tutorialText" + i, player, active: false), TutorialTexts[i]);

		plane.m_BulletPrefab = Obj("bullet", templates, active: false);
		Rigidbody bulletBody = plane.m_BulletPrefab.AddComponent<Rigidbody>();
		Box(plane.m_BulletPrefab, 0.5f, 0.5f, 1f, false);
		BulletScript bullet = plane.m_BulletPrefab.AddComponent<BulletScript>();
		bullet.myRigidbody = bulletBody;
		// The bullet template refers to itself, and its explosion is another timed effect
		// template.
		bullet.mSelfBulletPrefab = plane.m_BulletPrefab;
		bullet.mExplosionPrefab = Effect("bulletExplosion", templates, 2f);
		// The bullet template gets its own timed removal, three seconds, the same component that
		// Effect uses.
		plane.m_BulletPrefab.AddComponent<PandoraPrefab>().destroy_after = 3f;

		plane.mHitCoinEffect = Obj("hitCoinEffect", templates, active: false);
		plane.mHitShieldEffect = Obj("hitShieldEffect", templates, active: false);
		plane.mHitMagnetEffect = Obj("hitMagnetEffect", templates, active: false);
		plane.mHitNitroxEffect = Obj("hitNitroxEffect", templates, active: false);
		plane.mHitAutoPilotEffect = Obj("hitAutoPilotEffect", templates, active: false);
		// The crash effect is timed like the other effects and also carries RockExplosion plus
		// four rock children with rigidbodies.
		plane.m_PlaneCrashExpolsionEffect = Effect("crashExplosion", templates, 4f);
		plane.m_PlaneCrashExpolsionEffect.AddComponent<RockExplosion>();
		for(int i = 1; i <= 4; i++)
			Obj("rock" + i, plane.m_PlaneCrashExpolsionEffect).AddComponent<Rigidbody>();
		return player;
	}

	/// <summary>An inactive effect template that removes itself some seconds after it starts.</summary>
	static GameObject Effect(string name, GameObject templates, float seconds)
	{
		GameObject effect = Obj(name, templates, active: false);
		effect.AddComponent<PandoraPrefab>().destroy_after = seconds;
		return effect;
	}

	static GameObject Waterfall(string name, GameObject parent)
	{
		GameObject fall = Obj(name, parent);
		Art(fall);
		AnimateTiledTexture tiles = fall.AddComponent<AnimateTiledTexture>();
		// A 4 by 2 grid, so the waterfall texture holds eight tiles.
		tiles.columns = 4;
		tiles.rows = 2;
		return fall;
	}

	static GameObject Hill(string name, GameObject templates)
	{
		GameObject hill = Obj(name, templates, active: false);
		hill.AddComponent<MyPrefab>();
		Box(hill, 10, 20, 200, false, 10, 100);
		return hill;
	}

	static GameObject PathAnimator(string name, GameObject templates, GameObject player)
	{
		GameObject path = Obj(name, templates, active: false);
		CameraPathBezierAnimator animator = path.AddComponent<CameraPathBezierAnimator>();
		// Drives the player's own transform, not a copy, from z 0 to z 300, three 100-long pieces,
		// rising to 12 at the middle point.
		animator.animationObject = player.transform;
		animator.controlPoints = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 12, 150), new Vector3(0, 0, 300) };
		return path;
	}

	static void BuildSound(GameObject root, GameObject templates)
	{
		// Music, engine and up-down sounds hang off the active manager; the one-shot sounds are
		// inactive templates.
		AudioManager audio = Obj("SoundManager", root, tag: "SoundManager").AddComponent<AudioManager>();
		audio.startMusicIntro = Obj("startMusicIntro", templates, active: false);
		Sound(audio.startMusicIntro, "intro", 3f, true);
		audio.backgroundMusicTrack = Sound(Obj("backgroundMusicTrack", audio.gameObject), "race_music", 60f, false, true);
		// The race music, like the menu music in GameScene, turns useSoundVolume off.
		audio.backgroundMusicTrack.gameObject.AddComponent<VolumeSetter>().useSoundVolume = false;
		audio.planeEngineSound = Sound(Obj("planeEngineSound", audio.gameObject), "engine", 5f, false, true);
		audio.planeDownUpSound = Sound(Obj("planeDownUpSound", audio.gameObject), "up_down", 0.8f);
		audio.coinPickOnAutoPilot = Sound(Obj("coinPickOnAutoPilot", audio.gameObject), "coin_auto", 0.3f);
		audio.mCoinPickUpAudioList = new System.Collections.Generic.List<GameObject>();
		for(int i = 1; i <= 3; i++)
			audio.mCoinPickUpAudioList.Add(OneShot("coinSound" + i, templates, 0.3f));
		// The power sounds are listed as shield, magnet, nitrox, autopilot.
		audio.mPowerPickUpAudioList = new System.Collections.Generic.List<GameObject> {
			OneShot("powerShieldSound", templates, 1f), OneShot("powerMagnetSound", templates, 1f),
			OneShot("powerNitroxSound", templates, 1f), OneShot("powerAutoPilotSound", templates, 1f) };
		audio.explosion_1 = OneShot("explosionSound", templates, 2f);
	}

	static GameObject OneShot(string name, GameObject templates, float length)
	{
		GameObject sound = Obj(name, templates, active: false);
		// The object name doubles as the clip name, so "coinSound2" plays a clip of that name.
		Sound(sound, name, length, true);
		return sound;
	}

	static void BuildGUI(GameObject root)
	{
		GameObject gui = Obj("GUIManager", root, tag: "GUIManager");
		PauseButtonHandler pause = gui.AddComponent<PauseButtonHandler>();
		pause.pause_Button = Obj("pause_Button", gui);
		pause.pause_Button.AddComponent<GameGUIClickListiner>();
		// The pause window starts hidden, holding the resume and home buttons.
		pause.pause_Window = Obj("pause_Window", gui, active: false);
		pause.resume_Button = Obj("resume_Button", pause.pause_Window);
		pause.home_Button = Obj("home_Button", pause.pause_Window);
		GameGUIButtonHandler buttons = gui.AddComponent<GameGUIButtonHandler>();
		// Shooting starts enabled, and both the enabled and disabled button objects start active.
		buttons.isShootButtonEnabled = true;
		buttons.shootButtonDisabled = Obj("shootButtonDisabled", gui);
		buttons.shootButtonEnabled = Obj("shootButtonEnabled", gui);
		buttons.nitroxButtonDisabled = Obj("nitroxButtonDisabled", gui);
		buttons.nitroxButtonEnabled = Obj("nitroxButtonEnabled", gui);
	}

	// ------------------------------------------------------------ the course pieces

	enum Kind { Plain, Difficult, Auto, Power, Tunnel, Tutorial }

	static void BuildCourse()
	{
		GameObject assets = Obj("Resources", null);
		string[] themes = { "p_Pandora_Set/p_pandora_", "p_Pillar_Set/p_pillar_" };
		for(int t = 0; t < 2; t++) {
			// For t = 1 and n = 2 this gives p_Pillar_Set/p_pillar_2,
			// p_Pillar_Set/difficulty_set/p_pillar_d_2, p_Pillar_Set/AutoPilot/p_auto_2,
			// p_Pillar_Set/PowerSet/p_power_2 and p_Pillar_Set/Tunnel/p_tunnel_2: 2 themes × 4 × 5
			// = 40 pieces, plus 3 tutorial pieces.
			string set = themes[t].Split('/')[0] + "/";
			string piece = t == 0 ? "pandora" : "pillar";
			for(int n = 1; n <= SetLength; n++) {
				Register(assets, themes[t] + n, Kind.Plain, n, t == 1);
				Register(assets, set + "difficulty_set/p_" + piece + "_d_" + n, Kind.Difficult, n, t == 1);
				Register(assets, set + "AutoPilot/p_auto_" + n, Kind.Auto, n, t == 1);
				Register(assets, set + "PowerSet/p_power_" + n, Kind.Power, n, t == 1);
				Register(assets, set + "Tunnel/p_tunnel_" + n, Kind.Tunnel, n, t == 1);
			}
		}
		// Tutorial pieces count from 0, unlike themed pieces, and use the pandora look.
		for(int n = 0; n < TutorialLength; n++)
			Register(assets, "p_Tutorial_Set/p_tutorial_" + n, Kind.Tutorial, n, false);
	}

	/// <summary>A piece 40 wide and 100 long from its origin: obstacles (Collider1) beside the
	/// middle line, coins along it, and the pickups or tutorial collider of its kind.</summary>
	static void Register(GameObject assets, string path, Kind kind, int n, bool pillar)
	{
		// The object takes only the last path segment, so both themes make a p_auto_1; the full
		// path given to Resources.Register keeps them apart.
		GameObject piece = Obj(path.Substring(path.LastIndexOf('/') + 1), assets, tag: "MyPrefab_ParentSet");
		MyPrefab prefab = piece.AddComponent<MyPrefab>();
		prefab.theme_pillar = pillar;
		Box(piece, 40, 30, 100, true, 15, 50);
		// Odd numbers put the rock at x 10 and even ones at -10, so consecutive pieces alternate
		// sides.
		float side = n % 2 == 0 ? -10 : 10;

		for(int c = 0; c < 3; c++) {
			// Coins sit on the middle line at z 20, 35 and 50.
			GameObject coin = Obj("goldCoin", piece, 0, 0, 20 + 15 * c);
			coin.AddComponent<CoinRotation>();
			Box(Obj("coin", coin, tag: "GoldCoin"), 2, 2, 2, true);
		}

		if(kind == Kind.Tutorial) {
			GameObject gate = Obj("tutorialCollider", piece, 0, 15, 80, tag: "TutorialCollider");
			Box(gate, 40, 40, 2, true);
			ShowTutorial tutorial = gate.AddComponent<ShowTutorial>();
			// textArrayIndex is the piece number, and only the last tutorial piece, n = 2, ends
			// the tutorial.
			tutorial.textArrayIndex = n;
			tutorial.duration = 3f;
			tutorial.tutorialEnds = n == TutorialLength - 1;
		}
		else {
			// Tutorial pieces get no rock; difficult pieces get a moving rock, and tunnel pieces a
			// second rock on the other side.
			Rock(piece, side, kind == Kind.Difficult);
			if(kind == Kind.Tunnel)
				Rock(piece, -side, false);
		}

		if(kind == Kind.Plain) {
			// Only plain pieces get this swinging gate, near their far end at z 90.
			GameObject gate = Obj("animPrefab", piece, 0, 15, 90, tag: "Anim_Prefab");
			Box(gate, 40, 40, 2, true);
			Clips(gate, 2f, "swing");
			AnimationInfo info = gate.AddComponent<AnimationInfo>();
			info.animName = "swing";
			info.delayToPlayAnim = 0.5f;
		}
		else if(kind == Kind.Power) {
			// All three pickups share the spot at z 65.
			prefab.powerShield = Pickup(piece, "powerShield", "PowerShield");
			prefab.powerMagnet = Pickup(piece, "powerMagnet", "PowerMagnet");
			prefab.powerNitrox = Pickup(piece, "powerNitrox", "PowerNitrox");
		}
		else if(kind == Kind.Auto) {
			// The autopilot pickup is not stored on the prefab, and auto pieces also carry the
			// path and camera indices.
			Pickup(piece, "powerAutoPilot", "PowerAutoPilot");
			prefab.autoPathAnimIndex = 0;
			prefab.changeCameraIndex = 1;
			prefab.cameraSpeed = 0.8f;
		}
		Resources.Register(path, piece);
	}

	static void Rock(GameObject piece, float x, bool moving)
	{
		// Every rock is at z 50, level with the third coin but 10 off the middle line.
		GameObject rock = Obj("rock", piece, x, 0, 50, tag: "Collider1");
		Box(rock, 8, 20, 8, false, 10);
		if(moving) {
			AnimationPrefab swing = rock.AddComponent<AnimationPrefab>();
			swing.animType = AnimationPrefab.AnimationType.Move_Up;
		}
	}

	static GameObject Pickup(GameObject piece, string name, string tag)
	{
		GameObject holder = Obj(name, piece, 0, 0, 65);
		// Returns the rotating holder; the tagged child with the box is what carries the pickup's
		// tag.
		holder.AddComponent<ObjectRotation>().showFloatingMovement = true;
		Box(Obj(tag, holder, tag: tag), 4, 8, 4, true);
		return holder;
	}
}
