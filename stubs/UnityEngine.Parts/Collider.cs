// Stand-in for UnityEngine's 3D Collider (the Unity engine can't be had here): only the type, which the
// 3D trigger messages (OnTriggerEnter/OnTriggerExit) take; there is no 3D physics.
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
