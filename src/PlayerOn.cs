/*
 * Shows one of three hero models chosen by Count and points the Hero's attack and animation
 * components at it. Start hides all three, and Update calls playerOn every frame, so a change to
 * Count from elsewhere takes effect on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PlayerOn : MonoBehaviour
{
    public GameObject FirstPlayer;
    public GameObject SecondPlayer;
    public GameObject ThirdPlayer;
    public Animator FirstPlayeranim;
    public Animator SecondPlayeranim;
    public Animator ThirdPlayeranim;
    /// <summary>
    /// Only 0, 1 and 2 select a model. Any other value matches no branch and leaves the last choice
    /// in place, or all three hidden if no choice was ever made.
    /// </summary>
    public int Count;
    public GameObject Hero;
    public GameObject Cfpp;

    // Use this for initialization
    void Start()
    {
        FirstPlayer.gameObject.SetActive(false);
        SecondPlayer.gameObject.SetActive(false);
        ThirdPlayer.gameObject.SetActive(false);

    }
    void playerOn()
    {
        // Unity's object test skips everything when Hero is unassigned or destroyed. Each branch
        // sets all three active states and the AttackTriggerC, PlayerMecanimAnimationC and
        // AxeAttack references together, so they match the visible model.
        if (Hero)
        {
            if (Count == 0)
            {
                FirstPlayer.gameObject.SetActive(true);
                SecondPlayer.gameObject.SetActive(false);
                ThirdPlayer.gameObject.SetActive(false);
                Hero.GetComponent<AttackTriggerC>().mainModel = FirstPlayer;
                Hero.GetComponent<PlayerMecanimAnimationC>().animator = FirstPlayeranim;
                Hero.GetComponent<AxeAttack>().anim = FirstPlayeranim;
            }
            if (Count == 1)
            {
                FirstPlayer.gameObject.SetActive(false);
                SecondPlayer.gameObject.SetActive(true);
                ThirdPlayer.gameObject.SetActive(false);
                Hero.GetComponent<AttackTriggerC>().mainModel = SecondPlayer;
                Hero.GetComponent<PlayerMecanimAnimationC>().animator = SecondPlayeranim;
                Hero.GetComponent<AxeAttack>().anim = SecondPlayeranim;
            }
            if (Count == 2)
            {
                FirstPlayer.gameObject.SetActive(false);
                SecondPlayer.gameObject.SetActive(false);
                ThirdPlayer.gameObject.SetActive(true);
                Hero.GetComponent<AttackTriggerC>().mainModel = ThirdPlayer;
                Hero.GetComponent<PlayerMecanimAnimationC>().animator = ThirdPlayeranim;
                Hero.GetComponent<AxeAttack>().anim = ThirdPlayeranim;
            }
        }
        
    }
    // Update is called once per frame
    void Update()
    {
        playerOn();


    }

}
