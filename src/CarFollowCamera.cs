using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level's chase camera rig. It follows the user car from behind, distanceScale times its
/// normal distance, and switches between the chase view and named views (child or scene cameras).
/// </summary>
public class CarFollowCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 6f;
    public float height = 2.5f;
    public float distanceScale = 1f;

    /// <summary>
    /// The chase view, shown while no named view is.
    /// </summary>
    public GameObject followView;
    public List<GameObject> views = new List<GameObject>();
    public string nowViewName = "";

    void LateUpdate()
    {
        if (target == null && CarParkGameRule.single != null && CarParkGameRule.single.userCar != null)
            target = CarParkGameRule.single.userCar.transform;
        if (target == null)
            return;
        transform.position = target.position - target.forward * distance * distanceScale + Vector3.up * height * distanceScale;
        transform.LookAt(target);
    }

    /// <summary>
    /// Shows the view of that name and hides the others; an unknown or empty name goes back to
    /// the chase view.
    /// </summary>
    public void ChangeCameraByName(string cameraName)
    {
        bool found = false;
        for (int i = 0; i < views.Count; i++)
        {
            if (views[i] == null)
                continue;
            bool show = !found && views[i].name == cameraName;
            views[i].SetActive(show);
            found |= show;
        }
        if (followView != null)
            followView.SetActive(!found);
        nowViewName = found ? cameraName : "";
    }
}
