/*
 * Decides when a car counts as parked. While the center trigger touches something, no side trigger
 * does, and the car's horizontal speed is below 0.1, time builds up each frame. At completeTime it
 * sets succeed, sends "ParkOK" with the car's object to this object's components, and posts the
 * ParkCompleteSendMessge notification. Any other state resets the timer.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// 停车判定
/// </summary>
public class ParkArea2 : MonoBehaviour {

    /// <summary>
    /// 四边触发器
    /// </summary>
    public ParkTriger[] Sides;
    /// <summary>
    /// 中间触发器
    /// </summary>
    public ParkTriger center;
    /// <summary>
    /// 当前停止需要的角度
    /// </summary>
    public float angle;

    /// <summary>
    /// 碰撞区域停留的时间
    /// </summary>
    public float time=0f;
    /// <summary>
    /// 停车进度
    /// </summary>
    public float progress;

    public bool succeed=false;

    /// <summary>
    /// 当前车速度
    /// </summary>
    private float targetSpeed;

    public ParkInfo bar;

    public bool isready=false;

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
        if (isready)
        {
            isready = false;
        }
        if (succeed)
            return;
        // The speed comes from the Rigidbody on the parent of center.target. Vertical velocity is
        // dropped, so bouncing or settling does not stop the timer.
        if (center.hitCount > 0 && !succeed)
        {
            Vector3 velocity = center.target.parent.GetComponent<Rigidbody>().velocity;
            velocity.y = 0;
            targetSpeed = velocity.magnitude;

            //如果四边都没有碰到物体
            if (Sides[0].hitCount == 0
                && Sides[1].hitCount == 0
                && Sides[2].hitCount == 0
                && Sides[3].hitCount == 0
                && center.hitCount > 0
                && targetSpeed < 0.1f)
            {
    
                time += Time.deltaTime;
                // For example, with completeTime 2 at 60 frames per second, the car must hold
                // still for about 120 frames. time is then capped at completeTime.
                if (time >= completeTime)
                {
                    time = completeTime;
                    // succeed is set before messaging, so Update returns early from the next frame
                    // on and the messages go out once.
                    succeed = true;               

                    // 创建 Hashtable 对象并添加键值对
                    Hashtable iHash = new Hashtable();
                    iHash.Add("fuck", gameObject);                  

                    // 发送消息
                    gameObject.SendMessage("ParkOK", center.target.gameObject, SendMessageOptions.DontRequireReceiver);
                    NotificationCenter.DefaultCenter.PostNotification(this, ParkCompleteSendMessge);

                }
            }
            else
            {
                // Any side contact or movement restarts the wait from zero and destroys bar if one
                // is assigned.
                time = 0f;
                if (bar)
                    Destroy(bar.gameObject);
            }
        }
    }

    public float completeTime = 2f;

    public string ParkCompleteSendMessge = "ParkComplete";
}
