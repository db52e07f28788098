/*
 * Switches the player between axe and gun: each state shows its weapon model, shows touch zone 1
 * for the axe or 8 for the gun, and shows the button that switches to the other weapon.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	public GameObject Gun ;
	public GameObject Axe ;
	public GameObject PlayerCfpp ;
	public GameObject AxeOnbutton;
	public GameObject GunOnbutton;
	public bool GunAxe;
	// Use this for initialization
	void Start () {
		// Start applies the same state as AxeOn, so the axe is the default.
		GunAxe = false;
		Gun.gameObject.SetActive (false);
		Axe.gameObject.SetActive (true);
		PlayerCfpp .GetComponent<TouchController> ().touchZones [1].Show (true);
		PlayerCfpp .GetComponent<TouchController> ().touchZones [8].Hide (true);
		AxeOnbutton.gameObject.SetActive (false);
		GunOnbutton.gameObject.SetActive (true);

	}
	public void GunOn () {
		// GunAxe is true while the gun is held.
		GunAxe = true;
		PlayerCfpp .GetComponent<TouchController> ().touchZones [1].Hide (true);
		PlayerCfpp .GetComponent<TouchController> ().touchZones [8].Show (true);
		Axe.gameObject.SetActive (false);
		Gun.gameObject.SetActive (true);
		GunOnbutton.gameObject.SetActive (false);
		AxeOnbutton.gameObject.SetActive (true);
	}

	/// <summary>
	/// AxeOn mirrors GunOn step for step.
	/// </summary>
	public void AxeOn () {
		GunAxe = false;
		PlayerCfpp .GetComponent<TouchController> ().touchZones [1].Show (true);
		PlayerCfpp .GetComponent<TouchController> ().touchZones [8].Hide (true);
		Gun.gameObject.SetActive (false);
		Axe.gameObject.SetActive (true);
		AxeOnbutton.gameObject.SetActive (false);
		GunOnbutton.gameObject.SetActive (true);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
