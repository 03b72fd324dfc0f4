/*
 * Runs the loading screen for the scene named in the static loadName, which LoadScene sets before
 * it switches to the loading scene. In async mode, Start waits one second and then begins
 * LoadLevelAsync with activation held back, and Update fills the bar from the load progress until
 * it lets the scene activate. In non-async mode, the bar fills over keepTime seconds and a fade
 * then changes to the target scene. Free mode's day scene shows tips from freeTipsList instead of
 * the normal ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{

    public static string loadName;
    AsyncOperation async = null;

    /// <summary>
    /// Load progress in whole percent, compared against 88 in Update.
    /// </summary>
    int progress = 0;
    public float value = 0f;

    /// <summary>
    /// Counted down in place, so totalTime keeps the starting value for the fill fraction.
    /// </summary>
    public float keepTime = 0f;
    private float totalTime;
    public bool isAsync = true;
    private bool isStart = false;
    public bool HasStart { get { return isStart; } }

    public Image loading;

    public GameObject NormalTips;
    public Text freeTips;

    public string[] freeTipsList;
  


    public float loadProcess = 0f;

    public Text info;

    void Start()
    {
        if (ModeInfo.GetSingleton().IsInFreeMode() && loadName == "ingameDay")
        {
            freeTips.gameObject.SetActive(true);
            NormalTips.SetActive(false);
            // Shows the last tip first; ChangeText picks only from indices 0 to 2, so the list
            // needs at least three entries.
            freeTips.text = freeTipsList[freeTipsList.Length - 1];


        }
        else
        {
            freeTips.gameObject.SetActive(false);
            NormalTips.SetActive(true);
        }

        TimeManager.scale = 1;
        totalTime = keepTime;
        if (isAsync)
            Invoke("StartLoadScene", 1f);
    }

    void ChangeText()
    {
        int i = Random.Range(0, 3);

        freeTips.text = freeTipsList[i];
    }
    void StartLoadScene()
    {
        isStart = true;
        StartCoroutine(loadScene());
    }


    IEnumerator loadScene()
    {
        async = Application.LoadLevelAsync(loadName);
        // With activation held, Unity stops progress at 0.9 and the scene switches only when
        // Update sets allowSceneActivation.
        async.allowSceneActivation = false;
        loadProcess = async.progress;
        yield return async;
    }
  

    void OnGUI()
    {

    }
    int num = 0;
    void Update()
    {

        // Free mode's day scene follows the async load; without async loading it takes the timed
        // branch below.
        if (ModeInfo.GetSingleton().IsInFreeMode() && loadName == "ingameDay" && isAsync)
        {

            // The null check covers the first second, before StartLoadScene has created the
            // operation.
            if (async != null)
            {
                if (async.progress <= 0.9f)
                {
                    Debug.Log("freeLoad....");
                    // The tip changes each time value passes 1, after which value is reset.
                    value += Time.deltaTime * 0.02f;
                    if (value >= 1)
                    {

                        Debug.Log("Text has changed");
                        ChangeText();
                        value = 0f;


                        value += Time.deltaTime * 0.02f;
                    }
                    // Below 0.89, each frame moves value halfway to 1, for example 0.2, then 0.6,
                    // then 0.8; at 0.89 or above the bar is filled and activation is released.
                    if (async.progress < 0.89)
                    {
                        Debug.Log("final load stage!!!");
                        value = Mathf.Lerp(value, 1f, 0.5f);

                    }
                    else
                    {
                        value = 1;
                        async.allowSceneActivation = true;
                    }


                }
                else
                {
                    if (async.progress < 0.89)
                    {
                        Debug.Log("final load stage!!!");
                        value = Mathf.Lerp(value, 1f, 0.5f);

                    }
                    else
                    {
                        value = 1;
                        async.allowSceneActivation = true;

                    }
                }

            }
        }
        else
        {
            if (isAsync)
            {
                if (isStart)
                {
                    if (progress < 88)
                    {
                        // Progress is sampled before the comparison, so activation comes on the
                        // next frame: progress 0.9 stores 90, and the frame after that takes the
                        // else branch.
                        progress = (int)(async.progress * 100);
                        value = async.progress;


                    }
                    else
                    {
                        value = 1;
                        async.allowSceneActivation = true;

                    }
                }


            }
            else
            {

                // Once the time is used up, this branch calls DoChangeScene on every frame until
                // the scene changes.
                if (keepTime <= 0)
                    FadeEffect.DoChangeScene(loadName, 0.5f);
                else
                {
                    keepTime -= Time.deltaTime;
                    // For example, with totalTime 4 and 1 second left, the fill is 1 - 1/4 = 0.75.
                    value = 1-(keepTime / totalTime);
                }
            }
        }
        
        loading.GetComponent<Image>().fillAmount = value;
    }

    public static void LoadScene(string sceneName, string loadingScene)
    {

        loadName = sceneName;
        // loadName is set first because the loading scene's Start and Update read it.
        ChangeScene.StartChange(loadingScene, 2f);
    }
}
