/*
 * Each frame switches between the main camera and an orbit camera around the active player, driven
 * by the QuestManager's timeDeath and celebrate flags.
 */
using UnityEngine;
using System.Collections;

public class VehicleSuccess : MonoBehaviour {
	public GameObject questPrefab;

	[HideInInspector]
	public GameObject player;
	public GameObject RotCam;
	public GameObject model;
	public GameObject[] playerList = new GameObject[3];
	[HideInInspector]
	public bool startCelebrateAnim;

	[HideInInspector]
	public bool goToArea = true;
	int questRecord = -1;
	int questId;
	double time = 100;

	bool startAnim = true;

	bool timeDeath;

	public GameObject MainCam;

	bool  startFollow = true;

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		time = questPrefab.GetComponent<QuestManager>().getTime();

		if(startFollow){
			// On the first Update, picks the last active entry of the three in playerList and
			// finds its child named RotCam; the choice is not revisited.
			for(int i= 0;i<3;i++){
				if(playerList[i].gameObject.activeSelf)
				{
					player = playerList[i];
				}
			}
			RotCam = player.transform.Find("RotCam").gameObject;
			startFollow= false;
		}

        // timeDeath wins over celebrate and orbits at 100 degrees a second facing the player
        // without turning MainCam off; celebrate orbits at 50 and turns MainCam off.
        if(questPrefab.GetComponent<QuestManager>().timeDeath)
        {
            RotCam.SetActive(true);
            RotCam.transform.LookAt(player.transform.position);
            RotCam.transform.RotateAround(player.transform.position , Vector3.up , 100 * Time.deltaTime);
        }
        else if (questPrefab.GetComponent<QuestManager>().celebrate) {
			RotCam.SetActive(true);
			MainCam.SetActive(false);
			RotCam.transform.RotateAround(player.transform.position , Vector3.up , 50 * Time.deltaTime);

			if(startCelebrateAnim){
				StartCoroutine(AnimationWin());
				startCelebrateAnim=false;
			}
		}
		else
		{
			MainCam.SetActive(true);
			RotCam.SetActive(false);
		}
	}


	IEnumerator AnimationWin() {
		yield return new WaitForSeconds(3);
	}
}
