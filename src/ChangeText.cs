/*
 * Cycles a Text component through the strings in strs, showing the next one every changetime
 * seconds and fading each in from transparent over half a second. NextText advances once, with no
 * fade and no rescheduling.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeText : MonoBehaviour {
    public string[] strs;
    public int nowIndex;

    public float changetime = 2.0f;
	// Use this for initialization
	void Start () {
        // The integer Random.Range leaves out its upper bound, so the start is a valid index.
        // Change then steps one past it before showing anything.
        nowIndex=Random.Range(0,strs.Length);
        Change();
	}

    void Change()
    {
        nowIndex++;
        if (nowIndex >= strs.Length)
        {
            nowIndex = 0;
        }

        GetComponent<Text>().text = strs[nowIndex];

        // Change schedules itself again, so the cycle repeats with no end condition.
        Invoke("Change", changetime);


        GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, 0);
        GetComponent<Text>().DOFade(1, 0.5f);
    }

    [ContextMenu("NextText")]
    void NextText()
    {
        nowIndex++;
        if (nowIndex >= strs.Length)
        {
            nowIndex = 0;
        }

        GetComponent<Text>().text = strs[nowIndex];
    }
}
