/*
 * Splash screen that plays a series of logos and then switches to build scene 1. ShowLogo clones
 * splashImage once per entry in splashAnims and chains a fade-in, hold and fade-out on each, with
 * an optional slow scale-up. One second after Start the scene begins loading in the background.
 * The scene may activate only once the logo sequence has completed, through ChangeScene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class SplashScreen : MonoBehaviour
{

    /// <summary>
    /// Splashes the image.
    /// </summary>
    [System.Serializable]
    public class SplashImage
    {
        public Sprite splashSprite;
        public bool useScale;
        /// <summary>
        /// Each phase lasts 0.5 to 3 s. With all three at 0.5, one logo takes 1.5 s and three logos
        /// take 4.5 s.
        /// </summary>
        [Range(0.5f, 3f)]
        public float showDuration=0.5f;
        [Range(0.5f, 3f)]
        public float keepDuration = 0.5f;
        [Range(0.5f, 3f)]
        public float hideDuration = 0.5f;
    }

    public Image splashImage;
    public SplashImage[] splashAnims;
    private AsyncOperation async = null;
    private Image lastLogo;

    private bool haveHideLastLogo = false;

    private bool showLogoAnimOver = false;
    private bool loadAssetOver = false;

	// Use this for initialization
	void Start ()
	{
        ShowLogo(() =>
        {

            ChangeScene();
        });

        Invoke("Load_Scene", 1f);


       
    }


    public void ShowLogo(System.Action _callBack=null)
    {
        Sequence imgseq = DOTween.Sequence();
        Sequence scaleseq = DOTween.Sequence();

        for (int i = 0; i < splashAnims.Length; i++)
        {
            Sequence seq = DOTween.Sequence();
            // Every logo is a fresh active copy of the template image that starts fully
            // transparent, so the template itself can stay inactive.
            Image img =CopyObj(splashImage.gameObject, splashImage.transform.parent).GetComponent<Image>();
            img.sprite = splashAnims[i].splashSprite;
            img.color = Color.clear;


            Tween colorIn = img.DOColor(Color.white, splashAnims[i].showDuration);
            Tween colorOut = img.DOColor(Color.clear, splashAnims[i].hideDuration);
            
            
            seq.Append(colorIn);
            seq.AppendInterval(splashAnims[i].keepDuration);
            seq.Append(colorOut);
            if (splashAnims[i].useScale) {
                // Scale tween spans the entry's full show+keep+hide time, in its own sequence.
                Tween scale = img.transform.DOScale(img.transform.localScale*1.1f, splashAnims[i].showDuration + splashAnims[i].keepDuration + splashAnims[i].hideDuration);
                // Scale tweens queue back to back in scaleseq from time zero. A logo's scale lines
                // up with its own fade only when every earlier entry also uses scale.
                scaleseq.Append(scale);
            }


            imgseq.Append(seq);
        }

        imgseq.PlayForward();
        scaleseq.PlayForward();
        // ChangeScene runs on completion; if this fires before Load_Scene has run, the load
        // activates as soon as it starts.
        imgseq.OnComplete(() =>
        {
            if (_callBack != null)
            {
                _callBack();
            }
        });
    }

    public void HideLastLogo(System.Action _callBack = null)
    {
        // The flag means only the first call fades lastLogo, over the last entry's hideDuration.
        if (!haveHideLastLogo)
        {
            haveHideLastLogo = true;
            lastLogo.DOColor(Color.clear,splashAnims[splashAnims.Length-1].hideDuration).OnComplete(()=>
            {
                if(_callBack!=null){
                    _callBack();
                }
            });
        }
    }

    public void Load_Scene()
    {
        StartCoroutine(LoadScene());
    }


	
    IEnumerator LoadScene()
    {
        async = Application.LoadLevelAsync(1);
        // Holding activation keeps progress at 0.9 once loading is done, hence the 0.9 threshold
        // below; it is held only while the logos still play.
        async.allowSceneActivation = showLogoAnimOver;
        while (async.progress<0.9f)
        {
            yield return new WaitForEndOfFrame();
        }
        // Set once the load reaches 0.9; activation itself still waits on allowSceneActivation.
        loadAssetOver=true;
        yield return new WaitForEndOfFrame();
       
    }


    public void ChangeScene()
    {
        showLogoAnimOver = true;
        // If loading has not started yet, setting the flag is enough: LoadScene copies it into
        // allowSceneActivation when it begins.
        if (async != null)
            async.allowSceneActivation = true;
    }


    public GameObject CopyObj(GameObject _Prefab, Transform _parent)
    {

        GameObject copy = (GameObject)Instantiate(_Prefab);
        
        copy.transform.SetParent(_parent);

        copy.SetActive(true);


        // SetParent keeps the world position by default, which changes the local values, so the
        // template's local scale and position are copied back.
        copy.transform.localScale = _Prefab.transform.localScale;
        copy.transform.localPosition = _Prefab.transform.localPosition;
        return copy;

    }
}
