/*
 * Shows the lock state of free mode. When ModeInfo reports free mode unlocked, it hides every
 * freeModeObj and shows tip only if ShowCanPlayFreeMode is true. Otherwise it hides tip and fills
 * the star-count texts. tip may be left unassigned, because each use is null-checked.
 */
using UnityEngine;
using UnityEngine.UI;
public class FreeModeLockInfo : MonoBehaviour
{
    public Text[] destStarNumber;
    public Text[] nowStarNumber;
    public Text[] nowAndDestStarNumber;
    public GameObject[] freeModeObj;
    public GameObject tip ;
    public void Start()
    {
        if (ModeInfo.GetSingleton().UnlockFreeMode())
        {
            if (freeModeObj.Length>0)
            {
                for (int i = 0; i < freeModeObj.Length; i++)
                {
                    freeModeObj[i].SetActive(false);
                }
               
            }
            if (ModeInfo.GetSingleton().ShowCanPlayFreeMode())
            {
                if (tip!=null)
                {
                    tip.SetActive(true);
                }
            }
            else
            {
                if (tip != null)
                {
                    tip.SetActive(false);
                }
            }
           
        }
        else
        {
            if (tip != null)
            {
                tip.SetActive(false);
            }
            SetStarNumberShow();
           
        }
    }
    public void SetStarNumberShow()
    {
        // The target count comes from the user data and the current count from ModeInfo. With 12
        // stars out of 30, the combined texts read "12/30".
        int destNumber = Main.Singleton().GetUserData().FreeModeUnockStarNumber;
        int nowNumber = ModeInfo.GetSingleton().NowStarNumber();
        for (int i = 0; i < destStarNumber.Length; i++)
        {
            destStarNumber[i].text = destNumber.ToString();
        }
        for (int i = 0; i < nowStarNumber.Length; i++)
        {
            nowStarNumber[i].text = nowNumber.ToString();
        }
        for (int i = 0; i < nowAndDestStarNumber.Length; i++)
        {
            nowAndDestStarNumber[i].text = nowNumber.ToString()+"/"+ destNumber.ToString();
        }
    }
}
