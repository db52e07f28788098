using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level manager: shows the level played, steps through its children, shows the notices,
/// counts the targets reached and runs the level's clock.
/// </summary>
public class QuestManager : MonoBehaviour {
	public int levelno;
	public GameObject[] Level;
	public int nextactivate;
	public GameObject[] CameraObject;
	public GameObject NotifyPanel;
	public Text NotifyText;
	public float notifyTime = 3f;
	// Per level, like Level[]: the targets that complete it and its seconds.
	public int[] targets;
	public float[] levelTime;
	public bool celebrate;
	public bool timeDeath;
	// The spawn signal RespawnEnemy reads on level 10.
	public bool count;

	int targetsKilled;
	float time;
	float notifyOffAt = -1;

	void Start () {
		for (int i = 0; i < Level.Length; i++) {
			Level [i].SetActive (i == levelno);
		}
		time = levelTime [levelno];
		count = levelno == 10;
	}

	void Update () {
		if (!celebrate && !timeDeath) {
			time -= Time.deltaTime;
			if (time <= 0) {
				time = 0;
				timeDeath = true;
			}
		}
		if (notifyOffAt >= 0 && Time.time >= notifyOffAt) {
			NotifyPanel.SetActive (false);
			notifyOffAt = -1;
		}
	}

	public double getTime () {
		return time;
	}

	public void targetKilled (GameObject target) {
		targetsKilled++;
		if (targetsKilled == targets [levelno]) {
			celebrate = true;
		}
		if (levelno == 10) {
			count = true;
		}
	}

	/// <summary>
	/// Hides the notice panel notifyTime seconds after the last notice.
	/// </summary>
	public void NotifyPanelOff () {
		notifyOffAt = Time.time + notifyTime;
	}
}
