/*
 * Drives a short-lived mission feedback banner made of a TextMesh and two faders. Start resets
 * both faders, starts their fade-in, zeroes the timer and plays the feedback sound. LateUpdate
 * then steps a three-state machine that waits one second, starts both fade-outs and destroys the
 * object 0.2 s after textFader reports idle. SetText wraps long strings, then enlarges and lowers
 * the bar when the result holds more than one line break.
 */
using UnityEngine;

public class clMissionFeedback : MonoBehaviour
{
    public TextMesh text;
    public clMenuColorFader textFader;
    public clMenuColorFader baseFader;

    private float elapsedTime;
    private int currentState;
	
    //Unity's
    //
    //Start
    //
    void Start()
    {
        textFader.SetFadedOut();
        baseFader.SetFadedOut();				
        textFader.FadeIn(false);
        baseFader.FadeIn(false);

        elapsedTime=0.0f;

        currentState=0;

        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_IN_GAME_MISSION_FEEDBACK);
    }
    //LateUpdate
    //
    void LateUpdate()
    {
        // State 2 does nothing, so the delayed destroy is scheduled only once.
        switch (currentState)
        {
            case 0:
                {
                    elapsedTime+=Time.deltaTime;
                    // The timer starts counting in Start, so this one second includes the fade-in.
                    if (elapsedTime>1.0f)
                    {						
                        textFader.FadeOut(false);
                        baseFader.FadeOut(false);

                        currentState=1;
                    }
                    break;
                }
            case 1:
                {
                    if (textFader.IsIdle())
                    {
                        currentState=2;
                        DestroyObject(gameObject, 0.2f);
                    }
                    break;
                }
            case 2:
                {
                    break;
                }
        }
    }

    // Public Functions
    public void SetText(string theText)
    {
        // Text over 17 characters goes through the wrapping helper with 15 as its count.
        if (theText.Length > 17)
        {
            text.text = clAuxFunctions.mBoxStringAtCharCountNoReturnAtTheEnd(15, theText);
        }
        else
        {
            text.text = theText;
        }

        // Check for extra long text (determined by extraline characters)
        int numLines = 0;
        for (int i = 0; i < text.text.Length; i++)
        {
            if (text.text[i] == '\n')
                numLines++;
        }

        // Must be extra long so enlarge the baseFader black bar and move it down
        if (numLines > 1)
        {
            // Enlarge
            baseFader.gameObject.transform.localScale = new Vector3(baseFader.gameObject.transform.localScale.x,
                                                                        (baseFader.gameObject.transform.localScale.y * 1.5f),
                                                                        baseFader.gameObject.transform.localScale.z);
            // move the bar and text down
            baseFader.gameObject.transform.Translate(0, -0.2f, 0);
            // Each call that passes this test scales the bar by 1.5 again and moves both the bar
            // and the text down another 0.2.
            this.text.gameObject.transform.Translate(0, -0.2f, 0);
        }
    }
}
