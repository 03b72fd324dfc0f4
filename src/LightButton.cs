/*
 * Toggles a setting stored in player preferences as "OpenLight" (1 on, 0 off). Init applies the
 * saved value and Click flips and saves it. The on state scales freash to full size, and the off
 * state collapses its x scale to 0.
 */
using UnityEngine;

public class LightButton : MonoBehaviour
{
    public Transform freash;
    public GameObject light;
    public GameObject light1;
    public bool isOpen = true;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Start does nothing, so until other code calls Init, isOpen keeps its default of true and
    /// nothing is shown or hidden.
    /// </summary>
    public void Init()
    {
        if (PlayerPrefs.GetInt("OpenLight", 0) == 0)
        {
            isOpen = false;
        }
        else
        {
            isOpen = true;
        }
        if (isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

    public void Click()
    {
        if (isOpen)
        {
            isOpen = false;
            PlayerPrefs.SetInt("OpenLight", 0);
        }
        else
        {
            isOpen = true;
            PlayerPrefs.SetInt("OpenLight", 1);
        }
        if (isOpen)
        {
            Open();
        }
        else
        {
            Close();
        }
    }

    void Open()
    {
        freash.transform.localScale = new Vector3(1, 1, 1);
        Invoke("FreashImage", 0.2f);
    }

    void FreashImage()
    {
    }

    void Close()
    {
        // Cancelling here drops a FreashImage call still pending from an Open less than 0.2
        // seconds earlier.
        CancelInvoke("FreashImage");
        freash.transform.localScale = new Vector3(0, 1, 1);
    }
}
