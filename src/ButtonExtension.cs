/*
 * Forwards pointer press and release on this UI object to two UnityEvents assigned in the
 * inspector, so held-button behaviour needs no code.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ButtonExtension : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public UnityEvent onButtonDown;
    public UnityEvent onButtonUp;
    public void OnPointerDown(PointerEventData eventData)
    {
        onButtonDown.Invoke();
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        onButtonUp.Invoke();
    }
}
