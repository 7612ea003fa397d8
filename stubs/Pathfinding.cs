// Stand-in for the A* Pathfinding Project's AILerp: the switches that the enemies set, and Teleport.
// It finds no paths and moves nothing by itself; there are no graphs, seekers or modifiers.
using UnityEngine;

namespace Pathfinding
{
    /// <summary>
    /// Path follower of an enemy.
    /// </summary>
    public class AILerp : MonoBehaviour
    {
        public bool canSearch = true;
        public bool canMove = true;
        public bool isStopped;

        /// <summary>
        /// Puts the object at the position; clearPath would drop the current path, which it has none of.
        /// </summary>
        public void Teleport(Vector3 position, bool clearPath)
        {
            transform.position = position;
        }
    }
}
