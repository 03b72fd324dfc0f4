/*
 * Every frame pulls one transform toward another's position and another's rotation, in world or
 * local space, with each axis of the target scaled by a flag vector before blending. Position and
 * rotation are handled independently, and each is skipped while either of its two transforms is
 * unset. Reset points both moved transforms at this object.
 */
using UnityEngine;

public class TransformTrack : MonoBehaviour {

    /// <summary>
    /// Scratch copy of the target's raw position or euler angles, reused by both halves.
    /// </summary>
    public Vector3 tempValue;

    public Transform targetTrackPositionTransform;
    public Transform currentPositionTransform;
    /// <summary>
    /// Per-axis multiplier: (1, 0, 1) follows x and z and drives y toward 0 rather than leaving it
    /// alone; -1 mirrors an axis.
    /// </summary>
    public Vector3 trackPositionFlag = Vector3.one;
    public Vector3 targetPositionValue;
    public bool usePositionLerp = true;
    /// <summary>
    /// Multiplied by deltaTime as the Lerp factor, which Unity clamps to 1; at 100 and 60 fps the
    /// factor is about 1.67, so the move is immediate.
    /// </summary>
    public float positionLerpSpeed = 100;
    public bool trackPositionUseLocalSpace;

    public Transform targetTrackRotationTransform;
    public Transform currentRotationTransform;
    public Vector3 trackRotationFlag = Vector3.one;
    public Vector3 targetRotaitionValue;
    public bool useRotationLerp = true;
    public float rotationLerpSpeed = 100;
    public bool trackRotationUseLocalSpace;

    public void Reset() {
        currentPositionTransform = this.transform;
        currentRotationTransform = this.transform;
    }

    public void Update() {
        Track( );
    }


    [ContextMenu( "Track")]
    public void Track() {

        if( currentPositionTransform != null
                && targetTrackPositionTransform != null ) {

            if( trackPositionUseLocalSpace ) {

                tempValue = targetTrackPositionTransform.localPosition;

                targetPositionValue.x = tempValue.x * trackPositionFlag.x;
                targetPositionValue.y = tempValue.y * trackPositionFlag.y;
                targetPositionValue.z = tempValue.z * trackPositionFlag.z;

                currentPositionTransform.localPosition = Vector3.Lerp( currentPositionTransform.localPosition , targetPositionValue , positionLerpSpeed * Time.deltaTime );


            } else {

                tempValue = targetTrackPositionTransform.position;

                targetPositionValue.x = tempValue.x * trackPositionFlag.x;
                targetPositionValue.y = tempValue.y * trackPositionFlag.y;
                targetPositionValue.z = tempValue.z * trackPositionFlag.z;

                currentPositionTransform.position = Vector3.Lerp( currentPositionTransform.position , targetPositionValue , positionLerpSpeed * Time.deltaTime );


            }





        }


        if( currentRotationTransform != null
                && targetTrackRotationTransform != null ) {

            if( trackRotationUseLocalSpace ) {

                // Euler angles come back in 0 to 360, so a flag of -1 turns 30 degrees into -30,
                // the mirrored angle.
                tempValue = targetTrackRotationTransform.localRotation.eulerAngles;

                targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
                targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
                targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;

                // Quaternion.Lerp also clamps its factor, so rotation speed follows the same rule
                // as position.
                currentRotationTransform.localRotation = Quaternion.Lerp( currentRotationTransform.localRotation , Quaternion.Euler( targetRotaitionValue ) , rotationLerpSpeed * Time.deltaTime );


            } else {

                tempValue = targetTrackRotationTransform.rotation.eulerAngles;

                targetRotaitionValue.x = tempValue.x * trackRotationFlag.x;
                targetRotaitionValue.y = tempValue.y * trackRotationFlag.y;
                targetRotaitionValue.z = tempValue.z * trackRotationFlag.z;

                currentRotationTransform.rotation = Quaternion.Lerp( currentRotationTransform.rotation , Quaternion.Euler( targetRotaitionValue ) , rotationLerpSpeed * Time.deltaTime );


            }


        }

    }



}
