/*
 * Fades a sprite or a TextMesh between two colors over time, as a per-frame state machine. Awake
 * picks the target renderer, builds the interpolator and, for a fade that starts on load, snaps
 * the color to that fade's start point. FadeIn and FadeOut restart the interpolator and switch
 * state, and Update samples it each frame to write the blended color. When a fade completes, the
 * style decides whether to stop at idle, keep alternating, or run one extra fade in the opposite
 * direction, and callers such as clFadeShadow poll currentState or IsIdle to learn when it is
 * done.
 */
using UnityEngine;

public class clMenuColorFader : MonoBehaviour
{

    /// <summary>
    /// Endpoints of every fade; with lerpRgb off only their alpha matters, since both directions
    /// write the RGB of fadedInColor.
    /// </summary>
    public Color fadedOutColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

    public Color fadedInColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);

    /// <summary>
    /// Read once in Awake to build the interpolator, so changing it later has no effect; use
    /// UpdateInterpolationTime instead.
    /// </summary>
    public float interpolationTime = 1.0f;

    public STATE initialState;

    public STYLE style;

    public STATE currentState;
    /// <summary>
    /// Records the last fade completed under the default style, or the state set by SetFadedIn,
    /// SetFadedOut or the Awake snap; the looping styles leave it unchanged.
    /// </summary>
    public STATE previousState;

    private bool targetIsSprite = true;

    public SpriteRenderer fadeSprite;
    public TextMesh textObject;

    private clInterpolator interpolator;

    /// <summary>
    /// Completed fades since the last FadeIn or FadeOut called without bypass; only STYLE_LOOP_ONCE
    /// reads it.
    /// </summary>
    private int loopCount;

    public bool lerpRgb;

    void Awake()
    {

        //init
        previousState = currentState = initialState;


        // Lookup order: the assigned sprite, then a SpriteRenderer on this object, then the
        // assigned TextMesh, then a TextMesh on this object; the first one found becomes the
        // target.
        if (fadeSprite == null)
        {
            fadeSprite = gameObject.GetComponent<SpriteRenderer>();
        }

        if (fadeSprite != null)
        {
            targetIsSprite = true;
        }
        else if (textObject == null)
        {
            textObject = gameObject.GetComponent<TextMesh>();

            // we got no sprite but mo textmesh either....
            if (textObject == null)
            {
                // Only logged; Awake goes on to build the interpolator regardless.
                Debug.Log("ERROR: No sprite or Textmesh found!");
            }
            else
            {
                targetIsSprite = false;
            }
        }
        else
        {
            targetIsSprite = false;
        }


        // Created here because FadeIn, FadeOut and Update all use it; calling them before Awake
        // would find it null.
        interpolator = new clInterpolator(interpolationTime);
        loopCount = 0;

	    switch (initialState)
        {
            case STATE.STATE_IDLE       : /* do nthing */         break;
            // Snaps the color to the start of the first fade, so the object shows that endpoint
            // before Update begins blending.
            case STATE.STATE_FADE_IN    : {
                                            if (targetIsSprite) fadeSprite.color = fadedOutColor;
                                            else textObject.color = fadedOutColor; 

                                                        previousState = STATE.STATE_FADE_IN;
                                            break;
                                          }

            case STATE.STATE_FADE_OUT   : {
                                            if(targetIsSprite) fadeSprite.color = fadedInColor;
                                            else               textObject.color = fadedInColor;

                                                        previousState = STATE.STATE_FADE_OUT;
                                            break;
                                          }
        }
	
	}

    // public functions
    public void FadeIn(bool bypassLoopCountReset = false)
    {
        interpolator.reset();
        interpolator.start();
        currentState = STATE.STATE_FADE_IN;

        // bypassLoopCountReset is passed true only by the STYLE_LOOP_ONCE branch of Update, so its
        // count survives the turnaround; external callers leave it false to begin a fresh cycle.
        if(!bypassLoopCountReset)loopCount = 0;
 
    }

    public void FadeOut(bool bypassLoopCountReset = false)
    {
        interpolator.reset();
        interpolator.start();
        currentState = STATE.STATE_FADE_OUT;

        if (!bypassLoopCountReset) loopCount = 0;

    }

    /// <summary>
    /// Snaps the color without touching currentState or the interpolator, so a fade still running
    /// overwrites this color on the next Update.
    /// </summary>
    public void SetFadedIn()
    {
        if (targetIsSprite) fadeSprite.color = fadedInColor;
        else textObject.color = fadedInColor;

        previousState = STATE.STATE_FADE_IN;
    }

    public void SetFadedOut()
    {
        if (targetIsSprite) fadeSprite.color = fadedOutColor;
        else textObject.color = fadedOutColor;

        previousState = STATE.STATE_FADE_OUT;
    }



    // Update is called once per frame
	void Update ()
    {
        int finished;

        // Inspector toggles are handled before the state switch, so the requested fade starts
        // sampling this same frame; if both are set, FadeOut runs last and wins.
        if(DEBUG_FADE_IN_REQUEST)
        {
            DEBUG_FADE_IN_REQUEST = false;
            FadeIn(false);
        }
        if (DEBUG_FADE_OUT_REQUEST)
        {
            DEBUG_FADE_OUT_REQUEST = false;
            FadeOut(false);
        }

        // STATE_IDLE leaves the color as last written; the interpolator is advanced only while a
        // fade is active.
        switch(currentState)
        {
            case STATE.STATE_IDLE       : break;

            case STATE.STATE_FADE_IN    :
                                          {

                                                finished = interpolator.process();

                                                if (!lerpRgb)
                                                {
                                                    // Alpha-only blend that keeps the RGB of
                                                    // fadedInColor; with the default colors and an
                                                    // interpolation value of 0.25, alpha becomes 0.25.
                                                    if (targetIsSprite) fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentInterpolationValue)); // only interpolate alpha
                                                    else textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentInterpolationValue));
                                                }
                                                else
                                                {
                                                    // Blends every channel from fadedOutColor toward
                                                    // fadedInColor, so the fade can change tint as well
                                                    // as opacity.
                                                    if (targetIsSprite) fadeSprite.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentInterpolationValue),  // lerp all channels
                                                                                                     Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentInterpolationValue), 
                                                                                                     Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentInterpolationValue), 
                                                                                                     Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentInterpolationValue));
                                                    else textObject.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentInterpolationValue), // lerp all channels
                                                                                      Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentInterpolationValue),
                                                                                      Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentInterpolationValue),
                                                                                      Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentInterpolationValue));
                                                }
                                                


                                                // Completion is signalled by process returning 1;
                                                // the color written above already holds this frame's
                                                // final sample.
                                                if (finished == 1)
                                                {
                                                    switch(style)
                                                    {
                                                        case STYLE.STYLE_DEFAULT    :   previousState = currentState;
                                                                                        currentState = STATE.STATE_IDLE;
                                                                                        break;

                                                        // FadeOut without bypass resets loopCount on every
                                                        // turn, which STYLE_LOOP never reads; the object
                                                        // keeps alternating until the style or state is
                                                        // changed.
                                                        case STYLE.STYLE_LOOP       :   FadeOut();                                                        
                                                                                        break;

                                                        // Trace after FadeIn(): the count starts at 0, this
                                                        // fade in ends at 1 and turns into FadeOut(true),
                                                        // that fade out ends at 2 and stops at idle, so the
                                                        // object finishes faded out after one round trip.
                                                        case STYLE.STYLE_LOOP_ONCE  :    loopCount++;
                                                                                         if (loopCount > 1)
                                                                                         {
                                                                                             currentState = STATE.STATE_IDLE;
                                                                                         }
                                                                                         else
                                                                                         {    
                                                                                             FadeOut(true);
                                                                                         }

                                                                                        break;
                                                    }

                                                    
                                                }

                                          }
                                          break;

            case STATE.STATE_FADE_OUT   : {
                                          
                                              finished = interpolator.process();

                                              if (!lerpRgb)
                                              {
                                                  // Mirror of the fade in: alpha runs from
                                                  // fadedInColor toward fadedOutColor, so with the
                                                  // default colors an interpolation value of 0.25
                                                  // gives alpha 0.75.
                                                  if (targetIsSprite) fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentInterpolationValue)); // only interpolate alpha
                                                  else textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentInterpolationValue));
                                              }
                                              else
                                              {
                                                  if (targetIsSprite) fadeSprite.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentInterpolationValue), // lerp all channels
                                                                                                   Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentInterpolationValue),
                                                                                                   Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentInterpolationValue),
                                                                                                   Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentInterpolationValue));
                                                  else textObject.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentInterpolationValue), // lerp all channels
                                                                                    Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentInterpolationValue),
                                                                                    Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentInterpolationValue),
                                                                                    Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentInterpolationValue));
                                              }



                                              if (finished == 1)
                                              {
                                                      switch(style)
                                                      {
                                                          case STYLE.STYLE_DEFAULT  :   previousState = currentState;
                                                                                        currentState = STATE.STATE_IDLE;
                                                                                        break;

                                                          case STYLE.STYLE_LOOP     :    FadeIn();                                                        
                                                                                        break;

                                                          // Starting from FadeOut(), this branch produces out,
                                                          // then in, and ends faded in at idle with loopCount
                                                          // 2.
                                                          case STYLE.STYLE_LOOP_ONCE:    loopCount++;
                                                                                         if (loopCount > 1)
                                                                                         {
                                                                                             currentState = STATE.STATE_IDLE;
                                                                                         }
                                                                                         else
                                                                                         {    
                                                                                             FadeIn(true);
                                                                                         }

                                                                                        break;
                                                      }

                                                  }

                                          }
                                          break;
        
        
        }
	
	}

    public bool IsIdle()
    {
        // A STYLE_LOOP fader is reported busy regardless of currentState, including one that
        // starts at STATE_IDLE and was never told to fade.
        if (style == STYLE.STYLE_LOOP) return false;

        return currentState == STATE.STATE_IDLE;
    }



    /// <summary>
    /// Forwards the new duration to the existing interpolator; the interpolationTime field keeps
    /// its old value.
    /// </summary>
    public void UpdateInterpolationTime(float t)
    {
        interpolator.updateParameters(t);
    }



    /// <summary>
    /// Unity stores serialized enum fields by their underlying number, so reordering these members
    /// changes what saved initialState and currentState values mean.
    /// </summary>
    public enum STATE
    {
        STATE_FADE_IN,
        STATE_IDLE,
        STATE_FADE_OUT
    }

    public enum STYLE
    {
        STYLE_DEFAULT,
        STYLE_LOOP,
        STYLE_LOOP_ONCE
    }

    /// <summary>
    /// Inspector toggles that Update consumes and clears, calling FadeOut or FadeIn with the loop
    /// count reset.
    /// </summary>
    public bool DEBUG_FADE_OUT_REQUEST;
    public bool DEBUG_FADE_IN_REQUEST;
}
