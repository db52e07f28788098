/*
 * Carries only the public Flying flag and defines no behaviour.
 */
using UnityEngine;

public class flying : MonoBehaviour {
	public bool Flying;
}
