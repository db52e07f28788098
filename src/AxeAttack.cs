/*
 * Carries only a public Animator reference, anim, with no behaviour.
 */
using UnityEngine;

public class AxeAttack : MonoBehaviour {
	public Animator anim;
}
