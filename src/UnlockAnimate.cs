/*
 * Gives two or three transforms an elastic pop. shake schedules each Play method, which halves its
 * transform's scale and then tweens it over half a second back to the scale captured in Start.
 */
using UnityEngine;
using DG.Tweening;

public class UnlockAnimate : MonoBehaviour {

	public Transform[] list;

	Vector3 startScale1,startScale2,startScale3;

	void Start () {
		startScale1 = list [0].transform.localScale;
		startScale2 = list [1].transform.localScale;
		if(list.Length >= 3)
			startScale3 = list [2].transform.localScale;
	}

	public void shake(){
		Invoke ("Play2", 0f);
		// The first entry starts 0.1 s after the others.
		Invoke ("Play1", 0.1f);
		if (list.Length >= 3)
			Invoke ("Play3", 0f);
	}

	void Play1(){
		list [0].transform.localScale = startScale1 * 0.5f;
		list [0].DOScale(startScale1, 0.5f).SetEase (Ease.OutElastic);
	}

	void Play2(){
		list [1].transform.localScale = startScale2 * 0.5f;
		list [1].DOScale(startScale2, 0.5f).SetEase (Ease.OutElastic);
	}

	void Play3(){
		list [2].transform.localScale = startScale3 * 0.5f;
		list [2].DOScale(startScale3, 0.5f).SetEase (Ease.OutElastic);
	}
}
