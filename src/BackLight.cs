/*
 * Fades a brake-light sprite's alpha each frame from player input: full while Jump is held, and
 * while driving forward or back it lights only on the matching steering side; otherwise it fades
 * to darkAlpha. When the car can't be controlled the light fades out, and with no car found input
 * is always read.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class BackLight : MonoBehaviour {
    //車體
    public RCCCarControllerV2 targetCar;
    //燈
    SpriteRenderer sprender;
    //是否右後燈
    public bool isRight;
    //現在顏色
    public Color currentColor;
    //暗時透明度
    public float darkAlpha;

    // Use this for initialization
    void Start () {
    //沒車體特別指定
        if (targetCar == null)
        {
        //往上一層找
            targetCar = transform.root.GetComponent<RCCCarControllerV2>();
        }
        sprender = GetComponent<SpriteRenderer>();
        //初始化顏色
        currentColor = sprender.color;
        //透明度為0
        currentColor.a = 0;
        sprender.color = currentColor;
        // At night the resting alpha comes from the user data's nightTimeBrakeAlpha; in daytime
        // darkAlpha keeps the value it was given.
        if(Main.Singleton().GetUserData().isDayTime == false )
        {
            darkAlpha = Main.Singleton().GetUserData().nightTimeBrakeAlpha;
        }
        

    }
	
	// Update is called once per frame
	void Update () {
        //判斷是否可以控制
        if (targetCar == null ||  targetCar.canControl)
        {
        //是否有踩剎車
            if (CrossPlatformInputManager.GetButton("Jump"))
            {
            //開燈
                ToggleLight(true);
            }
            //沒踩剎車且有按方向鍵
            else if (CrossPlatformInputManager.GetAxis("Vertical") != 0)
            {
            //右後燈
                if (isRight)
                {
                //按右才開燈關左
                    if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
                    {
                        ToggleLight(true);
                    }
                    else
                        ToggleLight(false);
                }
                else {
                    //左後燈
                    if(CrossPlatformInputManager.GetAxis("Horizontal") < 0)
                    {
                        ToggleLight(true);
                    }
                    else
                        ToggleLight(false);
                }
            }
            else
                //關左右燈
                ToggleLight(false);
        }
        else
        //不能操作預設關燈
            ToggleLight(false);
	}

    //燈光調整
    void ToggleLight(bool lightFlag)
    {
        // Each call closes 5*deltaTime of the gap toward 1 or darkAlpha, so the light eases over
        // several frames; at 60 fps from 0 it reaches about 0.08 after one frame.
        currentColor = sprender.color;
        //開關燈
        if (lightFlag)
            currentColor.a = Mathf.Lerp(currentColor.a, 1, 5*Time.deltaTime);
        else
            currentColor.a = Mathf.Lerp(currentColor.a, darkAlpha, 5*Time.deltaTime);
        sprender.color = currentColor;
    }
}
