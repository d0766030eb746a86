using UnityEngine;

/// <summary>
/// Full-screen colour fade, driven by calling mFade every frame with the same arguments; a call
/// with other arguments starts a new fade. Nothing is drawn here: the fade is its arguments and the
/// time it has run, and a finished fade to 1 that does not hide leaves the screen covered until
/// the next fade starts.
/// </summary>
public static class clScreenFader
{
    private static bool pStarted;
    private static int pDepth;
    private static Color pColor;
    private static float pFrom;
    private static float pTo;
    private static float pTime;
    private static bool pHideWhenDone;
    private static float pElapsed;

    /// <summary>
    /// Returns true while the fade runs and false once it has finished. Runs on unscaled time.
    /// </summary>
    public static bool mFade(int aDepth, Color aColor, float aFrom, float aTo, float aTime, bool aHideWhenDone)
    {
        if (!pStarted || aDepth != pDepth || aColor.r != pColor.r || aColor.g != pColor.g || aColor.b != pColor.b
            || aColor.a != pColor.a || aFrom != pFrom || aTo != pTo || aTime != pTime || aHideWhenDone != pHideWhenDone)
        {
            pStarted = true;
            pDepth = aDepth;
            pColor = aColor;
            pFrom = aFrom;
            pTo = aTo;
            pTime = aTime;
            pHideWhenDone = aHideWhenDone;
            pElapsed = 0.0f;
        }
        else
        {
            pElapsed += Time.unscaledDeltaTime;
        }

        return pElapsed < pTime;
    }
}
