/*
 * Drives a wandering character that moves with a CharacterController. Every three seconds a
 * coroutine picks walk, turn or work at random, and Update acts on that state each frame. Leaving
 * the trigger named CheckCollider makes the character walk back to a home point taken from the
 * detached sphere. On arrival it resumes wandering with a restarted timer. Touching a
 * Player-tagged object hides it, plays a sound and an effect, shows a reward and destroys it five
 * seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class FreeModeThief : MonoBehaviour
{
    public GameObject SphereTrigger;
    public SkinnedMeshRenderer[] renderers;
    public ParticleSystem effect;

    public ThiefState state = ThiefState.walk;

    private CharacterController cc;

    public bool isTrun = false;

    public Vector3 StartPoint;
    public Animator animator;
    public bool isInCheck = true;

    public delegate void CashEvent();
    public static event CashEvent OnCash;

    void Awake()
    {
        animator = GetComponent<Animator>();
        // Detaching the sphere keeps it still while the character moves, so its position can serve
        // as a fixed home point.
        SphereTrigger.transform.SetParent(transform.parent);

        // The home point is read after a 0.1 second delay; the false argument makes that delay
        // follow Time.timeScale.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            StartPoint = SphereTrigger.transform.position;
        },false);
        
        cc = GetComponent<CharacterController>();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine("think");
        state = ThiefState.walk;
    }

    IEnumerator think()
    {
        while (true)
        {
            // The first decision comes three seconds after Start, so the character walks until
            // then.
            yield return new WaitForSeconds(3);
            Think();
        }
    }
    

    // Update is called once per frame
    void Update()
    {
        if(isInCheck) {
            if (state == ThiefState.walk)
            {
                Walk();
            }

            if (state == ThiefState.turn)
            {
                turn();
            }

            if (state == ThiefState.work)
            {
            }
        }
        else
        {
            animator.SetBool("isWork", false);
            // Facing StartPoint makes the forward move below head straight home at 1.2 units per
            // second.
            transform.LookAt(StartPoint);
            cc.SimpleMove(transform.forward*1.2f);
            // Within 0.3 units counts as home; restarting the coroutine resets the three-second
            // timer.
            if(Vector3.Distance(transform.position,StartPoint)<=0.3f)
            {
                isInCheck = true;
                state = ThiefState.walk;
                StopCoroutine("think");
                StartCoroutine("think");
            }
        }
    }


    void Think()
    {
        // The integer upper bound is exclusive, so 0, 1 and 2 each come up a third of the time.
        int randomNumber = Random.Range(0, 3);

        switch (randomNumber)
        {
            case 0:
                animator.SetBool("isWork", false);
                state = ThiefState.walk;
                break;
            case 1:
                animator.SetBool("isWork", false);
                state = ThiefState.turn;
                break;
            case 2:
                animator.SetBool("isWork", true);

                state = ThiefState.work;
                break;
        }


    }

    void Walk()
    {
        cc.SimpleMove(transform.forward * 1.2f);
    }

    void Work()
    {
        
    }

    void turn()
    {
        // The range gives a turn from -90 to 90 degrees inclusive.
        int randomTurn = Random.Range(-90, 91);
        transform.Rotate(Vector3.up, randomTurn);
        // Returning to walk at once means each turn rotates only once, in a single frame.
        state = ThiefState.walk;
    }

    public enum ThiefState
    {
        walk,
        work,
        back,
        turn
    }

    /// <summary>
    /// While the character stays inside the check area, this keeps setting isInCheck back to true.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.name == "CheckCollider")
        {
            isInCheck = true;
        }
    }


    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name == "CheckCollider")
        {
            isInCheck = false;

        }
    }


    public void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "Player")
        {
            OnCollision();
        }
    }

    [ContextMenu("OnCollision")]
    public void OnCollision()
    {

            MasterAudio.PlaySound("cashaudio");

        effect.Play();
        CarParkUICtrl.single.ShowReward();
        for(int i =0;i<renderers.Length;i++)
            renderers[i].enabled = false;

        // Turning off the controller stops it from moving or colliding during the five seconds
        // before it is destroyed.
        gameObject.GetComponent<CharacterController>().enabled = false;
        Destroy(gameObject, 5f);
            
    }
}
