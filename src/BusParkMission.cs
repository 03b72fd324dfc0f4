/*
 * Runs a bus-stop boarding sequence: when ParkOK reports the bus parked, the first person walks
 * toward the BusRoadInfo's list, then each person in list follows two seconds apart. Once every
 * passenger has gone inactive, the object destroys itself, hides the door UI and posts
 * BusPeopleGoInOver.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class BusParkMission : MonoBehaviour
{
    public List<DancePeople> list;
    int nowindex;
    //是否停好車
    bool detect;
    public BusRoadInfo info;

    
    void Start()
    {
        Invoke("Init", 0.1f);
    }

    void Init()
    {
        NotificationCenter.DefaultCenter.PostNotification(this,"GoodAdd");
            
    }

    void ParkOK(GameObject obj)
    {
        detect = true;
      
        info = obj.GetComponent<BusRoadInfo>();
        DOVirtual.DelayedCall(0.6f, delegate()
        {
            SetGetReady();
        });
        Invoke("Over", 1.5f);
        // Scaling to zero hides this object while its scheduled calls still run.
        transform.localScale = Vector3.zero;
    }

    void Over()
    {
        list[0].WalkToTarget(info.list,true);
        Invoke("NextPeople", 2);
    }

    void SetGetReady()
    {
        list[0].WalkToTarget(info.list,false);
    }

    void NextPeople()
    {
        nowindex++;
        // Chaining stops once the index passes the last person.
        if (nowindex < list.Count)
        {
            list[nowindex].WalkToTarget(info.list,true);
            Invoke("NextPeople", 2);
        }
    }

    void Update()
    {
            if(!detect)
                return;
       for(int a = 0; a < list.Count ;a++)
        {
               if(list[a].gameObject.activeSelf)
                   return;
        }
        Destroy(gameObject);
        UITween.HideTween("OpenBusDoor");
        NotificationCenter.DefaultCenter.PostNotification(this,"BusPeopleGoInOver");


    }

}
