/*
 * Variant of DinosaurAINpc that drives a legacy Animation component instead of an Animator. Each
 * frame doAi sets the state's speed values, reuses the inherited walk or Vigilant movement, and
 * cross-fades the matching clip over 0.2 s. Because idle and animatorTest are overridden, the only
 * Animator calls left are the null-checked ones in walk and Vigilant. Touching a collider tagged
 * Player switches it straight to escape.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class AnimalAINpc : DinosaurAINpc
{

    public Animation animation;
    public AnimationClip walkAni;
    public AnimationClip run;
    public List<AnimationClip> idles;
    protected int idleNum;
    protected AnimationClip preIdleAnimation;
    protected bool inIdle;

    // Use this for initialization
    void Start()
    {
        Thinking();
        init();
    }



    // Update is called once per frame
    void Update()
    {
        doAi();
    }
    public void setOnGround()
    {
        aiOnGround();
    }

    
    public override void doAi()
    {
        if (isStartAI)
        {
            if (state == DinosaurStates.walk)
            {
                inIdle = false;
                VerticalValue = 0.1f;
                speed = 0.35f;
                walk();
                animation.CrossFade(walkAni.name, 0.2f);
            }
            else if (state == DinosaurStates.run)
            {
                inIdle = false;
                VerticalValue = 0.5f;
                speed = 1f;
                walk();
                // Reset to 1 because escape plays the same clip at 1.3.
                animation[run.name].speed = 1f;
                animation.CrossFade(run.name, 0.2f);
            }
            else if (state == DinosaurStates.idle)
            {
                idle();
            }
            else if (state == DinosaurStates.escape)
            {
                inIdle = false;
                VerticalValue = 0.5f;
                speed = 1f;
                Vigilant();
                animation[run.name].speed = 1.3f;
                animation.CrossFade(run.name, 0.2f);
            }
        }
    }

    public override void idle()
    {
        // inIdle makes the random pick happen once per idle stretch; the other states clear it so
        // the next idle picks again. idles needs at least one clip.
        if (!inIdle)
        {
            idleNum = UnityEngine.Random.Range(0, idles.Count);
            animation.CrossFade(idles[idleNum].name, 0.2f);
            inIdle = true;
        }
    }

    public override void animatorTest(float speed, Vector3 direction)
    {
        // Moves at speed × 3 units per second whatever VerticalValue is. Run gives 3 and walk
        // 1.05; escape, called with speed × 1.3, gives 3.9.
        cc.SimpleMove(direction * speed * 3);
    }
    public void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Player") {
            dangering = true;
            thinking();
        }
    }

}
