/*
 * A Joystick subclass whose Start, pointer-down and pointer-up overrides return at once and do not
 * run the base class versions.
 */
using UnityEngine;

public class FloatingJoystick : Joystick
{
    protected override void Start()
    {
        return;
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        return;
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        return;
    }
    
}
