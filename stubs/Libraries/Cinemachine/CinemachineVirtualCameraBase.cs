// Stand-in for Cinemachine's CinemachineVirtualCameraBase (the Cinemachine package can't be had here).
using UnityEngine;

namespace Cinemachine
{
    /// <summary>
    /// A virtual camera. The live one is the active camera enabled or moved to the top of its
    /// subqueue last (the game leaves every Priority at its default).
    /// </summary>
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        static int s_TopStamp = 0;
        int m_TopStamp;

        protected virtual void OnEnable()
        {
            m_TopStamp = ++s_TopStamp;
        }

        public void MoveToTopOfPrioritySubqueue()
        {
            m_TopStamp = ++s_TopStamp;
        }

        /// <summary>
        /// The camera that a brain would show now, or null when no camera is active.
        /// </summary>
        public static CinemachineVirtualCameraBase Live
        {
            get
            {
                CinemachineVirtualCameraBase live = null;
                foreach (CinemachineVirtualCameraBase cam in FindObjectsOfType<CinemachineVirtualCameraBase>())
                {
                    if (!cam.enabled)
                        continue;
                    if (live == null || cam.m_TopStamp > live.m_TopStamp)
                        live = cam;
                }
                return live;
            }
        }
    }
}
