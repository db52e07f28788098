/*
 * Reacts to trigger contacts for the hero's parking goal. Touching a "Parking"-tagged object
 * reports it to QuestManager.targetKilled, destroys it and turns off control of the vehicle that
 * PlayerToVehicle last recorded. Touching a "Particle" object hides it and turns on the next child
 * of the current level object.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Parking : MonoBehaviour
{
    private QuestManager QuestM;
    private int levelno;
    public GameObject Hero;
    // Use this for initialization
    void Start()
    {
        QuestM = FindObjectOfType(typeof(QuestManager))as QuestManager;
        levelno = QuestM.levelno;
    }

    // Update is called once per frame
    void Update()
    {



    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Parking"))
        {
            QuestM.targetKilled(other.gameObject);
            Destroy(other.gameObject);
            Hero.GetComponent<PlayerToVehicle>().Vehicle.GetComponent<RCC_CarControllerV3>().canControl = false;
        }
        if (other.gameObject.CompareTag("Particle"))
        {
            other.gameObject.SetActive(false);
            // nextactivate counts up through the level's children and stops at the child count;
            // with 3 children, nothing more turns on once it reaches 3.
            if (QuestM.nextactivate < QuestM.Level[levelno].transform.childCount)
            {
                QuestM.Level[levelno].transform.GetChild(QuestM.nextactivate).gameObject.SetActive(true);
                QuestM.nextactivate++;
            }
        }
    }

}
