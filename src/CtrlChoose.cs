/*
 * Shows which of three control types is selected. The choice is read from the "CtrlType" player
 * preference; each Choose method stores its index there and activates only the matching object in
 * yess.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour
{

    public GameObject[] yess;

    public int nowChoose;
    void Start()
    {
        nowChoose = PlayerPrefs.GetInt("CtrlType", 0);
        Fresh();
    }

    void Fresh()
    {
        for (int i = 0; i < yess.Length; i++)
        {
            yess[i].SetActive(false);
        }
        // The stored index is used directly, so yess needs at least three entries to cover every
        // Choose method.
        yess[nowChoose].SetActive(true);
    }

    public void Choose1()
    {
        nowChoose = 0;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Fresh();
    }
    public void Choose2()
    {
        nowChoose = 1;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Fresh();
    }
    public void Choose3()
    {
        nowChoose = 2;
        PlayerPrefs.SetInt("CtrlType", nowChoose);
        Fresh();
    }
}
