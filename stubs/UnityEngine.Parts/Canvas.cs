// Stand-in for UnityEngine's Canvas (the Unity engine can't be had here): a Behaviour whose `enabled`
// says whether its UI is shown; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}
