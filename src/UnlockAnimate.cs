using UnityEngine;
using DG.Tweening;

public class UnlockAnimate : MonoBehaviour {

	public Transform[] list;

	Vector3 s1,s2,s3;

	/// <summary>
	/// list needs at least two entries; a third is optional.
	/// </summary>
	void Start () {
		s1 = list [0].transform.localScale;
		s2 = list [1].transform.localScale;
		if(list.Length >= 3)
			s3 = list [2].transform.localScale;
	}

	public void shake(){
		// The second and third items pop at once and the first follows 0.1 s later; each snaps to
		// half its starting scale and springs back over 0.5 s.
		Invoke ("Play2", 0f);
		Invoke ("Play1", 0.1f);
		if (list.Length >= 3)
			Invoke ("Play3", 0f);
	}

	void Play1(){
		list [0].transform.localScale = s1 * 0.5f;
		list [0].DOScale(s1, 0.5f).SetEase (Ease.OutElastic);
	}

	void Play2(){
		list [1].transform.localScale = s2 * 0.5f;
		list [1].DOScale(s2, 0.5f).SetEase (Ease.OutElastic);
	}

	void Play3(){
		list [2].transform.localScale = s3 * 0.5f;
		list [2].DOScale(s3, 0.5f).SetEase (Ease.OutElastic);
	}
}
