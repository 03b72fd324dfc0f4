/*
 * When an object tagged Thief enters the trigger, shows an escape message and turns on this camera
 * and the UI's thief camera; Update hides both after showTime seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThiefCameraCheck : MonoBehaviour {

    public GameObject ThiefCamera;
    public  float timer = 0;
    public bool isStart = false;
    public float showTime = 4;

    private void Awake()
    {
        ThiefCamera.SetActive(false);
    }

    void Update()
    {
        if(isStart)
        {
            timer += Time.deltaTime;
        }

        // With the default 4, the cameras go off about four seconds after the last entry, since
        // each entry resets the timer.
        if(timer >= showTime)
        {
            isStart = false;
            timer = 0;
            CarParkUICtrl.single.ThiefCamera.SetActive( false );
            ThiefCamera.SetActive(false);
        }

    }

    
  private  void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Thief")
        {
            timer = 0;
            isStart = true;
            DoThiefCamera();
        }
    }

    public void DoThiefCamera()
    {
        // Zero misses so far picks the first-thief wording.
        if(CarParkGameRule.single.ThiefMiss == 0)
            CarParkUICtrl.single.missinfo.text = "A thief has been escaped!";
        else
            CarParkUICtrl.single.missinfo.text = "Another thief has been escaped!";
        UITween.ShowTween("missinfo");
        ThiefCamera.SetActive(true);
        CarParkUICtrl.single.ThiefCamera.SetActive(true);
        UITween.ShowTween("Endcamera");
    }



}
