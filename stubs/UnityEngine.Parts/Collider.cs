// Stand-in for UnityEngine's 3D Collider and BoxCollider (the Unity engine can't be had here): boxes whose
// overlaps send the 3D trigger messages (OnTriggerEnter/Stay/Exit), checked each frame with the 2D ones
// (Physics2D.cs); there is no other 3D physics.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        // World axis-aligned box from the transform position and the shape.
        public Bounds bounds { get { return new Bounds(transform.position, Size()); } }

        internal virtual Vector3 Size() { return Vector3.zero; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);

        internal override Vector3 Size() { return size; }
    }
}
