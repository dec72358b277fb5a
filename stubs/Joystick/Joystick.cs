// Stand-in for Joystick Pack's Joystick: turns pointer drags over its background into a clamped input vector.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [SerializeField] private float handleRange = 1f;
    [SerializeField] private float deadZone = 0f;
    [SerializeField] protected RectTransform background;
    [SerializeField] private RectTransform handle;

    private Vector2 input = Vector2.zero;

    public float Horizontal => input.x;
    public float Vertical => input.y;
    public Vector2 Direction => new Vector2(Horizontal, Vertical);

    protected virtual void Start()
    {
        FindParts();
        if (handle != null)
        {
            handle.anchoredPosition = Vector2.zero;
        }
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        OnDrag(eventData);
    }

    // The background is a screen-space rect: its position is its centre in pixels and its world size is
    // sizeDelta scaled by lossyScale, so the pointer offset over half that size gives the raw input.
    public void OnDrag(PointerEventData eventData)
    {
        FindParts();
        Vector2 centre = background.position;
        Vector3 scale = background.lossyScale;
        var half = background.sizeDelta / 2f;
        var radius = new Vector2(half.x * scale.x, half.y * scale.y);
        var offset = eventData.position - centre;
        input = new Vector2(offset.x / radius.x, offset.y / radius.y);
        HandleInput(input.magnitude, input.normalized, radius, null);
        if (handle != null)
        {
            handle.anchoredPosition = new Vector2(input.x * half.x, input.y * half.y) * handleRange;
        }
    }

    public virtual void OnPointerUp(PointerEventData eventData)
    {
        input = Vector2.zero;
        if (handle != null)
        {
            handle.anchoredPosition = Vector2.zero;
        }
    }

    // Inside the dead zone the input is dropped; past the rim it is cut back to length 1.
    protected virtual void HandleInput(float magnitude, Vector2 normalised, Vector2 radius, Camera cam)
    {
        if (magnitude <= deadZone)
        {
            input = Vector2.zero;
        }
        else if (magnitude > 1f)
        {
            input = normalised;
        }
    }

    // Without assigned parts the joystick's own rect is the background and its first child the handle.
    private void FindParts()
    {
        if (background == null)
        {
            background = transform as RectTransform;
        }
        if (handle == null && background != null && background.childCount > 0)
        {
            handle = background.GetChild(0) as RectTransform;
        }
    }
}
