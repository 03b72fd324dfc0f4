/*
 * Drives a value bar with a text label, fill images, pole markers and a colour tint. Init stores
 * the maximum and target and draws the target visuals. FreshInfo stores the current value as a
 * fraction of the maximum clamped to 0..1, and SetPercentSlot redraws from it. Every frame, Update
 * shows or hides warningImage by scale depending on whether that fraction falls in
 * warningFillValue. Each visual reference is optional and skipped when unassigned. FreshInfo
 * divides by maxSlot, so a nonzero maximum must come from Init or the Inspector first.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageSlot1 : MonoBehaviour {
    [Header("开头")]
    public string head;
    [Header("中部")]
    public string middle = "/";
    [Header("末部")]
    public string trail = "t";

    [Header("text的显示格式")]
    public string strFormat = "f0";
    /// <summary>
    /// 是否是整数
    /// </summary>
    public bool integeter;
    /// <summary>
    /// 是否只显示总数值
    /// </summary>
    public bool onlyShowTotal;
    /// <summary>
    /// 输出
    /// </summary>
    public Text text;
    /// <summary>
    /// 存储上限
    /// </summary>
    public float maxSlot;

    public float targetSlot;
    public float currentSlot;

    public Image currentImage;
    public Image targetImage;
    public Image colorChangeImage;

    public Color normalColor;
    public Color warningColor;

    public float currentPercent;

    public Image targetPoleImage;
    public Image currentPoleImage;

    public Vector3 targetPoleStartLocalPosition;
    public Vector3 targetPoleEndLocalPosition;


    public Image warningImage;

    /// <summary>
    /// x is the lower bound and y the upper bound, both inclusive, on the 0..1 fraction. For
    /// example, (0.8, 1) shows the warning from 80% up.
    /// </summary>
    public Vector2 warningFillValue;

    void Update()
    {
        if (currentPercent >= warningFillValue.x && currentPercent <= warningFillValue.y)
        {
            ToggleWarning(true);
        }
        else
        {
            ToggleWarning(false);
        }
    }

    void ToggleWarning(bool warnFlag)
    {
        if (warningImage == null)
        {
            return;
        }
        if (warnFlag)
        {
            // A scale of one shows the image and zero hides it. The inequality checks skip the
            // write when the scale already matches.
            if (warningImage.rectTransform.localScale != Vector3.one)
            {
                warningImage.rectTransform.localScale = Vector3.one;
            }
        }
        else
        {
            if (warningImage.rectTransform.localScale != Vector3.zero)
            {
                warningImage.rectTransform.localScale = Vector3.zero;
            }
        }
    }

    public void Init(float max, float target)
    {
        currentSlot = 0f;

        maxSlot = max;

        targetSlot = target;
        // Redraws the current value as zero against the new maximum before the target visuals are
        // set.
        FreshInfo(0f);
        if (targetImage != null)
        {
            // Unlike the current fraction, the target fraction is not clamped here. For example,
            // max 200 and target 150 give 0.75; Vector3.Lerp below still clamps its own t.
            targetImage.fillAmount = targetSlot / maxSlot;
        }
        if (targetPoleImage != null)
            targetPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, targetSlot / maxSlot);

    }

    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="currentValue"></param>
    public void FreshInfo(float currentValue)
    {
        currentSlot = currentValue;
        // For example, max 200 and current 50 give 0.25, while current 250 is clamped to 1.
        currentPercent = Mathf.Clamp01(currentSlot / maxSlot);
        SetPercentSlot();

    }

    /// <summary>
    /// 设置文本与图片显示
    /// </summary>
    [ContextMenu("SetPercentSlot")]
    private void SetPercentSlot()
    {
        if (text != null)
        {
            // In total-only mode the label is just the target plus trail, with no head or current
            // value.
            if (onlyShowTotal)
            {
                if (integeter)
                {
                    text.text = ((int)targetSlot).ToString(strFormat) + trail;
                }
                else
                {
                    text.text = (targetSlot).ToString(strFormat) + trail;
                }
            }
            else
            {
                // With head "", middle "/", trail "t", format "f0", current 50.6 and target 200,
                // the label is "51/200t" when not integer. With integeter set, the cast truncates
                // first and the label is "50/200t".
                if (integeter)
                {
                    text.text = head + ((int)currentSlot).ToString(strFormat) + middle + ((int)targetSlot).ToString(strFormat) + trail;
                }
                else
                {
                    text.text = head + (currentSlot).ToString(strFormat) + middle + (targetSlot).ToString(strFormat) + trail;
                }
            }

        }
        if (currentImage)
        {
            currentImage.fillAmount = currentPercent;
        }

        if (currentPoleImage != null)
        {
            // The current pole moves along the same start-to-end line as the target pole, so the
            // two markers meet when current equals target.
            currentPoleImage.rectTransform.localPosition = Vector3.Lerp(targetPoleStartLocalPosition, targetPoleEndLocalPosition, currentPercent);
        }

        if (colorChangeImage)
        {
            // The tint runs from normalColor at an empty bar to warningColor at a full one.
            colorChangeImage.color = Color.Lerp(normalColor, warningColor, currentPercent);
        }
    }
}
