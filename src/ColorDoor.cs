/*
 * Cycles this object's own material colour through half-strength red, green and yellow, 0.3
 * seconds each, restarting linearly forever; multiplying by .5 halves alpha too.
 */
using UnityEngine;
using DG.Tweening;

public class ColorDoor : MonoBehaviour {

    Material mat;
	void Start () {
        mat = GetComponent<Renderer>().material;
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(mat.DOColor(Color.red * .5f,300.0f/1000));
        mySequence.Append(mat.DOColor(Color.green * .5f,300.0f/1000));
        mySequence.Append(mat.DOColor(Color.yellow * .5f, 300.0f / 1000));
        mySequence.SetLoops(-1, LoopType.Restart);
        mySequence.SetEase(Ease.Linear);
    }
	

}
