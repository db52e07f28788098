/*
 * Spawns one random enemy at a random spawn point each time the sibling QuestManager on level 10
 * sets count true.
 */
using UnityEngine;

public class RespawnEnemy : MonoBehaviour {

	public GameObject[] Enemys;
	public GameObject[] SpwanPoints;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<QuestManager> ().levelno == 10 && GetComponent<QuestManager> ().count) {
			var enemy = Enemys [Random.Range (0, Enemys.Length)];
			var point = SpwanPoints [Random.Range (0, SpwanPoints.Length)].transform;
			Instantiate (enemy, point.position, point.rotation);
			// Clearing count stops a spawn on every frame.
			GetComponent<QuestManager> ().count = false;
		}
	}
}
