/*
 * Moves a group with police and people child Animators from the first to the second of a set of
 * waypoints, then sinks and hides the people, hides the sibling ParkArea and posts
 * BusPeopleGoInOver. swat holds an Animator on the root object; the children are looked up and the
 * walk is animated only when there is none.
 */
using UnityEngine;
using DG.Tweening;

public class DancePeople : MonoBehaviour
{

    public string[] danceArray;
    public Transform[] walkPoints;

    public int nowPoint;
    public bool walkToTarget;
    public Animator police;
    public Animator people;
    public Animator swat;
    public bool isReadToWalk;

    void Start()
    {
        swat = gameObject.GetComponent<Animator>();

        PlayDance();
        if (swat == null)
        {
            Invoke("Init", 0.1f);
        }

    }

    /// <summary>
    /// Finds the children named police and people. It runs 0.1 s after Start, so WalkToTarget needs
    /// them assigned in the scene or must be called after that.
    /// </summary>
    public void Init()
    {

        if (police == null)
        {
            police = transform.FindChild("police").transform.GetComponent<Animator>();
            people = transform.FindChild("people").transform.GetComponent<Animator>();
        }


    }

    void PlayDance()
    {
       

    }

    /// <summary>
    /// Needs at least two points. It rewrites each point's y to this object's height, which moves
    /// the passed transforms themselves, then places this object at point 0 facing point 1.
    /// </summary>
    public void WalkToTarget(Transform[] points,bool startWalk = true)
    {
        walkPoints = points;
        Vector3 tempPos = Vector3.zero;

        for (int i = 0; i < walkPoints.Length;i++)
        {
            tempPos = walkPoints[i].position;
            tempPos.y = transform.position.y;
            walkPoints[i].position = tempPos;
        }

        transform.position = new Vector3(walkPoints[0].position.x,walkPoints[0].position.y, walkPoints[0].position.z);
       people.transform.localEulerAngles= police.transform.localEulerAngles = Vector3.zero;
       transform.forward =(points[1].position - points[0].position).normalized;

        if (startWalk)
        {
            walkToTarget = true;

            if (swat == null)
            {
                police.Play("IdleWalk");
                people.Play("IdleWalk");
                transform.DOMove(points[1].position, 2f).SetEase(Ease.Linear).OnComplete(OnWalkOver);
            }
            else
            {
                
            }
        }
    }
    /// <summary>
    /// The people sink 1 unit over 2 s, but OnWalkOver2 hides them 0.5 s in.
    /// </summary>
    void OnWalkOver()
    {
        MasterAudio.PlaySound("Door");
        police.GetComponent<Animator>().CrossFade("IdleStand", 0.5F);
        people.transform.DOMoveY(-1,2).SetEase(Ease.Linear).SetRelative();

        Invoke("OnWalkOver2",0.5f);
    }

    void OnWalkOver2()
    {
        people.gameObject.SetActive(false);
        transform.parent.FindChild("ParkArea").gameObject.SetActive(false);
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }
    void OnWalkOver3()
    {
        police.gameObject.SetActive(false);
    }

    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1;
    }

    void Update()
    {
        if (isReadToWalk)
        {
        }
    }
}
