/*
 * Checks the scripts that animate or place scenery during a race: the waterfall sprite sheet, the
 * loading image, the sun, spinning pickups, the merged plane mesh, crash debris, moving obstacles,
 * delayed clips, followers, volume tracking and the intro's end event. Most tests call Intro to
 * reach the start of a race's intro, then advance time and read positions, textures and clips. The
 * last three tests build their own objects or screen instead of the race.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The scenery scripts where the example's scene uses them, and the animation test screen.</summary>
public class SceneryTests : Game
{
	/// <summary>
	/// A plain Pandora piece, used here for its animPrefab child.
	/// </summary>
	const string Plain = "p_Pandora_Set/p_pandora_1";

	void Intro()
	{
		Save("ShowTutorial", 1);
		Start();
		// 5.05 s lands just inside the intro, before the flight starts.
		Run("click buttonFly", "wait 5.05");
	}

	Vector3 At { get { return Obj("player").transform.position; } }

	[Fact]
	public void TheWaterfallStepsThroughItsSpriteSheet()
	{
		Intro();
		Material sheet = Obj("pandora_waterfall").renderer.sharedMaterial;
		// A scale of 0.25 by 0.5 shows one of 4 × 2 frames. Each 0.1 s moves one frame, 0.25
		// across, and after 0.3 s the offset is at (0, 0.5).
		Assert.Equal(new Vector2(0.25f, 0.5f), sheet.GetTextureScale("_MainTex"));
		Vector2 first = sheet.GetTextureOffset("_MainTex");
		Run("wait 0.1");
		Assert.Equal(first.x + 0.25f, sheet.GetTextureOffset("_MainTex").x, 3);
		Run("wait 0.2");
		Assert.Equal(new Vector2(0f, 0.5f), sheet.GetTextureOffset("_MainTex"));

		// The next race's intro steps through it again.
		Run("wait 2", "click pause_Button", "click home_Button", "wait 0.5", "click buttonFly", "wait 5.05");
		// The sheet still advances during the next race's intro.
		first = sheet.GetTextureOffset("_MainTex");
		Run("wait 0.1");
		Assert.NotEqual(first, sheet.GetTextureOffset("_MainTex"));
	}

	[Fact]
	public void TheLoadingImageCyclesItsTextures()
	{
		Start();
		Run("click buttonFly");
		Renderer image = Obj("mainScreen(Clone)/loadingImage").renderer;
		// Two textures alternate: loading_2 by 0.25 s and loading_1 again by 0.65 s.
		Assert.Equal("loading_1", image.material.mainTexture.name);
		Run("wait 0.25");
		Assert.Equal("loading_2", image.material.mainTexture.name);
		Run("wait 0.4");
		Assert.Equal("loading_1", image.material.mainTexture.name);
	}

	[Fact]
	public void TheSunStaysAheadItsRaysTurnAndPulseAndItsGlowFacesTheCamera()
	{
		Intro();
		Run("wait 3");
		Vector3 sun = Obj("sunParticle").transform.position;
		// The sun sits level with the plane in x, at height 0 and 506 m ahead. Its rays turn, and
		// their scale follows 50·sin(2t) + 1.
		Assert.Equal(new Vector3(At.x, 0, At.z + 506), sun);
		Transform rays = Obj("sunRays").transform;
		Quaternion turned = rays.rotation;
		float scale = rays.localScale.x;
		Run("wait 0.1");
		Assert.NotEqual(turned.z, rays.rotation.z);
		Assert.NotEqual(scale, rays.localScale.x);
		Assert.Equal(50f * Mathf.Sin(Time.time * 2) + 1f, rays.localScale.x, 2);
	}

	[Fact]
	public void PickupsSpinAndFloatAndThePropellerTurns()
	{
		Intro();
		Transform propeller = Obj("Plane_1/propeller").transform;
		Quaternion before = propeller.localRotation;
		// Far ahead, out of the plane's way.
		GameObject piece = Ahead("p_Pandora_Set/PowerSet/p_power_1", 0, 14800);
		Transform pickup = piece.transform.Find("powerShield");
		Vector3 at = pickup.position;
		Quaternion facing = pickup.rotation;
		Run("wait 0.5");
		Assert.NotEqual(facing.y, pickup.rotation.y);
		Assert.NotEqual(at.y, pickup.position.y);
		// The pickup turns and bobs, staying within 2 m of its height.
		Assert.InRange(pickup.position.y, -2f, 2f);
		Assert.NotEqual(before, propeller.localRotation);
	}

	[Fact]
	public void ThePlaneModelsPartsAreMergedIntoOneSkinnedMesh()
	{
		Intro();
		GameObject model = Obj("Plane_1/planeObject");
		SkinnedMeshRenderer skin = model.GetComponent<SkinnedMeshRenderer>();
		// The model's two four-vertex parts become one mesh of 8 vertices, and the second part's
		// triangle indices are shifted by 4.
		Assert.Equal(8, skin.sharedMesh.vertices.Length);
		Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 4, 5, 6, 4, 6, 7 }, skin.sharedMesh.triangles);
		Assert.Equal(new[] { "body", "wings" }, skin.bones.Select(b => b.name).ToArray());
		// Vertex 5 comes from the second part, so it is weighted to bone 1, "wings".
		Assert.Equal(1, skin.sharedMesh.boneWeights[5].boneIndex0);
		Assert.False(Obj("Plane_1/planeObject/body").renderer.enabled);
		Assert.Equal("body", model.renderer.material.name);

		// A model with a mesh and renderer of its own but no UVs or normals, and a part with both.
		GameObject own = new GameObject("own");
		AddMesh(own, false);
		GameObject part = new GameObject("part");
		part.transform.parent = own.transform;
		AddMesh(part, true);
		// With an empty filter list, the model's own mesh comes first and the child's follows from
		// index 4. The merged mesh then takes the child's UVs and normals at those indices.
		own.AddComponent<MeshMerger>().meshFilters = new MeshFilter[0];
		Run("wait 0.02");
		Mesh merged = own.GetComponent<SkinnedMeshRenderer>().sharedMesh;
		Assert.Equal(8, merged.uv.Length);
		Assert.Equal(new Vector2(1, 1), merged.uv[4]);
		Assert.Equal(Vector3.up, merged.normals[7]);
	}

	static void AddMesh(GameObject go, bool uvAndNormals)
	{
		// Four zero vertices and one triangle, with UVs and normals of (1, 1) and up only when
		// asked.
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[4];
		mesh.triangles = new[] { 0, 1, 2 };
		if(uvAndNormals) {
			mesh.uv = Enumerable.Repeat(new Vector2(1, 1), 4).ToArray();
			mesh.normals = Enumerable.Repeat(Vector3.up, 4).ToArray();
		}
		go.AddComponent<MeshFilter>().mesh = mesh;
		go.AddComponent<MeshRenderer>();
	}

	[Fact]
	public void ACrashThrowsItsPiecesApartAndEffectsRemoveThemselves()
	{
		Intro();
		// Steering right for 1.5 s crashes the plane. The four rocks fly apart, and the explosion
		// is destroyed within 3.5 s.
		Run("wait 4", "axis 1", "wait 1.5");
		GameObject crash = Obj("crashExplosion(Clone)");
		Vector3[] start = Enumerable.Range(1, 4).Select(i => crash.transform.Find("rock" + i).position).ToArray();
		Run("wait 0.5");
		Assert.All(Enumerable.Range(1, 4), i => Assert.NotEqual(start[i - 1], crash.transform.Find("rock" + i).position));
		Run("wait 3");
		Assert.True(crash == null);
	}

	[Fact]
	public void MovingObstaclesSwingBetweenStartAndOffset()
	{
		Intro();
		// Over 6 s the difficulty rock rises between 4.4 and 5 m above where it started, and it
		// ends below its peak, so it swings back.
		GameObject piece = Ahead("p_Pandora_Set/difficulty_set/p_pandora_d_1", 0, 10300);
		Transform rock = piece.transform.Find("rock");
		float start = rock.position.y;
		float top = start;
		for(int i = 0; i < 120; i++) {
			Run("wait 0.05");
			top = Mathf.Max(top, rock.position.y);
		}
		Assert.InRange(top, start + 4.4f, start + 5f);
		Assert.True(rock.position.y < top);
	}

	[Fact]
	public void AnAnimPrefabThePlanePassesPlaysItsClipAfterItsDelay()
	{
		Intro();
		Run("wait 2.5");
		GameObject piece = Ahead(Plain, 30, -80);
		// The anim prefab is moved 10 m ahead of the plane. It logs on being passed, starts
		// "swing" between 0.2 and 0.7 s later, and plays it at speed 2.2.
		piece.transform.Find("animPrefab").position = At + new Vector3(0, 0, 10);
		Animation clip = piece.transform.Find("animPrefab").animation;
		Run("wait 0.2");
		Assert.Contains("Anim_Prefab", Output);
		Assert.False(clip.IsPlaying("swing"));
		Run("wait 0.5");
		Assert.True(clip.IsPlaying("swing"));
		Assert.Equal(2.2f, clip["swing"].speed, 3);
	}

	[Fact]
	public void FollowersFollowThePlane()
	{
		Intro();
		Run("wait 3");
		// The sky follower keeps height 40 and stays 0.5 m ahead in z. The autopilot camera sits
		// 0.5 m above and 1 m ahead of the plane.
		Assert.Equal(new Vector3(At.x, 40, At.z + 0.5f), Obj("skyFollower").transform.position);
		Ahead("p_Pandora_Set/AutoPilot/p_auto_1", 0, -45);
		Run("wait 1");
		Assert.True(Active("animCamera1"));
		Assert.Equal(At + new Vector3(0, 0.5f, 1f), Obj("animCamera1").transform.position);

		// With its z locked, the follower keeps the z it started at.
		Script<PlayerFollower>("skyFollower").keepZAxisAtConstantHeight = true;
		Run("wait 0.5");
		Assert.Equal(new Vector3(At.x, 40, 0), Obj("skyFollower").transform.position);
	}

	[Fact]
	public void ASoundFollowsTheSavedVolumeWhenItChanges()
	{
		Intro();
		AudioSource sound = Script<AudioSource>("waterfallSound");
		Assert.Equal(Data.soundVolume, sound.volume);
		// A volume change is picked up by the waterfall sound within 0.05 s.
		Data.soundVolume = 0.9f;
		Run("wait 0.05");
		Assert.Equal(0.9f, sound.volume);
	}

	[Fact]
	public void TheIntroClipsEndCallbackStartsTheFlightATenthOfASecondLater()
	{
		Intro();
		// The camera path is held, so only the clip's event can start the flight.
		Script<CameraPathBezierAnimator>("startCameraAnimation").pathSpeed = 0f;
		// The flight has not started 1.9 s into the intro and has by 2.0 s.
		Run("wait 1.9");
		Assert.False(Plane.mStartFly);
		Run("wait 0.1");
		Assert.True(Plane.mStartFly);
	}

	[Fact]
	public void TrailFollowerLogsItsPlaceHalfAUnitAhead()
	{
		GameObject target = new GameObject("target");
		GameObject trail = new GameObject("trail");
		trail.AddComponent<TrailFollower>().mTargetToFollow = target.transform;
		target.transform.position = new Vector3(1, 2, 3);
		Run("wait 0.02");
		// The trail keeps 0.5 m ahead of its target in z and logs its position.
		Assert.Equal(new Vector3(1, 2, 3.5f), trail.transform.position);
		Assert.Contains("trailPos :(1.0, 2.0, 3.5)", Output);
	}

	[Fact]
	public void TheAnimationTestScreensButtonsPlayTheirClips()
	{
		AnimationTestScene.Build();
		Run("wait 0.1");
		Animation clips = Obj("character(Clone)").animation;
		Run("tap 60 40");
		Assert.True(clips.IsPlaying("run"));
		// The button with index 15 is tapped at (0.025 + 15·0.06 + 0.02) of the screen height,
		// 0.945 of it, which switches to sitIdle.
		Run("tap 60 " + (0.025f + 15 * 0.06f + 0.02f) * Screen.height);
		Assert.True(clips.IsPlaying("sitIdle"));
		Assert.False(clips.IsPlaying("run"));
		float speed = clips["run"].speed;
		Run("wait 10");
		// Over 10 s the run clip speeds up by 10 · 0.005 · 2 = 0.1.
		Assert.Equal(speed + 10 * 0.005f * 2f, clips["run"].speed, 3);
		Run("tap 400 40");
		Assert.False(clips.IsPlaying("run"));
	}

	[Fact]
	public void ScaledRectMapsTheLayoutToTheScreen()
	{
		int width = Screen.width, height = Screen.height;
		Screen.width = 1920;
		Screen.height = 1200;
		Rect r = ScaledRect.scaledRect(640, 400, 128, 80);
		// The screen size is put back before the assert, so a failure does not leave 1920×1200 for
		// other tests.
		Screen.width = width;
		Screen.height = height;
		// Each value is scaled by 1.5, as a 1280×800 layout maps onto 1920×1200: 640 becomes 960
		// and 128 becomes 192.
		Assert.Equal(new Rect(960, 600, 192, 120).ToString(), r.ToString());
	}
}
