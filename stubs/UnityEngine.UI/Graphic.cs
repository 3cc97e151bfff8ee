// Stand-in for UnityEngine.UI's Graphic, Text and Image (the Unity engine can't be had here): nothing is
// drawn; the text, colour, sprite and raycastTarget the game sets are kept to be read back (the host
// picks the object a pointer event goes to itself).
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}
