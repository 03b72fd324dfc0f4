/*
 * Adjusts the screen resolution once in Awake when autoSet is on, in the way setType selects.
 * Mobile mode stretches the design resolution to the device's aspect ratio and applies it only
 * when it is narrower than the native width. Design mode forces a 1.66667 width-to-height ratio in
 * a window, then switches to the design size full screen if the screen is still wider than
 * designedWidth.
 */
using UnityEngine;

public class SetScreen : MonoBehaviour
{

    public enum SetScreenType
    {
        DontSet,
        SetMobileResolutionScale,
        SetDesignResolutionScale,
    };
    public SetScreenType setType = SetScreenType.SetMobileResolutionScale;
    public int designedWidth = 1280;
    public int designedHight = 768;
    public bool autoSet = true;

    private int scaleWidth;
    private int scaleHeight;

    void Awake()
    {
        if (autoSet)
        {
            Set();
        }
    }


    public void Set()
    {
        if (setType == SetScreenType.SetDesignResolutionScale)
        {
            SetDesignResolutionScale();
        }
        else if (setType == SetScreenType.SetMobileResolutionScale)
        {
            SetMobileResolutionScale();
        }
        else
        {
            UnityEngine.Debug.Log("Don't Set Screen Resolution!");
        }
    }

    /// <summary>
    /// 设置屏幕分辨率的大小
    /// 主要是调整设计分辨率
    /// </summary>
    public void SetMobileResolutionScale()
    {
        // Computed once and cached. If the result is not smaller than the device, both values stay
        // 0 and nothing is set, so the next call computes again.
        if (scaleWidth == 0 && scaleHeight == 0)
        {
            int curWidth = Screen.currentResolution.width;
            int curHeight = Screen.currentResolution.height;
            int designWidth = designedWidth;
            int designHeight = designedHight;

            float designScale = (float)designWidth / (float)designHeight;
            float curScale = (float)curWidth / (float)curHeight;

            // Example: design 1280×768 on a 2560×1440 device widens to floor(768 × 1.778) = 1365;
            // since 1365/2560 < 1, 1365×768 is kept. A 1024×768 device instead gives value 1.25,
            // and nothing changes.
            if (designScale < curScale)
            {
                designWidth = Mathf.FloorToInt(designHeight * curScale);
            }
            else if (designScale > curScale)
            {
                designHeight = Mathf.FloorToInt(designWidth / curScale);
            }
            float value = ((float)designWidth) / ((float)curWidth);

            if (value < 1)
            {
                scaleWidth = designWidth;
                scaleHeight = designHeight;
            }
        }

        if (scaleWidth > 0 && scaleHeight > 0)
        {
            // Flips parity on every call: 1365 becomes 1364 the first time and 1365 the next.
            if (scaleWidth % 2 == 0)
            {
                scaleWidth++; //第二次进入scaleWidth已经改了，所以如果双数就把它变成单数
            }
            else
            {
                scaleWidth--;//跟上面同理
            }
            UnityEngine.Debug.Log("SetMobileResolutionScale:" + scaleWidth + ":" + scaleHeight);
            Screen.SetResolution(scaleWidth, scaleHeight, true);
        }
    }

    public void SetDesignResolutionScale()
    {
        int setH = Screen.height;
        // 1.66667 is 1280/768, so a screen 1080 pixels high gets 1800×1080.
        int setW = (int)(Screen.height * 1.66667f);
        Screen.SetResolution(setW, setH, false);
        if (Screen.width > designedWidth)
        {
            Screen.SetResolution(designedWidth, designedHight, true);
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
        }
    }
}
