/*
 * Pointer-down handler that invokes DoEffectEvent on the first press only; clear is never reset,
 * so every later press on this instance is ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class InputHandlerForWakeng : MonoBehaviour, IPointerDownHandler
{
    public Action DoEffectEvent;

    bool clear;
    public void OnPointerDown(PointerEventData eventData)
    {
        OnClick();
    }

   
    void OnClick()
    {
        if (!clear)
        {

            clear = true;
            DoEffectEvent?.Invoke();
        }
    }


}
