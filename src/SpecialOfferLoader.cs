/*
 * Places an instance of the offer prefab inside this UI element, fitted to its rectangle, then
 * makes this element's loader image transparent. Init runs ShowSpecialOffer at most once through
 * initFlag; calling ShowSpecialOffer directly from the context menu creates another instance each
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferLoader : MonoBehaviour {

    public GameObject specialOfferStoreItemPrefab;
    public GameObject specialOfferItem;
    public Image loaderImageFrame;

    void Start() {

        Init( );
    }

    public bool initFlag = false;

    public void Init() {

        if( !initFlag ) {
            ShowSpecialOffer( );

            initFlag = true;
        }

    }



    #region Display

    [ContextMenu( "ShowSpecialOffer")]
    public void ShowSpecialOffer() {

        specialOfferItem = GameObject.Instantiate<GameObject>( specialOfferStoreItemPrefab );

        RectTransform specialOfferItemRectTransform = specialOfferItem.gameObject.GetComponent<RectTransform>( );
        RectTransform thisRectTransform = this.gameObject.GetComponent<RectTransform>( );
        CopyRectTransformValues( ref specialOfferItemRectTransform , ref thisRectTransform );

        HideLoaderFrame( );

    }

    [ContextMenu( "HideLoaderFrame" )]
    public void HideLoaderFrame() {

        if( loaderImageFrame == null ) {
            loaderImageFrame = this.gameObject.GetComponent<Image>( );
        }

        if( loaderImageFrame != null ) {
            // Keeps the color and sets alpha to zero; the Image stays enabled.
            loaderImageFrame.color = new Color( loaderImageFrame.color.r , loaderImageFrame.color.g , loaderImageFrame.color.b , 0 );
        }

    }


    #endregion


    void CopyRectTransformValues( ref RectTransform targetRectTransform , ref RectTransform sourceRectTransform ) {

        // Parenting first makes the copied local values relative to the source.
        targetRectTransform.SetParent( sourceRectTransform );

        targetRectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Horizontal , sourceRectTransform.rect.width );
        targetRectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical , sourceRectTransform.rect.height );
        targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
        targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
        targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
        // Offsets are set after the anchors, so they decide the final size relative to the parent.
        targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
        targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
        targetRectTransform.pivot = sourceRectTransform.pivot;

        // This reset overrides the copied anchored position, placing the item's pivot on the
        // parent's pivot.
        targetRectTransform.localPosition = Vector3.zero;
        targetRectTransform.localRotation = Quaternion.identity;
        targetRectTransform.localScale = Vector3.one;

    }



}
