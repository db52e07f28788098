/*
 * Builds a scene by name. Add creates an object the first time a name is used and returns the same
 * one afterwards. Wire then fills every public object field of the global-namespace scripts with
 * the object or component named after that field, creating whatever is missing. Objects that need
 * particular components are therefore added before Wire, which reuses them. Both builders first
 * clear Engine's scene and the name map, and switch some objects off after wiring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the game's two scenes in code, as the scene files would hold them: one object for each
/// thing a script field holds, named after that field (array entries with their index), and shared
/// where the scripts share it.
/// </summary>
public static class Scene
{
	// The lengths of the array fields.
	static readonly Dictionary<string, int> lengths = new Dictionary<string, int> {
		{ "Level", 11 }, { "CameraObject", 20 }, { "touchZones", 9 }, { "CowBoy", 3 }, { "horseinselectmodel", 3 },
		{ "horseoutselectmodel", 3 }, { "attackPoint", 1 }, { "Keyinhand", 1 }, { "Axe", 1 }, { "Enemys", 2 }, { "SpwanPoints", 3 },
	};

	// Fields that hold an object the scripts share under another name.
	static readonly Dictionary<string, string> shared = new Dictionary<string, string> {
		{ "MainCam", "MainCamera" }, { "Maincam", "MainCamera" }, { "mainCanvas", "MainCanvas" }, { "Player", "Hero" },
		{ "playerList", "Hero" }, { "PlayerCfpp", "Cfpp" }, { "playercfpp", "Cfpp" }, { "controls", "Joystick" },
		{ "joystick", "Joystick" }, { "questPrefab", "QuestManager" },
	};

	// The finish points each level's Particle triggers show, in order.
	static readonly string[][] firstPoints = {
		new[] { "FinishPoint" }, new[] { "FinishPoint1" }, new[] { "FinishPoint4" }, new[] { "FinishPoint5" },
		new[] { "FinishPoint7", "FinishPoint8" }, new[] { "FinishPoint10" }, new[] { "FinishPoint14" }, new[] { "FinishPoint16" },
		new[] { "FinishPoint18" }, new[] { "FinishPoint20" }, new string[0],
	};

	static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject> ();

	public static void Menu ()
	{
		Clear ();
		Add ("PlayVideo", typeof (PlayVideo));
		Wire ();
		// Video exists only because Wire created it for a field; it starts switched off.
		objects ["Video"].SetActive (false);
	}

	public static void Game (int levelno)
	{
		Clear ();
		Add ("Hero", typeof (Collider), typeof (StatusC), typeof (AudioSource), typeof (flying), typeof (Ikscript), typeof (AttackTriggerC),
			typeof (PlayerMecanimAnimationC), typeof (AxeAttack), typeof (playerTransform), typeof (PlayerCollisionOtherObjects),
			typeof (Terrainobj), typeof (PlayerToVehicle), typeof (TakeSelfi), typeof (ShootWater), typeof (PlayerOn), typeof (Weapon),
			typeof (Sprint)).tag = "Player";
		// RotCam sits behind and above Hero, which stays at the origin, so its turns are measured
		// around the origin.
		Add ("RotCam").transform.parent = objects ["Hero"].transform;
		objects ["RotCam"].transform.position = new Vector3 (0, 2, -4);
		var quest = Add ("QuestManager", typeof (QuestManager), typeof (RespawnEnemy)).GetComponent<QuestManager> ();
		quest.levelno = levelno;
		// Level 10 needs five targets and every other level one; each of the 11 levels gets 100
		// seconds.
		quest.targets = Enumerable.Range (0, 11).Select (i => i == 10 ? 5 : 1).ToArray ();
		quest.levelTime = Enumerable.Repeat (100f, 11).ToArray ();
		Add ("MainCamera", typeof (Camera), typeof (VehicleCamera));
		Add ("Cfpp", typeof (TouchController));
		Add ("Joystick", typeof (EasyJoystick));
		Add ("Car", typeof (Collider), typeof (RCC_CarControllerV3), typeof (Parking), typeof (VehicleSuccess)).tag = "Vehicle";
		Add ("ParkingSpot", typeof (Collider)).tag = "Parking";
		for (int i = 0; i < 3; i++) {
			Add ("Particle" + i, typeof (Collider)).tag = "Particle";
			// Spawn points lie at x 0, 10 and 20, named the way Wire names the entries of the
			// SpwanPoints array.
			Add ("SpwanPoints" + i).transform.position = new Vector3 (10 * i, 0, 20);
		}
		for (int i = 0; i <= 20; i++)
			Add ("FinishPoint" + (i == 0 ? "" : i.ToString ()), typeof (MapMarker), typeof (Collider));
		for (int level = 0; level < firstPoints.Length; level++)
			foreach (var point in firstPoints [level])
				objects [point].transform.parent = Add ("Level" + level).transform;
		foreach (var name in new[] { "Friend", "Friend2", "Female1", "Boy1", "Boss", "Friend3", "Friend4" })
			Add (name, typeof (AIfriendC));
		foreach (var name in new[] { "FriendAnim", "Friend2Anim", "HeroAnim", "horseinmodel", "horseoutmodel" })
			Add (name, typeof (Animator));
		Add ("Horsein").transform.position = new Vector3 (5, 0, 0);
		Add ("Horseout").transform.position = new Vector3 (-5, 0, 0);
		// Prefabs sit in the name map but not in Engine's scene, so Wire can point SkillPrefab and
		// the Enemys entries at them while only their copies run.
		objects ["SkillPrefab"] = Engine.Prefab ("WaterShot");
		objects ["SkillPrefab"].AddComponent<BulletStatusC> ();
		for (int i = 0; i < 2; i++)
			objects ["Enemys" + i] = Engine.Prefab ("Enemy" + i);
		Wire ();
		foreach (var shown in quest.CameraObject.Append (quest.NotifyPanel))
			shown.SetActive (false);
	}

	static void Clear ()
	{
		Engine.Clear ();
		objects.Clear ();
	}

	static GameObject Add (string name, params Type[] components)
	{
		if (!objects.TryGetValue (name, out var go))
			objects [name] = go = new GameObject (name);
		foreach (var type in components)
			go.AddComponent (type);
		return go;
	}

	// Points every object field of the scripts (the game's and the assets') at the object named after it.
	static void Wire ()
	{
		// ToArray fixes the component list because Value adds objects while the loop runs;
		// components in a namespace, such as the engine's, are skipped.
		foreach (var component in objects.Values.ToArray ().SelectMany (go => go.GetComponents<Component> ()).Where (c => c.GetType ().Namespace == null)) {
			foreach (var field in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				var type = field.FieldType.IsArray ? field.FieldType.GetElementType () : field.FieldType;
				if (field.IsDefined (typeof (HideInInspector)) || !(typeof (UnityEngine.Object).IsAssignableFrom (type) || type == typeof (TouchZone)))
					continue;
				// Shared names win; otherwise FinishObject3, for example, becomes FinishPoint3.
				var name = shared.TryGetValue (field.Name, out var other) ? other : field.Name.Replace ("FinishObject", "FinishPoint");
				if (!field.FieldType.IsArray) {
					field.SetValue (component, Value (type, name));
					continue;
				}
				// The array length comes from the table, or else from the array the field already
				// holds.
				var values = Array.CreateInstance (type, lengths.TryGetValue (field.Name, out var length) ? length : ((Array)field.GetValue (component)).Length);
				for (int i = 0; i < values.Length; i++)
					values.SetValue (Value (type, shared.ContainsKey (field.Name) ? name : name + i), i);
				field.SetValue (component, values);
			}
		}
	}

	static object Value (Type type, string name)
	{
		if (type == typeof (TouchZone))
			return new TouchZone ();
		if (type == typeof (GameObject))
			return Add (name);
		if (typeof (Component).IsAssignableFrom (type))
			return Add (name).GetComponent (type) ?? Add (name).AddComponent (type);
		// Other asset types are made new for each field and kept out of the name map, so each
		// field gets its own instance.
		var asset = (UnityEngine.Object)Activator.CreateInstance (type);
		asset.name = name;
		return asset;
	}
}
