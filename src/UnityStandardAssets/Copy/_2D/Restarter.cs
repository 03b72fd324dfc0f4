using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    public class Restarter : MonoBehaviour
    {

        // When the player collides with the Restarter trigger, restart the current scene.
        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.tag == "Player")
            {
                // Reloads the current scene by name, so all of its state restarts.
                Application.LoadLevel (Application.loadedLevelName);
            }
        }
    }
}
