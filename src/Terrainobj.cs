/*
 * Chooses which environment object is active at scene start from the QuestManager's level number.
 * Terrain is shown for levels 0, 3 and 6 to 9, House for levels 1, 2, 4 and 5, and SuperMarket,
 * Club, Cafe and Office are hidden for every level from 0 to 9. For example, level 4 turns House
 * on and the other five off.
 */
using UnityEngine;

public class Terrainobj : MonoBehaviour {
	public GameObject Terrain;
	public GameObject SuperMarket;
	public GameObject House;
	public GameObject Club;
	public GameObject Cafe;
	public GameObject Office;
	public GameObject CafeOutDoor;
	private QuestManager QuestM;
	// Use this for initialization
	void Start () {

		// Takes the first QuestManager found in the scene; levelno is read only here in Start, so
		// later level changes do not re-run the checks.
		QuestM = FindObjectOfType (typeof(QuestManager)) as QuestManager;

		// The blocks are separate ifs on one value, so at most one matches; a level outside 0 to 9
		// matches none and every object keeps its scene state.
		if (QuestM.levelno == 0) {
			Terrain.gameObject.SetActive (true);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (false);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 1) {
			Terrain.gameObject.SetActive (false);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (true);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 2) {
			Terrain.gameObject.SetActive (false);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (true);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		// Level 3 goes back to the open terrain after two house levels.
		if (QuestM.levelno == 3) {
			Terrain.gameObject.SetActive (true);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (false);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 4) {
			Terrain.gameObject.SetActive (false);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (true);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 5) {
			Terrain.gameObject.SetActive (false);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (true);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 6) {
			Terrain.gameObject.SetActive (true);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (false);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		// Levels 6 through 9 all keep the terrain-only layout of levels 0 and 3.
		if (QuestM.levelno == 7) {
			Terrain.gameObject.SetActive (true);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (false);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 8) {
			Terrain.gameObject.SetActive (true);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (false);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
		if (QuestM.levelno == 9) {
			Terrain.gameObject.SetActive (true);
			SuperMarket.gameObject.SetActive (false);
			House.gameObject.SetActive (false);
			Club.gameObject.SetActive (false);
			Cafe.gameObject.SetActive (false);
			Office.gameObject.SetActive (false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
