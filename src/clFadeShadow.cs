/*
 * Drives a shadow overlay through fade in, idle, fade out and self-destruction by polling a
 * clMenuColorFader each frame. Start moves the object under the menu manager and begins the fade
 * in. Update advances only when the fader reports idle, and RequestFadeOut only sets a flag, so a
 * request made during the fade in waits until that fade completes.
 */
using UnityEngine;

public class clFadeShadow : MonoBehaviour {


    public const int STATE_FADE_IN      = 0;
    public const int STATE_IDLE         = 1;
    public const int STATE_FADE_OUT     = 2;
    public const int STATE_WAIT_DIE     = 3;

    public clMenuColorFader fader;

    public  int currentState;
    private bool fadeOutWasRequested;
	
    void Start()
    {
        gameObject.transform.parent = clMenuManager.GetInstance().gameObject.transform;
        currentState = STATE_FADE_IN;
        fader.FadeIn(false);
    }


    void Update()
    {

        switch (currentState)
        {
            case STATE_FADE_IN:
                            {
                                // Depends on the fader reaching idle, which it does under the
                                // default style but never under STYLE_LOOP.
                                if (fader.currentState == clMenuColorFader.STATE.STATE_IDLE)
                                {
                                    currentState = STATE_IDLE;
                                }

                            }
                            break;

            case STATE_IDLE:
                            {
                                if (fadeOutWasRequested)
                                {
                                    fader.FadeOut();
                                    currentState = STATE_FADE_OUT;
                                }
                            }
                            break;

            case STATE_FADE_OUT:
                            {
                                if (fader.currentState == clMenuColorFader.STATE.STATE_IDLE)
                                {
                                    currentState = STATE_WAIT_DIE;
                                    // The short delay keeps the object alive briefly;
                                    // STATE_WAIT_DIE does nothing, so those last frames are
                                    // no-ops.
                                    Destroy(gameObject, 0.1f);
                                }
                            }
                            break;

            case STATE_WAIT_DIE:
                            {

                            }
                            break;
        }

    }

    public void RequestFadeOut()
    {
        fadeOutWasRequested = true;
    }

}
