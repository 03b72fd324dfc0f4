/*
 * Plays a one-time pickup reaction when a car's ParkCube collider reaches an active mission node:
 * it spawns the effect, remembers the car's root object, plays a sound and, after a short tween
 * delay, notifies parent objects and the game rule.
 */
using UnityEngine;
using DG.Tweening;
public class GuideNodeReward : MonoBehaviour
{
    public GameObject eatEffect;
    public GameObject playerObj;
    public bool useRotate = false;
    public string eatSound = "Checkpoint";
    public string EnterSendMassage = "EnterMessage";
    public bool useArrow = true;
    /// <summary>
    /// Cleared on the first accepted entry, so later triggers on this node are ignored for the rest
    /// of its lifetime.
    /// </summary>
    private bool doOnce = true;

    void Start()
    {

    }

    public void OnTriggerEnter(Collider other)
    {
    }
    public void BusEnter(Collider other)
    {

        // Objects whose root is named NPC are excluded, and the node's MissionNode must be present
        // and active.
        if (other.transform.root.name != "NPC" && other.gameObject.name == "ParkCube" && GetComponent<MissionNode>().isActive && doOnce)
        {

            doOnce = false;
            GameObject.Instantiate(eatEffect, transform.position, transform.rotation);

            playerObj = other.transform.root.gameObject;
            SendEnterMessage();

            MasterAudio.PlaySound(eatSound);
        }
    }

    public  void SendEnterMessage()
    {
        // The 0.1 s delay defers the notification; playerObj is passed as the message argument, so
        // BusEnter sets it before calling this.
        DOVirtual.DelayedCall(0.1f, () => {
            gameObject.SendMessageUpwards(EnterSendMassage, playerObj, SendMessageOptions.DontRequireReceiver);
            CarParkGameRule.single.OnFreeModeCheckPointEnter();
        });
    }
}
