// Stand-in for Cinemachine's CinemachineConfiner (the Cinemachine package can't be had here).
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// Holds the 2D shape that keeps the camera inside a map.
    /// </summary>
    public class CinemachineConfiner : MonoBehaviour
    {
        public Collider2D m_BoundingShape2D;

        /// <summary>
        /// Nothing is drawn here, so no confining path is cached from the shape; the shape set in
        /// m_BoundingShape2D is the bound as it stands.
        /// </summary>
        public void InvalidatePathCache()
        {
        }
    }
}
