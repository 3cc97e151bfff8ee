// Stand-in for UnityEngine.UI's HorizontalOrVerticalLayoutGroup and VerticalLayoutGroup (the Unity
// engine can't be had here): markers of the object whose children a layout orders; their order is the
// transform's child order, and nothing is placed or drawn.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : MonoBehaviour
    {
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }
}
