using UnityEngine;

/// <summary>
/// A button that reports its state to pMethod on pReceiver (SendMessage, so the method may be
/// private): Down when a touch (on a desktop, the Fire1 button) begins over the BoxCollider on this
/// object, Up when that touch is released there. The touch is hit-tested through pCamera; with no
/// camera or no collider the button is never hit.
/// </summary>
public class clButton : MonoBehaviour {

    public enum enControlState {Down, Up}

    public Camera pCamera;
    public GameObject pReceiver;
    public string pMethod;

    bool pWasDown;
    bool pPressed;
    Vector3 pLastPosition;

    void Update() {
        bool lDown;

        if(SystemInfo.deviceType == DeviceType.Desktop){
            lDown = Input.GetButton("Fire1");
            if(lDown) pLastPosition = Input.mousePosition;
        }
        else{
            lDown = Input.touchCount > 0;
            if(lDown) pLastPosition = Input.touches[0].position;
        }

        if(lDown && !pWasDown){
            pPressed = mIsHit(pLastPosition);
            if(pPressed) pReceiver.SendMessage(pMethod, enControlState.Down);
        }
        else if(!lDown && pWasDown){
            if(pPressed && mIsHit(pLastPosition)) pReceiver.SendMessage(pMethod, enControlState.Up);
            pPressed = false;
        }

        pWasDown = lDown;
    }

    bool mIsHit(Vector3 aScreenPosition) {
        BoxCollider lBox = GetComponent<BoxCollider>();
        if(pCamera == null || lBox == null) return false;

        Vector3 lPoint = pCamera.ScreenToWorldPoint(aScreenPosition);
        Vector3 lScale = transform.lossyScale;
        Vector3 lCenter = transform.position + Vector3.Scale(lBox.center, lScale);
        Vector3 lHalf = Vector3.Scale(lBox.size, lScale) * 0.5f;

        return Mathf.Abs(lPoint.x - lCenter.x) <= Mathf.Abs(lHalf.x) && Mathf.Abs(lPoint.y - lCenter.y) <= Mathf.Abs(lHalf.y);
    }
}
