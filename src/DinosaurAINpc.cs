/*
 * Main Animator-driven NPC built on AiBase. Start begins a coroutine that calls thinking every
 * thinkTime seconds and caches the car through init; Update then runs doAi, which dispatches on
 * state to walk, idle or Vigilant while isStartAI is set. thinking picks run, walk or idle at
 * random unless dangering is set, which forces escape. Vigilant flees the car until it is beyond
 * securityDistance, then clears dangering and rethinks.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class DinosaurAINpc : AiBase {

    // Use this for initialization
    void Start()
    {
        Thinking();
        init();
    }

    public void Thinking() {
        StartCoroutine(startThink());
    }



    // Update is called once per frame
    void Update()
    {
        doAi();
    }

    public override void doAi()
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
                
                    idle();
                
            }
            else if (state == DinosaurStates.escape)
            {
                VerticalValue = 0.5f;
                speed = 1f;
                Vigilant();
            }
        }
    }
    /// <summary>
    /// Sets the Inspector-chosen startState, run by default, without waiting for the next think
    /// tick.
    /// </summary>
    public void startWalk()
    {
        state = startState;
    }


    private IEnumerator startThink()
    {
        while (true)
        {
            // The first decision comes only after thinkTime, 10 s by default; until then the state
            // stays as set in the Inspector or by startWalk.
            yield return new WaitForSeconds(thinkTime);
            thinking();
        }
    }


    public void thinking()
    {
        // While dangering is set, every tick keeps escape, so only Vigilant ends it. Otherwise 0
        // is run, 1 walk and 2 idle. Results of 3 or more leave the state unchanged, and fewer
        // than two waypoints force idle.
        if (!dangering)
        {
            if (wantPositions.Count > 1)
            {
                int randomNum = UnityEngine.Random.Range(0, thinkNum);
                switch (randomNum)
                {
                    case 0:
                        {
                            state = DinosaurStates.run;
                        }
                        break;
                    case 1:
                        {
                            state = DinosaurStates.walk;
                        }
                        break;
                    case 2:
                        {
                            state = DinosaurStates.idle;
                        }
                        break;
                }
            }
            else
                state = DinosaurStates.idle;
        }
        else
            state = DinosaurStates.escape;
    }

    public override void Vigilant()
    {
        // Needs init to have run so that car is set. Within securityDistance the NPC heads
        // straight away from the car at 1.3 × speed; with speed 1 and VerticalValue 0.5 that is
        // 3.9 units per second.
        if (Vector3.Distance(this.transform.position, car.transform.position) <= securityDistance)
        {
            if (animator!=null&&!animator.GetBool("iswalk"))
            {
                animator.SetBool("iswalk", true);
            }
            direction = (transform.position - car.transform.position).normalized;
            rotation();
            animatorTest(speed*1.3f, direction);
        }
        else
        {
            // dangering is cleared first, so the thinking call right after picks a wander state
            // instead of escape again.
            dangering = false;
            thinking();
        }
    }

    public override void walk()
    {
        if (animator != null && !animator.GetBool("iswalk"))
        {
            animator.SetBool("iswalk", true);
        }
        if (wantPositon == null)
        {
            num = UnityEngine.Random.Range(0, wantPositions.Count);
            wantPositon = wantPositions[num];
        }
        else
        {
            if (Vector3.Distance(wantPositon.position, transform.position) <= wantDistance)
            {
                num = UnityEngine.Random.Range(0, wantPositions.Count);
                wantPositon = wantPositions[num];

            }
        }
        direction = (wantPositon.position - transform.position).normalized;
        rotation();
        animatorTest(speed, direction);
    }

    /// <summary>
    /// Damps speed and direction toward zero over 0.1 s each frame rather than zeroing them, so the
    /// Animator blends down.
    /// </summary>
    public override void idle()
    {
        animator.SetFloat("direction", 0, 0.1f, Time.deltaTime);
        animator.SetFloat("speed", 0, 0.1f, Time.deltaTime);
        animator.SetBool("iswalk", false);
    }

    public void rotation()
    {
        oldRotation = transform.rotation;
        transform.forward = direction;
        Vector3 current = new Vector3(0, transform.eulerAngles.y, 0);
        transform.rotation = oldRotation;
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(current), 175 * Time.deltaTime);
    }
    public override void animatorTest(float speed, Vector3 direction)
    {
        animator.SetFloat("speed", VerticalValue, 0.1f, Time.deltaTime);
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
                cc.SimpleMove(direction * speed * speedScale * speedScale* 3);
            }
            else if (VerticalValue < 0)
            {
                cc.SimpleMove(direction * speed * -3);
            }
        }
    }
}
