/*
 * A Joystick subclass with a move threshold that can be set in the Inspector or through a
 * property. Its Start, pointer and input overrides return at once and do not call the base
 * versions.
 */
using UnityEngine;

public class DynamicJoystick : Joystick
{
    /// <summary>
    /// Serialized so it can be set in the Inspector, and MoveThreshold reads and writes it
    /// directly.
    /// </summary>
    [SerializeField] private float moveThreshold;

    public float MoveThreshold
    {
        get { return moveThreshold; }
        set { moveThreshold = value; }
    }
    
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

    protected override void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        return;
    }
}
