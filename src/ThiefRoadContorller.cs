/*
 * Holds the scene's robbers and each one's CarCheck child, letting other code switch all the
 * CarCheck objects on or off and halt or resume every robber through the static _instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThiefRoadContorller : MonoBehaviour {
    public static ThiefRoadContorller _instance;
    public List<normalRobberMove>Robbers;
    public List<GameObject> CarChecks;

    private void Awake()
    {
        _instance = this;
        for (int i = 0; i< Robbers.Count;i++)
        {
            // Appends a direct child named CarCheck per robber; entries set in the inspector stay,
            // and a robber without one throws.
            CarChecks.Add(Robbers[i].transform.FindChild("CarCheck").gameObject);
        }

    }

    public void CloseAll()
    {
        for(int i = 0; i < CarChecks.Count;i++)
        {
            CarChecks[i].SetActive(false);
        }
    }

    public void OpenAll()
    {
        for (int i = 0; i < CarChecks.Count; i++)
        {
            CarChecks[i].SetActive(true);
        }
    }

    public void StopallRobbers()
    {

        for (int i = 0; i<Robbers.Count;i++)
        {
            // Stopping also hides the robber's skinned meshes; RunAllRobbers restores oldSpeed and
            // shows them.
            Robbers[i].moveSpeed = 0;
            SkinnedMeshRenderer[] meshRender;
            meshRender = Robbers[i].GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer skinnedMesh in meshRender)  
            {
                skinnedMesh.enabled = false;
            }
        }
    }
    public void RunAllRobbers()
    {
        for (int i = 0; i < Robbers.Count; i++)
        {
            Robbers[i].moveSpeed = Robbers[i].oldSpeed;
            var meshRender = Robbers[i].GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer skinnedMesh in meshRender)
            {
                skinnedMesh.enabled = true;
            }
        }
    }

}
