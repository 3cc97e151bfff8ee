// Stand-in for UnityEngine.UI's Button (the Unity engine can't be had here): a click that reaches an
// active and enabled button invokes its onClick listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (!isActiveAndEnabled)
                return;
            onClick.Invoke();
        }
    }
}
