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
        bool lDown = clMenuTouchComponent.IsInputDown(ref pLastPosition);

        if(lDown && !pWasDown){
            pPressed = clMenuTouchComponent.IsHit(this, pCamera, pLastPosition);
            if(pPressed) pReceiver.SendMessage(pMethod, enControlState.Down);
        }
        else if(!lDown && pWasDown){
            if(pPressed && clMenuTouchComponent.IsHit(this, pCamera, pLastPosition)) pReceiver.SendMessage(pMethod, enControlState.Up);
            pPressed = false;
        }

        pWasDown = lDown;
    }
}
