/*
 * Moves the hero between riding the horse and walking as the cowboy. Fire3 and Fire4 start HorseOn
 * and CowBoyOn, which hide the controls, run a one-second walk-in or walk-out model, swap the
 * attack model and animator on Hero, then clear Animate. Update rebuilds the touch zones every
 * frame from allcontrols, the hero's Flying flag and PlayerOnTank, and moves the transition model
 * while Animate is set. gameplay.count selects the rider variant and must be a valid index into
 * CowBoy, horseinselectmodel and horseoutselectmodel.
 */
using UnityEngine;
using System.Collections;

public class playerTransform : MonoBehaviour {

	public GameObject Cowboy;
	public GameObject[] CowBoy;
	public GameObject Horse;
	public GameObject Hero;
	public GameObject MainCamera;
	public GameObject playercfpp;

	public GameObject joystick;

	/// <summary>
	/// PlayerOnTank is true while the hero is on the horse; Update uses it to pick the riding zones
	/// 7 and 8 over the walking zones 0, 1 and 6.
	/// </summary>
	public bool TankToplayer;
	public bool PlayerOnTank;
	public GameObject tankPosition;
	public bool EnemyAttack;
	public Animator horseanim;
	public Animator cowboyanim;

	public GameObject flyingbutton;

	public bool Animate;
	public bool horseinout;
	public bool allcontrols;

	public GameObject horseinmodel;
	public GameObject[] horseinselectmodel;
	public GameObject horseoutmodel;
	public GameObject[] horseoutselectmodel;

	public GameObject Horsein;
	public GameObject Horseout;

