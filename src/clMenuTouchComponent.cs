using System.Collections;
using UnityEngine;

/// <summary>
/// A menu button: a touch (on a desktop, the Fire1 button) pressed and released over the
/// BoxCollider on this object posts notificationName, with str and str2 as its data. The touch is
/// hit-tested through touchCamera; with no camera or no collider the button is never hit.
/// </summary>
public class clMenuTouchComponent : MonoBehaviour
{

    public const string HASHTABLE_STR = "str";
    public const string HASHTABLE_STR2 = "str2";

    public string notificationName = "";
    public string str = "";
    public string str2 = "";

    public Camera touchCamera;

    private bool inputEnabled = true;
    private bool wasDown;
    private bool pressed;
    private Vector3 lastPosition;

    /// <summary>
    /// A disabled button ignores touches, and disabling it drops a press under way.
    /// </summary>
    public void SetInputEnabled(bool enabled)
    {
        inputEnabled = enabled;
        if (!enabled) pressed = false;
    }

    void Update()
    {
        bool down = IsInputDown(ref lastPosition);

        // A press counts only if it begins on the button while input is enabled, and acts when it
        // ends there.
        if (down && !wasDown)
        {
            pressed = inputEnabled && IsHit(this, touchCamera, lastPosition);
        }
        else if (!down && wasDown)
        {
            if (pressed && IsHit(this, touchCamera, lastPosition))
            {
                Hashtable data = new Hashtable();
                data[HASHTABLE_STR] = str;
                data[HASHTABLE_STR2] = str2;
                clNotificationCenter.PostNotification(this, notificationName, data);
            }
            pressed = false;
        }

        wasDown = down;
    }

    /// <summary>
    /// Whether a touch (on a desktop, the Fire1 button) is down; aPosition gets where it is.
    /// </summary>
    public static bool IsInputDown(ref Vector3 aPosition)
    {
        bool down;

        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            down = Input.GetButton("Fire1");
            if (down) aPosition = Input.mousePosition;
        }
        else
        {
            down = Input.touchCount > 0;
            if (down) aPosition = Input.touches[0].position;
        }

        return down;
    }

    /// <summary>
    /// Whether a screen position, seen through aCamera, falls on the BoxCollider of aTarget's
    /// object (x and y only); with no camera or no collider it never does.
    /// </summary>
    public static bool IsHit(Component aTarget, Camera aCamera, Vector3 aScreenPosition)
    {
        BoxCollider box = aTarget.GetComponent<BoxCollider>();
        if (aCamera == null || box == null) return false;

        Vector3 point = aCamera.ScreenToWorldPoint(aScreenPosition);
        Vector3 scale = aTarget.transform.lossyScale;
        Vector3 center = aTarget.transform.position + Vector3.Scale(box.center, scale);
        Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;

        return Mathf.Abs(point.x - center.x) <= Mathf.Abs(half.x) && Mathf.Abs(point.y - center.y) <= Mathf.Abs(half.y);
    }
}
