/*
 * Snaps an object down or up to the highest ground hit within a vertical window around its
 * position, plus a small lift. SetToGroundPosition hides the object during the raycast, then
 * reactivates it at the result.
 */
using UnityEngine;

#region Class SetGroundPosition

class SetGroundPosition : MonoBehaviour {

	public LayerMask groundLayer;
	public int groundDetectOffset = 1;
	public float upOffset = 0.05f;
	public Vector3 groundPosiiton = Vector3.zero;
	public bool setTOGroundInAwake;
	public bool setTOGroundStart;

	#region Other Method
	void Awake( ) {
		if( setTOGroundInAwake ) {
			SetTOGround( );
		}
	}
	void Start( ) {

		if( setTOGroundStart ) {
			SetTOGround( );
		}
	}

	[ContextMenu( "SetTOGround" )]
	public void SetTOGround() {
		SetToGroundPosition( gameObject , upOffset );
	}

	void SetToGroundPosition( GameObject targetObject , float targetUpOffset ) {
		// Deactivating first keeps the object's own colliders out of the raycast.
		targetObject.SetActive( false );
		groundPosiiton = GetGroundPosition( targetObject.transform.position ) + targetUpOffset * Vector3.up;
		targetObject.transform.position = groundPosiiton;
		targetObject.SetActive( true );
	}

	public Vector3 GetGroundPosition( Vector3 sourcePosition ) {
		return GetGroundPosition( sourcePosition , groundDetectOffset , groundLayer );
	}

	public static Vector3 GetGroundPosition( Vector3 sourcePosition , float detectOffset , int layerMask ) {

        // Fallback when nothing is hit is the bottom of the window: with y 3 and offset 1 the ray
        // spans y 4 to 2 and this gives y 2.
        Vector3 result = sourcePosition - Vector3.up * detectOffset;
        Vector3 rayStartPoint = sourcePosition + Vector3.up * detectOffset;
        Vector3 rayDirection = -Vector3.up;
        float rayLength = detectOffset * 2;

        RaycastHit[ ] hitInfos = Physics.RaycastAll(  rayStartPoint , rayDirection , rayLength , layerMask );

        for( int i = 0 ; i < hitInfos.Length ; i++ ) {

            // Triggers count only when their name contains Ground.
            if( hitInfos[ i ].collider.isTrigger ) {

                if( !hitInfos[ i ].collider.name.Contains( "Ground" ) ) {
                    continue;
                }
            }

            // Keeps the highest hit.
            if( hitInfos[ i ].point.y > result.y ) {
                result = hitInfos[ i ].point;
            }

        }

        return result;
    }

    #endregion

}

#endregion
