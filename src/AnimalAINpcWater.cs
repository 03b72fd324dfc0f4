/*
 * Swimming variant of AnimalAINpc with the same state machine. When Inwater is true, the walk, run
 * and escape states cross-fade the swim clip instead of the land clips. Unlike the parent, running
 * on land plays the run clip at 1.3 rather than 1, and idle is inherited unchanged.
 */
using UnityEngine;

public class AnimalAINpcWater : AnimalAINpc
{

    public AnimationClip swim;
    public bool Inwater;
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
                // Walk leaves the swim clip's speed as it is: 1 until run or escape first sets it
                // to 1.3, and 1.3 after that.
                if (Inwater)
                    animation.CrossFade(swim.name, 0.2f);
                else
                    animation.CrossFade(walkAni.name, 0.2f);
            }
            else if (state == DinosaurStates.run)
            {
                inIdle = false;
                VerticalValue = 0.5f;
                speed = 1f;
                walk();
                // Swims in water; on land it uses the run clip.
                if (Inwater)
                {
                    animation[swim.name].speed = 1.3f;
                    animation.CrossFade(swim.name, 0.2f);
                }
                else
                {
                    animation[run.name].speed = 1.3f;
                    animation.CrossFade(run.name, 0.2f);
                }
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
                // Escape moves through the inherited Vigilant, away from the car, and picks its
                // clip the same way run does.
                if (Inwater)
                {
                    animation[swim.name].speed = 1.3f;
                    animation.CrossFade(swim.name, 0.2f);
                }
                else
                {
                    animation[run.name].speed = 1.3f;
                    animation.CrossFade(run.name, 0.2f);
                }
            }
        }
    }
}
