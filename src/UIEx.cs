/*
 * Reports whether the mouse pointer, or the first touch on touch devices, is over a UI object of
 * the current EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public static class UIEx
{
    public static bool IsCursorOnUI()
    {
        if (EventSystem.current.IsPointerOverGameObject() ||
            (Input.touchSupported && Input.touchCount > 0 && EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
