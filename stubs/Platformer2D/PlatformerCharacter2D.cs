// Small working replacement of the Standard Assets 2D platformer character: it takes a move and a jump.
using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float maxSpeed = 10f;

        /// <summary>The last move given (-1..1) and whether it asked for a jump.</summary>
        public float lastMove;
        public bool lastJump;

        public void Move(float move, bool jump)
        {
            lastMove = move;
            lastJump = jump;
            transform.position += new Vector3(move * maxSpeed * Time.deltaTime, 0f, 0f);
        }
    }
}
