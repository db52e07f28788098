/*
 * Sets the joystick speed to (80, 8) at start and on either sprint call; only SprintOnOff records
 * which call ran last.
 */
using UnityEngine;

public class Sprint : MonoBehaviour {
	public bool SprintOnOff ;

	public EasyJoystick joystick;
	void Start () 
	{
		joystick.speed = new Vector2 (80, 8);
		SprintOnOff = false;
	}

	public void OnSprint()
	{
		SprintOnOff = true;
		joystick.speed = new Vector2 (80, 8);
		print ("true");
	}


	public void OffSprint()
	{
		SprintOnOff = false;
		joystick.speed = new Vector2 (80, 8);
		print ("false");
	}

	void Update () {
	
	}
}
