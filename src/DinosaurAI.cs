/*
 * Stand-alone, Animator-driven wandering AI that does not derive from AiBase. A coroutine started
 * in Start re-rolls the state every 10 seconds, and while isStartAI is set, Update acts on that
 * state each frame. Run and walk head for a random waypoint from wantPositions, turning toward it
 * and moving through the CharacterController. Idle damps the Animator's speed and direction
 * parameters to zero. There is no escape handling; any state other than these three is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DinosaurAI : MonoBehaviour
{

    public Animator animator;
    public float VerticalValue = 0.5f;
    public float HorizontalValue;
    public CharacterController cc;
    public Vector3 direction;
    public Transform wantPositon;
    private int num;
    public DinosaurStates state;
    public float speed = 0.5f;
    public float speedScale = 1.5f;
    private Vector3 positionY;
    public float angle;
    Quaternion oldRotation;
    public List<Transform> wantPositions = new List<Transform>();
    public bool isStartAI;
    public float wantDistance = 0.5f;
    // Use this for initialization
    void Start()
    {

        StartCoroutine(startThink());
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartAI)
        {
            if (state == DinosaurStates.walk)
            {
                VerticalValue = 0.1f;
                speed = 0.35f;
                walk();
            }
            else if (state == DinosaurStates.run)
            {
                VerticalValue = 0.5f;
                speed = 1f;
                walk();
            }
            else if (state == DinosaurStates.idle)
            {
                animator.SetFloat("direction", 0, 0.1f, Time.deltaTime);
                animator.SetFloat("speed", 0, 0.1f, Time.deltaTime);
                animator.SetBool("iswalk", false);
            }
        }
    }
    public void startWalk()
    {
        state = DinosaurStates.run;
    }


    private IEnumerator startThink()
    {
        while (true)
        {
            yield return new WaitForSeconds(10);
            thinking();
        }
    }


    public void thinking()
    {
        if (wantPositions.Count > 1)
        {
            // Range(int, int) excludes the upper bound, so 0, 1 and 2 map to run, idle and walk
            // with equal odds. With one waypoint or none the state is always idle.
            int randomNum = Random.Range(0, 3);
            switch (randomNum)
            {
                case 0:
                    {
                        state = DinosaurStates.run;
                    }
                    break;
                case 1:
                    {
                        state = DinosaurStates.idle;
                    }
                    break;
                case 2:
                    {
                        state = DinosaurStates.walk;
                    }
                    break;
            }
        }
        else
            state = DinosaurStates.idle;
    }
    public void walk()
    {
        animator.SetBool("iswalk", true);
        // A target is drawn when there is none, or once the NPC is within wantDistance of the
        // current one. The draw can return the same waypoint, which is then drawn again next frame
        // while still in range. wantPositions must not be empty here.
        if (wantPositon == null)
        {
            num = Random.Range(0, wantPositions.Count);
            wantPositon = wantPositions[num];
        }
        else
        {
            if (Vector3.Distance(wantPositon.position, transform.position) <= wantDistance)
            {
                num = Random.Range(0, wantPositions.Count);
                wantPositon = wantPositions[num];

            }
        }
        direction = (wantPositon.position - transform.position).normalized;
        rotation();
        animatorTest(speed, direction);
    }

    public void rotation()
    {
        oldRotation = transform.rotation;
        transform.forward = direction;
        // Setting forward briefly yields the heading toward the target. Only its yaw is kept so
        // the body never pitches; the old rotation is then restored, and RotateTowards turns
        // toward the target at most 175 degrees per second.
        Vector3 current = new Vector3(0, transform.eulerAngles.y, 0);
        transform.rotation = oldRotation;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(current), 175 * Time.deltaTime);
    }
    public void animatorTest(float speed, Vector3 direction)
    {
        animator.SetFloat("speed", VerticalValue, 0.1f, Time.deltaTime);
        // The first two branches move alike: walk (0.1, speed 0.35) gives 1.05 and run (0.5, speed
        // 1) gives 3 units per second via SimpleMove. At 1 or more the speed is also multiplied by
        // speedScale twice, which is 2.25 with the default 1.5. A negative value moves the NPC
        // backwards.
        if (VerticalValue != 0)
        {
            if (VerticalValue > 0 && VerticalValue < 0.6f)
            {
                cc.SimpleMove(direction * speed * 3);
            }
            else if (VerticalValue >= 0.6f && VerticalValue < 1f)
            {
                cc.SimpleMove(direction * speed * 3);
            }
            else if (VerticalValue >= 1f)
            {
                cc.SimpleMove(direction * speed * 3 * speedScale * speedScale);
            }
            else if (VerticalValue < 0)
            {
                cc.SimpleMove(direction * speed * -3);
            }
        }
    }

}
