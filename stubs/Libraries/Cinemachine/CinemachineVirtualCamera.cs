// Stand-in for Cinemachine's CinemachineVirtualCamera and its LensSettings (the Cinemachine package can't be had here).
using System;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public LensSettings m_Lens;
    }

    [Serializable]
    public struct LensSettings
    {
        /// <summary>Half the height of the view, in world units.</summary>
        public float OrthographicSize;
    }
}
