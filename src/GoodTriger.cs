/*
 * Counts objects named "good" inside this trigger, adding one on enter and removing one on exit.
 * It posts "GoodChange" after each change so listeners can read totleGoods.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {

    public int totleGoods = 0;
    public Transform[] goods;
    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.name=="good")
        {
            totleGoods--;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }

    void Start()
    {
        for(int i=0;i<goods.Length;i++)
        {
            // Takes the goods out of this object's hierarchy and places them beside its root, so
            // they stop following it.
            goods[i].parent = transform.root.parent;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "good")
        {
            totleGoods++;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }
}
