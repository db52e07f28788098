/*
 * Drives a selfie mode: Fire1 enters it, Fire2 leaves it, and Fire3 takes a shot by hiding the
 * on-screen interface. Each action clears allow and starts allowOn, which after two seconds sets
 * allow again and re-shows the interface, so the three buttons share one two-second lockout.
 */
using UnityEngine;
using System.Collections;

public class TakeSelfi : MonoBehaviour {
	public GameObject Mobile;
	public GameObject SelfiCamera;
	public bool SelfiMode;
	public GameObject Player;
	public bool allow;

	int Screen_Shot_Count;
	string Screen_Shot_File_Name;
	public GameObject MainCamera;
	public GameObject Cfpp;
	public GameObject MiniMap;
	public GameObject Pause;
	public GameObject Info;
	public GameObject Joystick;
	public GameObject ObjCanvas;

	public AudioClip ClickPic;

	public Animator HeroAnim;

	/// <summary>
	/// Start sets the same zones and Mobile state as SelfiOff, without touching the player's IK.
	/// </summary>
	void  Start()
	{
		Mobile.gameObject.SetActive (false);
		SelfiCamera.gameObject.SetActive (false);
		SelfiMode = false;
		allow = true;

		Cfpp.GetComponent<TouchController> ().touchZones [0].Show (true);
		Cfpp.GetComponent<TouchController> ().touchZones [1].Hide (true);
		Cfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
	}
	/// <summary>
	/// ScreenobjOff and ScreenobjOn toggle the same six interface objects, so a screenshot frame
	/// shows only the scene.
	/// </summary>
	void  ScreenobjOff()
	{
		Cfpp.gameObject.SetActive(false);
		MiniMap.gameObject.SetActive (false);
		Pause.gameObject.SetActive (false);
		Info.gameObject.SetActive (false);
		Joystick.gameObject.SetActive (false);
		ObjCanvas.gameObject.SetActive (false);

	}
	void  ScreenobjOn()
	{
		Cfpp.gameObject.SetActive(true);
		MiniMap.gameObject.SetActive (true);
		Pause.gameObject.SetActive (true);
		Info.gameObject.SetActive (true);
		Joystick.gameObject.SetActive (true);
		ObjCanvas.gameObject.SetActive (true);
	}
	/// <summary>
	/// Selfie mode hides zone 0, shows zones 1 and 7 and shows Mobile. SelfiOff and Start set the
	/// opposite state.
	/// </summary>
	void  SelfiOn()
	{
		Cfpp.GetComponent<TouchController> ().touchZones [0].Hide (true);
		Cfpp.GetComponent<TouchController> ().touchZones [1].Show (true);
		Cfpp.GetComponent<TouchController> ().touchZones [7].Show (true);
		Mobile.gameObject.SetActive(true);
		Player.GetComponent<Ikscript>().ikActive = true;
	}
	void  SelfiOff()
	{
		Cfpp.GetComponent<TouchController> ().touchZones [0].Show (true);
		Cfpp.GetComponent<TouchController> ().touchZones [1].Hide (true);
		Cfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
		Mobile.gameObject.SetActive(false);
		Player.GetComponent<Ikscript> ().ikActive = false;
	}

	IEnumerator  ScreenShot()
	{
		// The interface hides at 0.5 s and allowOn restores it at 2 s, so it stays hidden for 1.5
		// seconds.
		yield return new WaitForSeconds(0.5f);
		ScreenobjOff();

		if(ClickPic)
		{
			GetComponent<AudioSource>().PlayOneShot(ClickPic);
		}
	}

	IEnumerator  allowOn()
	{
		yield return new WaitForSeconds(2);
		allow = true;
		ScreenobjOn ();
	}

	void  Update () 
	{

		// GetButton is true on every held frame, so allow keeps a held button from repeating the
		// action until allowOn resets it.
		if (CFInput.GetButton ("Fire1") && allow) {
			allow = false;  
			SelfiMode = true;
			SelfiOn ();
			StartCoroutine (allowOn ());
			// Selfie view sets VehicleCamera.Switch to 1 and a 75-degree field of view; leaving
			// sets 0 and 50 degrees.
			MainCamera.GetComponent<VehicleCamera> ().Switch = 1;
			MainCamera.GetComponent<Camera> ().fieldOfView = 75f;
			Joystick.gameObject.SetActive (true);
		}
		if (CFInput.GetButton ("Fire2") && allow) {
			allow = false;  
			SelfiMode = false;
			SelfiOff ();
			StartCoroutine (allowOn ());
			MainCamera.GetComponent<VehicleCamera> ().Switch = 0;
			MainCamera.GetComponent<Camera> ().fieldOfView = 50f;
			Joystick.gameObject.SetActive (true);
		}
		if (CFInput.GetButton ("Fire3") && allow) {
			allow = false;
			StartCoroutine (ScreenShot ());
			StartCoroutine (allowOn ());
		}

	}
}
