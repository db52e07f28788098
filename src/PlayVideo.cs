/*
 * Shows an intro video on the scene's first load in a run, and the menu directly on later loads.
 */
using UnityEngine;
using System.Collections;

public class PlayVideo : MonoBehaviour {
	public GameObject mainCanvas;
	public GameObject Exitscreen;
	public GameObject MainCam;
	public GameObject Video;
	/// <summary>
	/// Static, so it stays false across scene reloads for the rest of the run.
	/// </summary>
	public static bool firstLaunch = true;
	public float loadSceneAfter = 4f;
	void Awake(){
		if (firstLaunch) {
			firstLaunch = false;
			Video.gameObject.SetActive (true);

			mainCanvas.SetActive (false);
			Exitscreen.SetActive (false);
			MainCam.gameObject.SetActive (false);
			StartCoroutine (VideoPlay ());
		} 
		else
		{
			MainCam.gameObject.SetActive (true);
			Video.gameObject.SetActive (false);
			mainCanvas.SetActive (true);
			gameObject.SetActive (false);
		}
	}

	IEnumerator VideoPlay(){

		// The video gets a fixed six seconds before the menu returns.
		yield return new WaitForSeconds(6f);

		mainCanvas.gameObject.SetActive (true);
		MainCam.gameObject.SetActive (true);
		Video.gameObject.SetActive (false);
	}
	void Start () {
	}

	void Update () {
	}
}
