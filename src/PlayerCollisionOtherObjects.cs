/*
 * Drives the scripted objectives of levels 0 to 9 as the player walks into named trigger points.
 * Start hides the objective markers, props and companions, then finds the QuestManager whose
 * levelno picks which branch of OnTriggerEnter applies. Each level has one point that reports to
 * QuestM.targetKilled, and the other points show the next marker, props, camera object or notice
 * before destroying themselves. In levels 0, 3, 4, 6 and 8, Update keeps two companions at least 2
 * units apart, and CameraCamSwitch, Model7 and Model9 run later through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using DG.Tweening;

public class PlayerCollisionOtherObjects : MonoBehaviour
{

    /// <summary>
    /// Carries the VehicleCamera whose Switch is set to 2 at cutscene points and set back to 0 by
    /// CameraCamSwitch.
    /// </summary>
    public GameObject MainCam;

    private QuestManager QuestM;
    /// <summary>
    /// Copied from QuestM in Start and used only to index QuestM.Level in the particle chain; the
    /// level branches read QuestM.levelno live instead.
    /// </summary>
    private int levelno;


    /// <summary>
    /// Markers numbered like the trigger points. Start hides them all, and OnTriggerEnter shows
    /// some of them with MapMarker.isActive set as the objective moves on.
    /// </summary>
    public GameObject FinishObject;
    public GameObject Boy0;
    public GameObject Female0;
    public GameObject FinishObject1;
    public GameObject FinishObject2;
    public GameObject FinishObject3;
    public GameObject Client;
    public GameObject BriefCase;
    public GameObject BriefCaseinHand;

    public GameObject FinishObject4;
    public GameObject FinishObject5;
    public GameObject FinishObject6;
    public GameObject Friend;
    public GameObject Friend2;
    public bool FriendOn;
    public GameObject FriendAnim;
    public GameObject Friend2Anim;
    public GameObject HeroAnim;

    public GameObject Female;
    public GameObject Boy;
    public GameObject FinishObject7;
    public GameObject FinishObject8;
    public GameObject FinishObject9;
    public Animator Heroanim;
    public AnimationClip PickObject;
    /// <summary>
    /// Pick points reached in level 4; the bill marker appears when it reaches 2.
    /// </summary>
    private int count = 0;

    public GameObject FinishObject10;
    public GameObject FinishObject11;
    public GameObject FinishObject12;
    public GameObject FinishObject13;
    public GameObject Client1;
    public GameObject BriefCaseinClientHand;
    public GameObject BriefCaseinHand1;
    public GameObject BriefCaseonTable;
    public bool Clienton;

    public GameObject FinishObject14;
    public GameObject FinishObject15;
    public GameObject Female1;
    public GameObject Boy1;
    public bool FamilyOn;
    public GameObject ModelBoy;
    public GameObject ModelFemale;
    public GameObject Child;
    /// <summary>
    /// Hidden by Model7 and Model9 when the posed models take over.
    /// </summary>
    public GameObject Hero;

    public GameObject FinishObject16;
    public GameObject FinishObject17;
    public GameObject Boss;
    public bool BossOn;

    public GameObject FinishObject18;
    public GameObject FinishObject19;
    public GameObject Friend3;
    public GameObject Friend4;
    public bool friendOn2;
    public GameObject Friend1Model;
    public GameObject Friend2Model;
    public GameObject BoyModel;
    public GameObject FinishObject20;

    // Use this for initialization
    void Start()
    {
        // Every field used here must be assigned in the Inspector. An unassigned one throws before
        // QuestM is found at the end, which leaves QuestM null for Update and OnTriggerEnter.
        FinishObject.gameObject.SetActive(false);
        FinishObject1.gameObject.SetActive(false);
        FinishObject2.gameObject.SetActive(false);
        FinishObject3.gameObject.SetActive(false);
        Client.gameObject.SetActive(false);
        BriefCase.gameObject.SetActive(false);
        BriefCaseinHand.gameObject.SetActive(false);
        FinishObject4.gameObject.SetActive(false);
        FinishObject5.gameObject.SetActive(false);
        FinishObject6.gameObject.SetActive(false);
        FriendOn = false;
        FinishObject7.gameObject.SetActive(false);
        FinishObject8.gameObject.SetActive(false);
        FinishObject9.gameObject.SetActive(false);
        count = 0;
        FinishObject10.gameObject.SetActive(false);
        FinishObject11.gameObject.SetActive(false);
        FinishObject12.gameObject.SetActive(false);
        FinishObject13.gameObject.SetActive(false);
        Client1.gameObject.SetActive(false);
        Clienton = false;
        BriefCaseinClientHand.gameObject.SetActive(false);
        BriefCaseinHand1.gameObject.SetActive(false);
        BriefCaseonTable.gameObject.SetActive(false);
        FinishObject14.gameObject.SetActive(false);
        FinishObject15.gameObject.SetActive(false);
        Female1.gameObject.SetActive(false);
        Boy1.gameObject.SetActive(false);
        FamilyOn = false;
        ModelBoy.gameObject.SetActive(false);
        ModelFemale.gameObject.SetActive(false);
        Child.gameObject.SetActive(false);
        FinishObject16.gameObject.SetActive(false);
        FinishObject17.gameObject.SetActive(false);
        Boss.gameObject.SetActive(false);
        BossOn = false;
        FinishObject18.gameObject.SetActive(false);
        FinishObject19.gameObject.SetActive(false);
        Friend3.gameObject.SetActive(false);
        Friend4.gameObject.SetActive(false);
        friendOn2 = false;
        Friend1Model.gameObject.SetActive(false);
        Friend2Model.gameObject.SetActive(false);
        BoyModel.gameObject.SetActive(false);
        FinishObject20.gameObject.SetActive(false);

        // Runs after the hides. levelno is copied once here, so a later change to QuestM.levelno
        // does not reach this cached copy.
        QuestM = FindObjectOfType(typeof(QuestManager)) as QuestManager;
        levelno = QuestM.levelno;
    }

    // Update is called once per frame
    void Update()
    {
        // Each branch pushes the first companion out to exactly 2 units from the second whenever
        // they are closer. For example, Boy0 at the origin and Female0 at (1.5,0,0) gives (2,0,0).
        // If the two coincide, normalized yields a zero vector and Female0 lands on Boy0. The &&
        // checks use Unity's object test, so a destroyed or unassigned companion skips the branch.
        if (QuestM.levelno == 0)
        {
            if (Female0 && Boy0)
            {
                float distBetween = Vector3.Distance(Female0.transform.position, Boy0.transform.position);
                // Because of the <=, companions exactly 2 apart are also rewritten, to the same
                // spot.
                if (distBetween <= 2.0f)
                {
                    Female0.transform.position = (Female0.transform.position - Boy0.transform.position).normalized * 2.0f + Boy0.transform.position;
                }
            }
        }
        if (QuestM.levelno == 3)
        {
            if (Friend && Friend2)
            {
                float distBetween = Vector3.Distance(Friend.transform.position, Friend2.transform.position);
                if (distBetween <= 2.0f)
                {
                    Friend.transform.position = (Friend.transform.position - Friend2.transform.position).normalized * 2.0f + Friend2.transform.position;
                }
            }
        }
        if (QuestM.levelno == 4)
        {
            if (Female && Boy)
            {
                float distBetween = Vector3.Distance(Female.transform.position, Boy.transform.position);
                if (distBetween <= 2.0f)
                {
                    Female.transform.position = (Female.transform.position - Boy.transform.position).normalized * 2.0f + Boy.transform.position;
                }
            }
        }
        if (QuestM.levelno == 6)
        {
            if (Female1 && Boy1)
            {
                float distBetween = Vector3.Distance(Female1.transform.position, Boy1.transform.position);
                if (distBetween <= 2.0f)
                {
                    Female1.transform.position = (Female1.transform.position - Boy1.transform.position).normalized * 2.0f + Boy1.transform.position;
                }
            }
        }
        if (QuestM.levelno == 8)
        {
            if (Friend3 && Friend4)
            {
                float distBetween = Vector3.Distance(Friend3.transform.position, Friend4.transform.position);
                if (distBetween <= 2.0f)
                {
                    Friend3.transform.position = (Friend3.transform.position - Friend4.transform.position).normalized * 2.0f + Friend4.transform.position;
                }
            }
        }

    }


    void OnTriggerEnter(Collider other)
    {
        // Particle pickups work in every level. Each one hides itself and turns on the next child
        // of QuestM.Level[levelno], advancing QuestM.nextactivate until it equals the child count.
        if (other.gameObject.CompareTag("Particle"))
        {
            other.gameObject.SetActive(false);
            if (QuestM.nextactivate < QuestM.Level[levelno].transform.childCount)
            {
                QuestM.Level[levelno].transform.GetChild(QuestM.nextactivate).gameObject.SetActive(true);
                QuestM.nextactivate++;
            }
        }
        // The level branches match on the trigger object's name, so renaming a FinishPoint object
        // in the scene stops its step from running.
        if (QuestM.levelno == 0)
        {
            if (other.gameObject.name == "FinishPoint")
            {
                // Level 0 has a single point that goes straight to targetKilled.
                QuestM.targetKilled(other.gameObject);
                Destroy(other.gameObject);

            }


        }
        if (QuestM.levelno == 1)
        {
            if (other.gameObject.name == "FinishPoint1")
            {
                // Switch stays at 2 until CameraCamSwitch runs 4 seconds later. Invoke finds that
                // method by name, so renaming it stops the reset.
                MainCam.GetComponent<VehicleCamera>().Switch = 2;
                Invoke("CameraCamSwitch", 4f);
                // CameraObject indices used across the levels go up to 17, so QuestM.CameraObject
                // needs at least 18 entries or this throws.
                QuestM.CameraObject[2].gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                BriefCase.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Pick the BriefCase From another Room";
                FinishObject2.gameObject.SetActive(true);
                FinishObject2.GetComponent<MapMarker>().isActive = true;
                // Each step shows the notice panel and sets its text before calling
                // QuestM.NotifyPanelOff, then destroys the point.
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            // FinishPoint2 swaps the table briefcase for the one in hand, enables the Terrain held
            // by this object's Terrainobj and reveals the client and FinishObject3.
            if (other.gameObject.name == "FinishPoint2")
            {
                GetComponent<Terrainobj>().Terrain.gameObject.SetActive(true);
                QuestM.CameraObject[3].gameObject.SetActive(true);
                BriefCase.gameObject.SetActive(false);
                BriefCaseinHand.gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Give these Documents to the Client";
                FinishObject3.gameObject.SetActive(true);
                FinishObject3.GetComponent<MapMarker>().isActive = true;
                Client.gameObject.SetActive(true);


                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            // Delivering to the client ends level 1.
            if (other.gameObject.name == "FinishPoint3")
            {
                QuestM.targetKilled(other.gameObject);
                Destroy(other.gameObject);
            }

        }


        if (QuestM.levelno == 2)
        {

            if (other.gameObject.name == "FinishPoint4")
            {
                QuestM.targetKilled(other.gameObject);
                Destroy(other.gameObject);
            }
        }
        if (QuestM.levelno == 3)
        {
            if (other.gameObject.name == "FinishPoint5")
            {
                // FriendOn and allowFollowing start both friends following. Update separately
                // keeps Friend at least 2 units from Friend2 while level 3 runs.
                FriendOn = true;
                Friend.GetComponent<AIfriendC>().allowFollowing = true;
                Friend2.GetComponent<AIfriendC>().allowFollowing = true;
                GetComponent<Terrainobj>().Club.gameObject.SetActive(true);
                QuestM.CameraObject[6].gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Now Go To the Bar";
                FinishObject6.gameObject.SetActive(true);
                FinishObject6.GetComponent<MapMarker>().isActive = true;
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }

            if (other.gameObject.name == "FinishPoint6")
            {
                // Sets the Dance bool on all three animators before reporting completion.
                FriendAnim.GetComponent<Animator>().SetBool("Dance", true);
                Friend2Anim.GetComponent<Animator>().SetBool("Dance", true);
                HeroAnim.GetComponent<Animator>().SetBool("Dance", true);
                QuestM.targetKilled(other.gameObject);
                Destroy(other.gameObject);
            }
        }

        if (QuestM.levelno == 4)
        {
            if (other.gameObject.name == "FinishPoint7")
            {
                // FinishPoint7 and FinishPoint8 share count, so they can be taken in either order.
                // The first entry leaves count at 1, and the second makes it 2 and shows
                // FinishObject9. Each point is destroyed after it counts.
                count++;
                MainCam.GetComponent<VehicleCamera>().Switch = 2;
                Invoke("CameraCamSwitch", 3f);
                // Plays the PickObject clip by name on Heroanim and snaps this object to the
                // point's position and rotation.
                Heroanim.Play(PickObject.name);
                gameObject.transform.position = other.transform.position;
                gameObject.transform.rotation = other.transform.rotation;
                if (count == 2)
                {
                    FinishObject9.GetComponent<MapMarker>().isActive = true;
                    FinishObject9.gameObject.SetActive(true);
                    QuestM.NotifyPanel.gameObject.SetActive(true);
                    QuestM.NotifyText.text = "Now Pay the Bill";
                    QuestM.NotifyPanelOff();
                }

                Destroy(other.gameObject);





            }
            // Same steps as FinishPoint7.
            if (other.gameObject.name == "FinishPoint8")
            {

                count++;
                MainCam.GetComponent<VehicleCamera>().Switch = 2;
                Invoke("CameraCamSwitch", 3f);
                Heroanim.Play(PickObject.name);
                gameObject.transform.position = other.transform.position;
                gameObject.transform.rotation = other.transform.rotation;
                if (count == 2)
                {
                    FinishObject9.GetComponent<MapMarker>().isActive = true;
                    FinishObject9.gameObject.SetActive(true);
                    QuestM.NotifyPanel.gameObject.SetActive(true);
                    QuestM.NotifyText.text = "Now Pay the Bill";
                    QuestM.NotifyPanelOff();
                }
                Destroy(other.gameObject);




            }

            // Paying the bill at FinishPoint9 ends level 4.
            if (other.gameObject.name == "FinishPoint9")
            {
                QuestM.targetKilled(other.gameObject);
                Destroy(other.gameObject);
            }
        }

        if (QuestM.levelno == 5)
        {
            // The briefcase moves through three points: FinishPoint10 shows the client holding it,
            // FinishPoint11 moves it into the hero's hand and FinishPoint12 puts it on the table.
            // Each point enables the next marker.
            if (other.gameObject.name == "FinishPoint10")
            {
                GetComponent<Terrainobj>().Terrain.gameObject.SetActive(true);
                MainCam.GetComponent<VehicleCamera>().Switch = 2;
                Invoke("CameraCamSwitch", 4f);

                GetComponent<Terrainobj>().Terrain.gameObject.SetActive(true);
                Client1.gameObject.SetActive(true);
                BriefCaseinClientHand.gameObject.SetActive(true);
                QuestM.CameraObject[9].gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Meet with the Client and Bring the BriefCase To the Office";
                FinishObject11.gameObject.SetActive(true);
                FinishObject11.GetComponent<MapMarker>().isActive = true;
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            // Client is activated here too, along with the briefcase now in the hero's hand.
            if (other.gameObject.name == "FinishPoint11")
            {
                MainCam.GetComponent<VehicleCamera>().Switch = 2;
                Invoke("CameraCamSwitch", 4f);
                QuestM.CameraObject[10].gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                BriefCaseinClientHand.gameObject.SetActive(false);
                BriefCaseinHand1.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Go Back To Your office";
                FinishObject12.gameObject.SetActive(true);
                FinishObject12.GetComponent<MapMarker>().isActive = true;
                Client.gameObject.SetActive(true);
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "FinishPoint12")
            {

                MainCam.GetComponent<VehicleCamera>().Switch = 2;
                Invoke("CameraCamSwitch", 4f);
                BriefCaseinHand1.gameObject.SetActive(false);
                BriefCaseonTable.gameObject.SetActive(true);
                QuestM.CameraObject[11].gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Go To You Cabin";
                FinishObject13.gameObject.SetActive(true);
                FinishObject13.GetComponent<MapMarker>().isActive = true;
                Client.gameObject.SetActive(true);
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            // Reaching the cabin ends level 5.
            if (other.gameObject.name == "FinishPoint13")
            {
                QuestM.targetKilled(other.gameObject);
                Destroy(other.gameObject);
            }
        }

        if (QuestM.levelno == 6)
        {
            if (other.gameObject.name == "FinishPoint14")
            {
                // The family companions start following from here. The Cafe and CafeOutDoor
                // objects from Terrainobj are enabled before the restaurant marker appears.
                FamilyOn = true;

                QuestM.CameraObject[13].gameObject.SetActive(true);
                Female1.GetComponent<AIfriendC>().allowFollowing = true;
                Boy1.GetComponent<AIfriendC>().allowFollowing = true;
                GetComponent<Terrainobj>().Cafe.gameObject.SetActive(true);
                GetComponent<Terrainobj>().CafeOutDoor.gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Go To the Resturant";
                FinishObject15.gameObject.SetActive(true);
                FinishObject15.GetComponent<MapMarker>().isActive = true;
                Client.gameObject.SetActive(true);
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "FinishPoint15")
            {
                QuestM.targetKilled(other.gameObject);
                // Model7 runs half a second after targetKilled and swaps the walking family and
                // Hero for the posed models. Invoke uses the method's name, so the string must
                // match it.
                Invoke("Model7", 0.5f);
                Destroy(other.gameObject);


            }
        }

        if (QuestM.levelno == 7)
        {
            if (other.gameObject.name == "FinishPoint16")
            {
                // The boss starts following, and FinishObject17 marks his home.
                BossOn = true;
                QuestM.CameraObject[15].gameObject.SetActive(true);
                Boss.GetComponent<AIfriendC>().allowFollowing = true;
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Drop Him To His Home";
                FinishObject17.gameObject.SetActive(true);
                FinishObject17.GetComponent<MapMarker>().isActive = true;


                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "FinishPoint17")
            {
                QuestM.targetKilled(other.gameObject);

                Destroy(other.gameObject);


            }
        }

        if (QuestM.levelno == 8)
        {
            if (other.gameObject.name == "FinishPoint18")
            {
                // Mirrors level 6 with Friend3 and Friend4 and the same cafe objects.
                friendOn2 = true;
                QuestM.CameraObject[17].gameObject.SetActive(true);
                Friend3.GetComponent<AIfriendC>().allowFollowing = true;
                Friend4.GetComponent<AIfriendC>().allowFollowing = true;
                GetComponent<Terrainobj>().Cafe.gameObject.SetActive(true);
                GetComponent<Terrainobj>().CafeOutDoor.gameObject.SetActive(true);
                QuestM.NotifyPanel.gameObject.SetActive(true);
                QuestM.NotifyText.text = "Go to The Resturant";
                FinishObject19.gameObject.SetActive(true);
                FinishObject19.GetComponent<MapMarker>().isActive = true;
                QuestM.NotifyPanelOff();
                Destroy(other.gameObject);
            }
            if (other.gameObject.name == "FinishPoint19")
            {
                QuestM.targetKilled(other.gameObject);
                // Model9 swaps Friend3, Friend4 and Hero for their posed models after 0.5 seconds.
                Invoke("Model9", 0.5f);
                Destroy(other.gameObject);


            }
        }

        if (QuestM.levelno == 9)
        {
            if (other.gameObject.name == "FinishPoint20")
            {
                QuestM.targetKilled(other.gameObject);
                // Level 9 also invokes Model9, so it hides Friend3, Friend4 and Hero and shows the
                // same three models.
                Invoke("Model9", 0.5f);
                Destroy(other.gameObject);


            }
        }
    }


    /// <summary>
    /// Invoke target that returns the VehicleCamera to Switch 0 after a cutscene point set it to 2.
    /// Each point queues its own call, so the earliest pending call resets the camera.
    /// </summary>
    public void CameraCamSwitch()
    {
        MainCam.GetComponent<VehicleCamera>().Switch = 0;
    }

    /// <summary>
    /// Invoked from level 6's last point. It only toggles active states and destroys nothing, so
    /// Hero stays in the scene but inactive.
    /// </summary>
    public void Model7()
    {
        Boy1.gameObject.SetActive(false);
        Female1.gameObject.SetActive(false);
        Hero.gameObject.SetActive(false);
        ModelBoy.gameObject.SetActive(true);
        ModelFemale.gameObject.SetActive(true);
        Child.gameObject.SetActive(true);
    }
    /// <summary>
    /// Counterpart of Model7 for the friend scenes, invoked by levels 8 and 9.
    /// </summary>
    public void Model9()
    {
        Friend3.gameObject.SetActive(false);
        Friend4.gameObject.SetActive(false);
        Hero.gameObject.SetActive(false);
        Friend1Model.gameObject.SetActive(true);
        Friend2Model.gameObject.SetActive(true);
        BoyModel.gameObject.SetActive(true);
    }

}