	void Start(){
		Animate = false;
		horseinout = false;
		PlayerOnTank = false;
		allcontrols = true;

		playercfpp.GetComponent<TouchController> ().touchZones [0].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [1].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [6].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
		playercfpp.GetComponent<TouchController> ().touchZones [8].Hide (true);
		EnemyAttack = false;
	}
	void Update(){
		// While a swap runs every listed zone is hidden and the flying button is off.
		if (!allcontrols) {
			flyingbutton.gameObject.SetActive (false);
			playercfpp.GetComponent<TouchController> ().touchZones [0].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [1].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [6].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [8].Hide (true);
		}

		// Flying hides zones 0, 6 and 7 and leaves 1 and 8 as the last frame set them, since
		// neither branch below runs while flying.
		if (Hero.GetComponent<flying> ().Flying && allcontrols) {
			playercfpp.GetComponent<TouchController> ().touchZones [6].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [0].Hide (true);
		}
		if (!Hero.GetComponent<flying> ().Flying && !PlayerOnTank && allcontrols) {
			playercfpp.GetComponent<TouchController> ().touchZones [0].Show (true);
			playercfpp.GetComponent<TouchController> ().touchZones [1].Show (true);
			playercfpp.GetComponent<TouchController> ().touchZones [6].Show (true);
			playercfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [8].Hide (true);


		}
		if (!Hero.GetComponent<flying> ().Flying && PlayerOnTank && allcontrols) {
			playercfpp.GetComponent<TouchController> ().touchZones [0].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [1].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [6].Hide (true);
			playercfpp.GetComponent<TouchController> ().touchZones [7].Show (true);
			playercfpp.GetComponent<TouchController> ().touchZones [8].Show (true);
		}
		// GetButton stays true on every held frame; allcontrols is false while a swap runs, so a
		// held button starts no new coroutine until the running one ends.
		if (CFInput.GetButton ("Fire3") && allcontrols) {
			StartCoroutine (HorseOn ());

		}
		if (CFInput.GetButton ("Fire4") && allcontrols) {
			StartCoroutine (CowBoyOn ());

		}



		// During a swap, the chosen model walks forward 4 units a second in its own facing, about
		// 4 units over the one-second wait.
		if (Animate && horseinout) {
			horseoutmodel.gameObject.SetActive (true);

			// horseinout picks the model: true is the walk-out after leaving the horse, false the
			// walk-in.
			horseoutselectmodel[gameplay.count].gameObject.SetActive(true);
			horseoutmodel.GetComponent<Animator>().SetBool("run" , true);
			horseoutmodel.transform.Translate (Vector3.forward * 4f * Time.deltaTime);
		} 
		if (Animate && !horseinout) {
			horseinmodel.gameObject.SetActive (true);

			horseinselectmodel[gameplay.count].gameObject.SetActive(true);
			horseinmodel.GetComponent<Animator>().SetBool("run" , true);
			horseinmodel.transform.Translate (Vector3.forward * 4f * Time.deltaTime);
		}

	
	}
	IEnumerator HorseOn(){
		joystick.gameObject.SetActive (false);
		allcontrols = false;
		Animate = true;
		horseinout = false;
		// The walk-in model starts at the Horsein marker each time, not where the last run left
		// it.
		horseinmodel.transform.position = Horsein.transform.position;
		yield return new WaitForSeconds (1f);

		Hero.GetComponent<AttackTriggerC> ().mainModel = Horse;
		Hero.GetComponent<PlayerMecanimAnimationC> ().animator = horseanim;

		// The horse model becomes visible only after the walk-in second has passed.
		Cowboy.gameObject.SetActive (false);
		CowBoy[gameplay.count].gameObject.SetActive (false);
		Horse.gameObject.SetActive (true);
		flyingbutton.gameObject.SetActive (true);
		PlayerOnTank = true;

		// Once allcontrols is true again, Update reapplies zones from Flying and PlayerOnTank
		// every frame, the same zones as the Show and Hide calls below.
		allcontrols = true;
		Hero.GetComponent<AttackTriggerC> ().mainModel = Horse;
		Hero.GetComponent<PlayerMecanimAnimationC> ().animator = horseanim;
		playercfpp.GetComponent<TouchController> ().touchZones [0].Hide (true);
		playercfpp.GetComponent<TouchController> ().touchZones [1].Hide (true);
		playercfpp.GetComponent<TouchController> ().touchZones [6].Hide (true);
		playercfpp.GetComponent<TouchController> ().touchZones [7].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [8].Show (true);

		joystick.gameObject.SetActive (true);
		Animate = false;
		horseinout = false;

		// The walk-in model and its variant are hidden once riding starts.
		horseinmodel.gameObject.SetActive (false);
		horseinselectmodel[gameplay.count].gameObject.SetActive (false);
	}
	IEnumerator CowBoyOn(){
		joystick.gameObject.SetActive (false);
		allcontrols = false;
		Animate = true;
		horseinout = true;
		// Unlike HorseOn, the swap of visible models happens before the wait, so the cowboy is
		// shown during the walk-out.
		Horse.gameObject.SetActive (false);
		Cowboy.gameObject.SetActive (true);
		CowBoy[gameplay.count].gameObject.SetActive (true);
		horseoutmodel.transform.position = Horseout.transform.position;

		yield return new WaitForSeconds (1f);
		// The attack model becomes the selected cowboy variant, not the shared Cowboy object.
		Hero.GetComponent<AttackTriggerC> ().mainModel = CowBoy[gameplay.count];
		Hero.GetComponent<PlayerMecanimAnimationC> ().animator = cowboyanim;
		flyingbutton.gameObject.SetActive (false);
		PlayerOnTank = false;
		allcontrols = true;

		playercfpp.GetComponent<TouchController> ().touchZones [0].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [1].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [6].Show (true);
		playercfpp.GetComponent<TouchController> ().touchZones [7].Hide (true);
		playercfpp.GetComponent<TouchController> ().touchZones [8].Hide (true);

		joystick.gameObject.SetActive (true);
		Animate = false;
		horseinout = false;
		// Clearing Animate and hiding the transition models ends the Update movement; the next
		// swap resets their positions.
		horseoutmodel.gameObject.SetActive (false);
		horseoutselectmodel[gameplay.count].gameObject.SetActive (false);


	}
}
