using UnityEngine;

/// <summary>
/// Holds the character chosen in the menu for the rest of the session.
/// </summary>
public class gameplay : MonoBehaviour {
	public static int count;
}
