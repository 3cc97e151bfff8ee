// Stand-in for UnityEngine.EventSystems (the Unity engine can't be had here): the pointer event data and
// the handler interfaces the game implements. There is no raycasting: the host picks the object and
// calls its handlers (GetComponents<IPointerDownHandler>() and so on) with a PointerEventData it fills.
using UnityEngine;

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
    }

    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0
        }

        public Vector2 position { get; set; }
        public GameObject pointerDrag { get; set; }
        public InputButton button { get; set; }

        public PointerEventData(EventSystem eventSystem)
        {
        }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    // The host's drag sends OnDrag to the dragged object and OnDrop to the object it ends on.
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
