/*
 * On the water-shoot button or J, plays the power animation, waits two seconds, then spawns
 * SkillPrefab at the first attack point carrying the StatusC attack values.
 */
using UnityEngine;
using System.Collections;

public class ShootWater : MonoBehaviour {
	public AnimationClip powerAnim;
	public GameObject controls;
	public Animator anim;
	public GameObject[] attackPoint;
	public Transform SkillPrefab;


	int str;
	int matk;
	bool allowAttack = true;
	public AudioClip FireSound;
	void Start()
	{
	}

	void Update () 
	{
		if (CFInput.GetButton ("WaterShoot") || Input.GetKeyDown (KeyCode.J)) {

			// allowAttack blocks new shots until one second after the previous spawn, so a press
			// at 0 s fires at 2 s and the next can start at 3 s.
			if (allowAttack) {
				allowAttack = false;
				StartCoroutine (ShootWaterr ());     
			}
		} 
	}

	IEnumerator ShootWaterr(){
		if(powerAnim && anim){
			anim.Play(powerAnim.name);
		}
		yield return new WaitForSeconds(2);

		str = GetComponent<StatusC>().addAtk;
		matk = GetComponent<StatusC>().addMatk;
		controls.GetComponent<EasyJoystick> ().speed = new Vector2 (0, 0);

		if(FireSound)
		{
			GetComponent<AudioSource> ().PlayOneShot (FireSound);
		}

		print ("Water");

		Transform bulletShootout = Instantiate (SkillPrefab, attackPoint [0].transform.position, attackPoint [0].transform.rotation);
		bulletShootout.GetComponent<BulletStatusC> ().Setting (str, matk, "Player", gameObject);

		controls.GetComponent<EasyJoystick> ().speed = new Vector2 (80, 16);
		Invoke ("allowattackFuncion", 1);
	}


	void allowattackFuncion()
	{
		allowAttack = true;
	}


}
