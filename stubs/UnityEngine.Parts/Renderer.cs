// Stand-in for UnityEngine's Renderer and SpriteRenderer (the Unity engine can't be had here):
// nothing is drawn; the values the game sets are kept so they can be read back.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }
}
