// Stand-in for UnityEngine's Sprite (the Unity engine can't be had here): an asset known by its name.
// The host makes one with `new Sprite { name = "..." }` (Unity makes them from imported art).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
