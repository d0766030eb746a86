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
        bool down;

        if (SystemInfo.deviceType == DeviceType.Desktop)
        {
            down = Input.GetButton("Fire1");
            if (down) lastPosition = Input.mousePosition;
        }
        else
        {
            down = Input.touchCount > 0;
            if (down) lastPosition = Input.touches[0].position;
        }

        // A press counts only if it begins on the button while input is enabled, and acts when it
        // ends there.
        if (down && !wasDown)
        {
            pressed = inputEnabled && IsHit(lastPosition);
        }
        else if (!down && wasDown)
        {
            if (pressed && IsHit(lastPosition))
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

    private bool IsHit(Vector3 screenPosition)
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (touchCamera == null || box == null) return false;

        Vector3 point = touchCamera.ScreenToWorldPoint(screenPosition);
        Vector3 scale = transform.lossyScale;
        Vector3 center = transform.position + Vector3.Scale(box.center, scale);
        Vector3 half = Vector3.Scale(box.size, scale) * 0.5f;

        return Mathf.Abs(point.x - center.x) <= Mathf.Abs(half.x) && Mathf.Abs(point.y - center.y) <= Mathf.Abs(half.y);
    }
}
