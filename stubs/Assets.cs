// Stand-ins for the outside assets the scripts call, none of which can be had here: the tween
// library's namespace, the touch controls (TouchController, CFInput), the joystick (EasyJoystick),
// the car controller (RCC_CarControllerV3), the action-RPG kit (AttackTriggerC,
// PlayerMecanimAnimationC, StatusC, BulletStatusC, AIfriendC), the camera rig (VehicleCamera) and the
// minimap (MapMarker). Called members only.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening { }

public class TouchZone
{
	public bool visible = true;
	public void Show (bool instant) { visible = true; }
	public void Hide (bool instant) { visible = false; }
}

public class TouchController : MonoBehaviour
{
	public TouchZone[] touchZones = new TouchZone[0];
}

public static class CFInput
{
	// The touch buttons the host holds down.
	public static readonly HashSet<string> held = new HashSet<string> ();
	public static bool GetButton (string name) { return held.Contains (name); }
}

public class EasyJoystick : MonoBehaviour { public Vector2 speed; }
public class RCC_CarControllerV3 : MonoBehaviour { public bool canControl = true; }
public class AttackTriggerC : MonoBehaviour { public GameObject mainModel; }
public class PlayerMecanimAnimationC : MonoBehaviour { public Animator animator; }
public class StatusC : MonoBehaviour { public int addAtk; public int addMatk; }
public class AIfriendC : MonoBehaviour { public bool allowFollowing; }
public class VehicleCamera : MonoBehaviour { public int Switch; }
public class MapMarker : MonoBehaviour { public bool isActive; }

public class BulletStatusC : MonoBehaviour
{
	public int atk;
	public int matk;
	public string shooterTag;
	public GameObject shooter;

	// Keeps the shooter's attack values for the shot.
	public void Setting (int atk, int matk, string tag, GameObject owner)
	{
		this.atk = atk;
		this.matk = matk;
		shooterTag = tag;
		shooter = owner;
	}
}
