/*
 * Carries only the public ikActive flag and defines no behaviour.
 */
using UnityEngine;

public class Ikscript : MonoBehaviour {
	public bool ikActive;
}
