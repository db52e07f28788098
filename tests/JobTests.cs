/*
 * Runs the game's scripts on the example's scenes as xUnit facts. Each test builds a scene through
 * Scene and drives it with helpers that act as the example's commands do: Load adds one frame,
 * Enter fires a trigger and a frame, and Hold holds a touch button for a frame plus a wait. It
 * then asserts on active flags and script fields. Engine, CFInput, gameplay.count and
 * PlayVideo.firstLaunch are static, so each test rebuilds its scene and sets the statics it
 * depends on. Timings are checked one frame either side of the expected moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The jobs of the game's scripts, each on the scene the example builds, driven as the engine drives it.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Wait(1f) runs 30 of these frames, so times are pinned down to within one frame.
	/// </summary>
	const float frame = 1 / 30f;

	static QuestManager Quest { get { return Get<QuestManager> ("QuestManager"); } }
	static GameObject Find (string name) { return Engine.Find (name); }
	static T Get<T> (string name) { return Find (name).GetComponent<T> (); }
	static bool On (string name) { return Find (name).activeSelf; }
	static TouchZone[] Zones { get { return Get<TouchController> ("Cfpp").touchZones; } }
	/// <summary>
	/// ToList takes the clones at call time; Instantiate names each copy after its prefab, adding
	/// (Clone).
	/// </summary>
	static IEnumerable<GameObject> Clones (string name) { return Engine.Objects.Where (go => go.name == name + "(Clone)").ToList (); }

	static void Load (int levelno)
	{
		Scene.Game (levelno);
		// One frame, so that every script's Awake and Start have run before the test acts.
		Engine.Frame (frame);
	}

	static void Wait (float seconds)
	{
		// Wait(2.9f) runs 87 frames and Wait(0.1f) three.
		for (int i = 0; i < Math.Round (seconds / frame); i++)
			Engine.Frame (frame);
	}

	static void Enter (string a, string b, bool enter = true)
	{
		Engine.Trigger (Find (a), Find (b), enter);
		// Coroutines that yield null resume 1e-3 seconds later, so they also run within this
		// frame.
		Engine.Frame (frame);
	}

	static void Hold (string button, float seconds)
	{
		// With seconds 0 the button is down for exactly one frame; otherwise it is down for one
		// frame more than Wait alone runs.
		CFInput.held.Add (button);
		Engine.Frame (frame);
		Wait (seconds);
		CFInput.held.Remove (button);
	}

	// The angle that an object has turned around the player (at the origin) on the ground plane.
	static double Turned (Vector3 from, Vector3 to)
	{
		// Atan2 of x and z gives the heading about the vertical axis; the difference is folded
		// into 0 to 180, so 350 degrees counts as 10.
		var degrees = Math.Abs (Math.Atan2 (to.x, to.z) - Math.Atan2 (from.x, from.z)) * 180 / Math.PI;
		return Math.Min (degrees, 360 - degrees);
	}

	[Fact]
	public void IntroVideoPlaysOnFirstLaunchOnly ()
	{
		// The flag is static, so it is set before the first menu; the second menu below runs with
		// whatever the first left.
		PlayVideo.firstLaunch = true;
		Scene.Menu ();
		Engine.Frame (frame);
		Assert.True (On ("Video"));
		Assert.False (On ("MainCanvas") || On ("Exitscreen") || On ("MainCamera"));
		// The load frame plus 177 frames is about 5.93 seconds, still before the switch; three
		// more frames reach about 6.03.
		Wait (5.9f);
		Assert.False (On ("MainCanvas"));
		Wait (0.1f);
		Assert.True (On ("MainCanvas") && On ("MainCamera"));
		Assert.False (On ("Video"));

		Scene.Menu ();
		Engine.Frame (frame);
		Assert.True (On ("MainCanvas") && On ("MainCamera"));
		Assert.False (On ("Video") || On ("PlayVideo"));
	}

	[Fact]
	public void SceneryFollowsTheLevel ()
	{
		Load (3);
		Assert.True (On ("Terrain"));
		Assert.False (On ("House") || On ("Club"));
		Load (5);
		Assert.True (On ("House"));
		Assert.False (On ("Terrain") || On ("Office"));
		Load (10);
		Assert.True (On ("Terrain") && On ("House"));
	}

	[Fact]
	public void ParticlesShowTheLevelsChildrenInTurnUntilNoneIsLeft ()
	{
		Load (4);
		Assert.True (On ("Level4"));
		Assert.False (On ("Level0") || On ("Level3") || On ("Level10"));
		// Level4's two points start off; each Particle trigger, whether from the hero or the car,
		// shows the next one, and the third finds none left.
		Assert.False (On ("FinishPoint7") || On ("FinishPoint8"));
		Enter ("Hero", "Particle0");
		Assert.False (On ("Particle0"));
		Assert.True (On ("FinishPoint7"));
		Assert.False (On ("FinishPoint8"));
		Enter ("Car", "Particle1");
		Assert.True (On ("FinishPoint8"));
		Enter ("Hero", "Particle2");
		Assert.False (On ("Particle2"));
		// nextactivate stops at the two children Level4 has.
		Assert.Equal (2, Quest.nextactivate);
	}

	[Fact]
	public void NoticePanelGoesOffOnlyAfterItsDelay ()
	{
		Load (7);
		Enter ("Hero", "Particle0");
		Enter ("Hero", "FinishPoint16");
		Assert.True (On ("NotifyPanel"));
		Assert.Equal ("Drop Him To His Home", Quest.NotifyText.text);
		// The panel must still show 87 frames after the trigger frame and be gone three frames
		// later, matching a notifyTime of 3 seconds.
		Wait (2.9f);
		Assert.True (On ("NotifyPanel"));
		Wait (0.1f);
		Assert.False (On ("NotifyPanel"));
	}

	[Fact]
	public void StoryLevelWalksItsFinishPointsInTurn ()
	{
		Load (1);
		Enter ("Hero", "Particle0");
		Enter ("Hero", "FinishPoint1");
		// Reaching a level's own finish point destroys it, unlike the foreign point in
		// OnlyTheLevelsOwnFinishPointsAct.
		Assert.Null (Find ("FinishPoint1"));
		Assert.Equal ("Pick the BriefCase From another Room", Quest.NotifyText.text);
		Assert.True (On ("FinishPoint2") && On ("BriefCase") && On ("CameraObject2"));
		Assert.True (Get<MapMarker> ("FinishPoint2").isActive);
		Assert.Equal (2, Get<VehicleCamera> ("MainCamera").Switch);
		// Within four seconds the camera switch returns from 2 to 0.
		Wait (4f);
		Assert.Equal (0, Get<VehicleCamera> ("MainCamera").Switch);

		Enter ("Hero", "FinishPoint2");
		Assert.Equal ("Give these Documents to the Client", Quest.NotifyText.text);
		Assert.True (On ("BriefCaseinHand") && On ("Client") && On ("FinishPoint3"));
		Assert.False (On ("BriefCase"));
		Assert.False (Quest.celebrate);
		Enter ("Hero", "FinishPoint3");
		Assert.True (Quest.celebrate);
	}

	[Fact]
	public void LevelsEndWithTheDanceOrTheModelsSwapped ()
	{
		Load (3);
		Enter ("Hero", "Particle0");
		Enter ("Hero", "FinishPoint5");
		Assert.True (Get<AIfriendC> ("Friend").allowFollowing && Get<AIfriendC> ("Friend2").allowFollowing);
		Assert.True (On ("Club") && On ("FinishPoint6"));
		Enter ("Hero", "FinishPoint6");
		Assert.True (Get<Animator> ("HeroAnim").bools ["Dance"] && Get<Animator> ("FriendAnim").bools ["Dance"]);
		Assert.True (Quest.celebrate);

		Load (6);
		Enter ("Hero", "Particle0");
		Enter ("Hero", "FinishPoint14");
		Assert.True (Get<AIfriendC> ("Female1").allowFollowing && On ("Cafe") && On ("CafeOutDoor"));
		Enter ("Hero", "FinishPoint15");
		Assert.True (Quest.celebrate && On ("Hero"));
		// The swap to the models comes within half a second, 15 frames, of reaching the last
		// point.
		Wait (0.5f);
		Assert.False (On ("Hero") || On ("Female1") || On ("Boy1"));
		Assert.True (On ("ModelBoy") && On ("ModelFemale") && On ("Child"));

		Load (9);
		Enter ("Hero", "Particle0");
		Enter ("Hero", "FinishPoint20");
		Wait (0.5f);
		Assert.False (On ("Hero"));
		Assert.True (On ("Friend1Model") && On ("Friend2Model") && On ("BoyModel"));
	}

	[Fact]
	public void Level4NeedsBothPickupsInEitherOrderBeforeTheBill ()
	{
		foreach (var order in new[] { new[] { "FinishPoint7", "FinishPoint8" }, new[] { "FinishPoint8", "FinishPoint7" } }) {
			Load (4);
			Enter ("Hero", "Particle0");
			Enter ("Hero", "Particle1");
			Enter ("Hero", order [0]);
			// Heroanim is a different object from HeroAnim; Wire created it for a field of that
			// name.
			Assert.Equal ("PickObject", Get<Animator> ("Heroanim").state);
			Assert.False (On ("FinishPoint9"));
			Enter ("Hero", order [1]);
			Assert.True (On ("FinishPoint9") && Get<MapMarker> ("FinishPoint9").isActive);
			Assert.Equal ("Now Pay the Bill", Quest.NotifyText.text);
			Enter ("Hero", "FinishPoint9");
			Assert.True (Quest.celebrate);
		}
	}

	[Fact]
	public void OnlyTheLevelsOwnFinishPointsAct ()
	{
		Load (2);
		// FinishPoint9 is not among the Level objects' children, and it is switched on by hand to
		// check that level 2 ignores it.
		Find ("FinishPoint9").SetActive (true);
		Enter ("Hero", "FinishPoint9");
		Assert.NotNull (Find ("FinishPoint9"));
		Assert.False (Quest.celebrate);
	}

	[Fact]
	public void CompanionsKeepTwoUnitsApartOnTheirLevels ()
	{
		Load (0);
		// Female0 starts one unit from the hero at the origin; on level 0 one frame moves it out
		// to two, and on level 1 it stays put.
		Find ("Female0").transform.position = new Vector3 (1, 0, 0);
		Engine.Frame (frame);
		Assert.Equal (2f, Find ("Female0").transform.position.x, 3);
		Load (8);
		Find ("Friend3").transform.position = new Vector3 (0, 0, 0.5f);
		Engine.Frame (frame);
		Assert.Equal (2f, Find ("Friend3").transform.position.z, 3);
		Load (1);
		Find ("Female0").transform.position = new Vector3 (1, 0, 0);
		Engine.Frame (frame);
		Assert.Equal (1f, Find ("Female0").transform.position.x, 3);
	}

	[Fact]
	public void ApproachingACarOffersToEnterIt ()
	{
		Load (2);
		Enter ("Hero", "Car");
		Assert.False (On ("Cfpp"));
		Assert.True (On ("EnterVehicle"));
		Assert.Same (Find ("Car"), Get<PlayerToVehicle> ("Hero").Vehicle);
		Enter ("Hero", "Car", false);
		Assert.True (On ("Cfpp"));
		Assert.False (On ("EnterVehicle"));
	}

	[Fact]
	public void InSelfieModeACarOnlyHidesTheControls ()
	{
		Load (2);
		// A one-frame press of Fire1 enters selfie mode, as SelfieModeAndPicture checks.
		Hold ("Fire1", 0);
		Enter ("Hero", "Car");
		Assert.False (On ("Cfpp") || On ("EnterVehicle"));
		Assert.Null (Get<PlayerToVehicle> ("Hero").Vehicle);
	}

	[Fact]
	public void ParkingTheCarCompletesTheLevel ()
	{
		Load (2);
		Enter ("Hero", "Car");
		Enter ("Car", "ParkingSpot");
		Assert.True (Quest.celebrate);
		Assert.Null (Find ("ParkingSpot"));
		Assert.False (Get<RCC_CarControllerV3> ("Car").canControl);
	}

	[Fact]
	public void SelfieModeAndPicture ()
	{
		Load (0);
		var selfi = Get<TakeSelfi> ("Hero");
		Hold ("Fire1", 0);
		Assert.True (selfi.SelfiMode && Get<Ikscript> ("Hero").ikActive);
		// The indexes are into the nine touch zones that Wire gives TouchController.
		Assert.True (!Zones [0].visible && Zones [1].visible && Zones [7].visible);
		Assert.Equal (1, Get<VehicleCamera> ("MainCamera").Switch);
		Assert.Equal (75f, Get<Camera> ("MainCamera").fieldOfView);
		// The two-second waits let the selfie buttons respond again, as
		// SelfieButtonsWaitTwoSeconds checks.
		Wait (2f);
		Hold ("Fire2", 0);
		Assert.False (selfi.SelfiMode || Get<Ikscript> ("Hero").ikActive);
		Assert.Equal (0, Get<VehicleCamera> ("MainCamera").Switch);
		Assert.Equal (50f, Get<Camera> ("MainCamera").fieldOfView);
		Wait (2f);

		Hold ("Fire3", 0);
		Wait (0.4f);
		// The picture is taken between 12 and 15 frames after the Fire3 frame: the controls are
		// still on after 12 and off after 15.
		Assert.True (On ("Cfpp"));
		Wait (0.1f);
		Assert.False (On ("Cfpp") || On ("MiniMap") || On ("ObjCanvas"));
		Assert.Equal ("ClickPic", Get<AudioSource> ("Hero").lastPlayed.name);
		Wait (1.5f);
		Assert.True (On ("Cfpp") && On ("MiniMap") && On ("ObjCanvas"));
	}

	[Fact]
	public void SelfieButtonsWaitTwoSeconds ()
	{
		Load (0);
		var selfi = Get<TakeSelfi> ("Hero");
		Hold ("Fire1", 0);
		Wait (1.8f);
		// This Fire2 press, 55 frames (about 1.83 seconds) after the Fire1 frame, is ignored; the
		// next one, 62 frames (about 2.07 seconds) after it, is taken.
		Hold ("Fire2", 0);
		Assert.True (selfi.SelfiMode);
		Wait (0.2f);
		Hold ("Fire2", 0);
		Assert.False (selfi.SelfiMode);
	}

	[Fact]
	public void CharacterChoiceShowsThatModelAlone ()
	{
		Load (0);
		var hero = Find ("Hero");
		Assert.True (On ("FirstPlayer"));
		// Count 2 selects the third model; 3 leaves the third model in place.
		Get<PlayerOn> ("Hero").Count = 2;
		Engine.Frame (frame);
		Assert.False (On ("FirstPlayer") || On ("SecondPlayer"));
		Assert.True (On ("ThirdPlayer"));
		Assert.Same (Find ("ThirdPlayer"), hero.GetComponent<AttackTriggerC> ().mainModel);
		Assert.Same (Get<Animator> ("ThirdPlayeranim"), hero.GetComponent<PlayerMecanimAnimationC> ().animator);
		Assert.Same (Get<Animator> ("ThirdPlayeranim"), hero.GetComponent<AxeAttack> ().anim);

		Get<PlayerOn> ("Hero").Count = 3;
		Engine.Frame (frame);
		Assert.True (On ("ThirdPlayer"));
		Assert.Same (Find ("ThirdPlayer"), hero.GetComponent<AttackTriggerC> ().mainModel);
	}

	[Fact]
	public void HorseReplacesTheCowboyAndBack ()
	{
		Load (0);
		// gameplay.count is static, so it is set here and put back to 0 at the end for the other
		// tests.
		gameplay.count = 1;
		var hero = Find ("Hero");
		Hold ("Fire3", 0);
		Assert.True (On ("horseinmodel") && On ("horseinselectmodel1") && Get<Animator> ("horseinmodel").bools ["run"]);
		Assert.True (Find ("horseinmodel").transform.position.z > 0);
		Wait (1f);
		Assert.True (On ("Horse") && On ("flyingbutton"));
		Assert.False (On ("Cowboy") || On ("CowBoy1") || On ("horseinmodel"));
		Assert.Same (Find ("Horse"), hero.GetComponent<AttackTriggerC> ().mainModel);
		Assert.Same (Get<Animator> ("horseanim"), hero.GetComponent<PlayerMecanimAnimationC> ().animator);
		// The zones change one frame after the swap, hence the extra frame before checking them.
		Engine.Frame (frame);
		Assert.True (!Zones [0].visible && !Zones [6].visible && Zones [7].visible && Zones [8].visible);

		Hold ("Fire4", 0);
		Assert.True (On ("Cowboy") && On ("CowBoy1") && On ("horseoutmodel"));
		Assert.False (On ("Horse"));
		Wait (1f);
		Assert.Same (Find ("CowBoy1"), hero.GetComponent<AttackTriggerC> ().mainModel);
		Assert.Same (Get<Animator> ("cowboyanim"), hero.GetComponent<PlayerMecanimAnimationC> ().animator);
		Assert.False (On ("flyingbutton") || On ("horseoutmodel"));
		Engine.Frame (frame);
		Assert.True (Zones [0].visible && Zones [6].visible && !Zones [7].visible && !Zones [8].visible);

		hero.GetComponent<flying> ().Flying = true;
		Engine.Frame (frame);
		Assert.False (Zones [0].visible || Zones [6].visible || Zones [7].visible);
		gameplay.count = 0;
	}

	[Fact]
	public void AxeAndGunTakeTurns ()
	{
		Load (0);
		var weapon = Get<Weapon> ("Hero");
		weapon.GunOn ();
		Assert.True (On ("Gun") && On ("AxeOnbutton") && Zones [8].visible);
		Assert.False (On ("Axe") || On ("GunOnbutton") || Zones [1].visible);
		weapon.AxeOn ();
		Assert.True (On ("Axe") && On ("GunOnbutton") && Zones [1].visible);
		Assert.False (On ("Gun") || On ("AxeOnbutton") || Zones [8].visible);
	}

	[Fact]
	public void WaterShotCarriesTheAttackValues ()
	{
		Load (0);
		Get<StatusC> ("Hero").addAtk = 7;
		Get<StatusC> ("Hero").addMatk = 3;
		// J is down for this one frame only, since each frame clears pressed keys.
		Engine.Press (KeyCode.J);
		Engine.Frame (frame);
		Assert.Equal ("powerAnim", Get<Animator> ("anim").state);
		// The shot must appear between 1.9 and 2.0 seconds after the press frame.
		Wait (1.9f);
		Assert.Empty (Clones ("WaterShot"));
		Wait (0.1f);
		var shot = Clones ("WaterShot").Single ().GetComponent<BulletStatusC> ();
		Assert.Equal (new[] { 7, 3 }, new[] { shot.atk, shot.matk });
		Assert.Same (Find ("Hero"), shot.shooter);
		Assert.Equal (new Vector2 (80, 16), Get<EasyJoystick> ("Joystick").speed);
		Assert.Equal ("FireSound", Get<AudioSource> ("Hero").lastPlayed.name);
	}

	[Fact]
	public void NextWaterShotOnlyASecondAfterTheLast ()
	{
		Load (0);
		// The first hold spans 88 frames, about 2.93 seconds, and fires once; the second spans 67
		// frames and fires once more.
		Hold ("WaterShoot", 2.9f);
		Assert.Single (Clones ("WaterShot"));
		Hold ("WaterShoot", 2.2f);
		Assert.Equal (2, Clones ("WaterShot").Count ());
	}

	[Fact]
	public void SprintSetsTheFlagAndTheSpeed ()
	{
		Load (0);
		var sprint = Get<Sprint> ("Hero");
		var joystick = Get<EasyJoystick> ("Joystick");
		// Both calls start from the same speed, and both leave the y component at 8.
		joystick.speed = new Vector2 (80, 16);
		sprint.OnSprint ();
		Assert.True (sprint.SprintOnOff);
		Assert.Equal (new Vector2 (80, 8), joystick.speed);
		joystick.speed = new Vector2 (80, 16);
		sprint.OffSprint ();
		Assert.False (sprint.SprintOnOff);
		Assert.Equal (new Vector2 (80, 8), joystick.speed);
	}

	[Fact]
	public void EachSpawnSignalBringsOneEnemyOnLevel10Only ()
	{
		Load (10);
		var spawnPoints = Enumerable.Range (0, 3).Select (i => Find ("SpwanPoints" + i).transform.position).ToList ();
		// QuestManager.Start sets count on level 10, so one enemy already exists after the load
		// frame, at one of the spawn points.
		var first = Engine.Objects.Single (go => go.name.StartsWith ("Enemy"));
		Assert.Contains (first.transform.position, spawnPoints);
		Engine.Frame (frame);
		Quest.targetKilled (first);
		Engine.Frame (frame);
		// targetKilled sets count again on level 10; two frames later a second enemy exists.
		Engine.Frame (frame);
		Assert.Equal (2, Engine.Objects.Count (go => go.name.StartsWith ("Enemy")));

		Load (9);
		// On level 9 the same signal, forced on, spawns nothing.
		Quest.count = true;
		Engine.Frame (frame);
		Assert.DoesNotContain (Engine.Objects, go => go.name.StartsWith ("Enemy"));
	}

	[Fact]
	public void WinningCirclesThePlayerAtFiftyDegreesASecond ()
	{
		Load (2);
		Enter ("Hero", "Particle0");
		Enter ("Hero", "FinishPoint4");
		Assert.True (On ("RotCam"));
		Assert.False (On ("MainCamera"));
		var from = Find ("RotCam").transform.position;
		// Thirty frames must turn RotCam 50 degrees around the hero, equal after rounding to one
		// decimal.
		Wait (1f);
		Assert.Equal (50, Turned (from, Find ("RotCam").transform.position), 1);
	}

	[Fact]
	public void TimeOutCirclesThePlayerAtAHundredDegreesLookingAtHim ()
	{
		Scene.Game (2);
		// Scene.Game without a frame lets the level time be set to one second before Start reads
		// it.
		Quest.levelTime [2] = 1;
		Engine.Frame (frame);
		// The first frame's Update already takes 1/30 off; after 27 more frames about 2/30 remain,
		// and three more run the clock out.
		Wait (0.9f);
		Assert.False (Quest.timeDeath || On ("RotCam"));
		Wait (0.1f);
		Assert.True (Quest.timeDeath && On ("RotCam"));
		var camera = Find ("RotCam").transform;
		var from = camera.position;
		Wait (1f);
		Assert.Equal (100, Turned (from, camera.position), 1);
		var toPlayer = (Find ("Hero").transform.position - camera.position).normalized;
		// The camera's forward axis, its rotation applied to z, must point at the hero.
		Assert.True (Vector3.Distance (camera.rotation * Vector3.forward, toPlayer) < 1e-3f);
	}

	[Fact]
	public void CelebrateAtTheTargetCountThenTheClockStopsAndDeathComesFirst ()
	{
		Load (10);
		// Level 10 needs five targets, so four kills leave celebrate off and the fifth turns it
		// on.
		for (int i = 0; i < 4; i++)
			Quest.targetKilled (null);
		Assert.False (Quest.celebrate);
		Quest.targetKilled (null);
		Assert.True (Quest.celebrate);
		var left = Quest.getTime ();
		Wait (1f);
		// With celebrate set, Update stops running the clock down, so getTime is unchanged a
		// second later.
		Assert.Equal (left, Quest.getTime ());

		Load (2);
		Quest.celebrate = true;
		// With both flags set at once, RotCam and MainCamera must both end up on.
		Quest.timeDeath = true;
		Engine.Frame (frame);
		Assert.True (On ("RotCam") && On ("MainCamera"));
	}
}
