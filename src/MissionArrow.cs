using UnityEngine;

/// <summary>
/// Arrow placed at target that turns on the ground plane toward lookTarget and tilts according to
/// the heading difference.
/// </summary>
public class MissionArrow : MonoBehaviour
{
    public Transform target;
    public Transform lookTarget;
    public Vector3 angleOffset;

    public Material arrowMat;

    void Start()
    {

    }

    public void ChangeColor(Color color)
    {
        arrowMat.SetColor("_Color", color);
    }

    Vector3 point;
    Vector3 point2;
    public float value1 = 15;
    public float value2 = 20;
    public bool show = true;

    void LateUpdate()
    {
        if (lookTarget == null)
        {
            // With nothing to point at the arrow is shrunk to nothing.
            transform.localScale = Vector3.zero;
            return;
        }
        transform.position = target.position;
        transform.LookAt(lookTarget.transform.position);
        // Only yaw is kept so the arrow stays level whatever the height difference.
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
        transform.Rotate(angleOffset);

        point = lookTarget.transform.position;
        point.y = transform.position.y;
        // Hidden when the goal is closer than 20 or further than 5000 units on the horizontal
        // plane.
        if (Vector3.Distance(point,transform.position)<20 || Vector3.Distance(point, transform.position) >5000)
        {
            transform.localScale = Vector3.zero;
        }
        else
        {
            transform.localScale = Vector3.one;
        }
        // show overrides the distance check and always hides the arrow when false.
        if(!show)
        {
            transform.localScale = Vector3.zero;
        }

        point = target.forward;
        point.y = 0;
        point = point.normalized;

        point2 = transform.forward;
        point2.y = 0;
        point2 = point2.normalized;

        // Angle is 0 to 180 between target heading and arrow, so angle runs -90 to 90 and blend 0 to
        // 1.
        float angle = Vector3.Angle(point, point2)-90;
        float blend = Mathf.Abs(angle) / 90.0f;
        // At 90 degrees apart blend is 0, giving x 0 and z value2; facing the same way blend is 1,
        // giving x value1 and z 0.
        angleOffset.x = blend *value1;
        angleOffset.z = (1 - blend)*value2;
    }
}
