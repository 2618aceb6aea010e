/*
 * Relays every pointer-down on this object to the assignable move callback, when one is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class InputHandler : MonoBehaviour, IPointerDownHandler
{
    public System.Action move;
    public void OnPointerDown(PointerEventData eventData)
    {
        Move();
    }

    void Move()
    {
        move?.Invoke();
    }
}
