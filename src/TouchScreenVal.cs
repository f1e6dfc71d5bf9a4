using UnityEngine;

/// <summary>
/// A touch area of the screen. ButtonArea is in GUI coordinates: origin top left, y down.
/// </summary>
[System.Serializable]
public class TouchScreenVal
{
    public Rect ButtonArea;
    private Vector2 lastMousePosition;

    /// <summary>
    /// How far the finger in the area moved this frame, in GUI directions (y down).
    /// </summary>
    public Vector2 OnDragDirection(bool useMouse)
    {
        Vector2 mouseDelta = new Vector2(Input.mousePosition.x - lastMousePosition.x, Input.mousePosition.y - lastMousePosition.y);
        lastMousePosition = Input.mousePosition;
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Moved && IsInArea(touch.position))
            {
                return new Vector2(touch.deltaPosition.x, -touch.deltaPosition.y);
            }
        }
        if (useMouse && Input.GetMouseButton(0) && IsInArea(Input.mousePosition))
        {
            return new Vector2(mouseDelta.x, -mouseDelta.y);
        }
        return Vector2.zero;
    }

    /// <summary>
    /// The held finger's offset from the centre over half the area's size, y up, each axis in -1..1.
    /// </summary>
    public Vector2 OnTouchDirection(bool useMouse)
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && IsInArea(touch.position))
            {
                return OffsetFromCentre(touch.position);
            }
        }
        if (useMouse && Input.GetMouseButton(0) && IsInArea(Input.mousePosition))
        {
            return OffsetFromCentre(Input.mousePosition);
        }
        return Vector2.zero;
    }

    public bool OnTouchPress()
    {
        return HasTouch(TouchPhase.Began);
    }

    public bool OnTouchRelease()
    {
        return HasTouch(TouchPhase.Ended);
    }

    public void Draw()
    {
        GUI.Box(ButtonArea, string.Empty);
    }

    bool HasTouch(TouchPhase phase)
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == phase && IsInArea(touch.position))
            {
                return true;
            }
        }
        return false;
    }

    // Screen positions have y up; GUI's y runs down from the top.
    bool IsInArea(Vector2 screenPosition)
    {
        float guiY = Screen.height - screenPosition.y;
        return screenPosition.x >= ButtonArea.x && screenPosition.x <= ButtonArea.x + ButtonArea.width
            && guiY >= ButtonArea.y && guiY <= ButtonArea.y + ButtonArea.height;
    }

    Vector2 OffsetFromCentre(Vector2 screenPosition)
    {
        float x = (screenPosition.x - ButtonArea.x - ButtonArea.width / 2) / (ButtonArea.width / 2);
        float y = (ButtonArea.y + ButtonArea.height / 2 - (Screen.height - screenPosition.y)) / (ButtonArea.height / 2);
        return new Vector2(Mathf.Clamp(x, -1, 1), Mathf.Clamp(y, -1, 1));
    }
}
