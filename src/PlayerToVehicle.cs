/*
 * Tracks the vehicle the player is standing beside. Start hides the vehicle and hand buttons and
 * caches QuestManager. Entering a "Vehicle"-tagged trigger hides TakeSelfi's Cfpp and, outside
 * selfie mode, shows EnterVehicle and records the vehicle; leaving restores Cfpp and hides
 * EnterVehicle.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PlayerToVehicle : MonoBehaviour
{
    public GameObject Player;
    public GameObject Hero;
    public GameObject Maincam;
    public GameObject EnterVehicle;
    public GameObject ExitVehicle;
    [HideInInspector]
    public GameObject Vehicle;
    [HideInInspector]
    public string VehicleName;
    private QuestManager QuestM;
    public GameObject KeyButton;
    public GameObject[] Keyinhand;
    public GameObject Handbutton;
    [HideInInspector]
    public GameObject Key;
    [HideInInspector]
    public GameObject Lock;
    public Text LockerText;
    public GameObject[] Axe;
    [HideInInspector]
    public GameObject Statue;
    public GameObject Hand2Button;

    private int levelno;
    // Use this for initialization
    void Start()
    {
        QuestM = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        EnterVehicle.gameObject.SetActive(false);
        ExitVehicle.gameObject.SetActive(false);
        KeyButton.gameObject.SetActive(false);
        Handbutton.gameObject.SetActive(false);
        Hand2Button.gameObject.SetActive(false);
        LockerText.enabled = false;
        levelno = QuestM.levelno;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Vehicle"))
        {

            GetComponent<TakeSelfi>().Cfpp.gameObject.SetActive(false);
            // In selfie mode Cfpp is still hidden, but no vehicle is recorded and EnterVehicle
            // stays off.
            if (GetComponent<TakeSelfi>().SelfiMode == false)
            {
                EnterVehicle.gameObject.SetActive(true);
                Vehicle = other.gameObject;
                VehicleName = other.gameObject.name;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Vehicle"))
        {
            GetComponent<TakeSelfi>().Cfpp.gameObject.SetActive(true);

            EnterVehicle.gameObject.SetActive(false);
        }
    }

    void Update()
    {
    }
}
