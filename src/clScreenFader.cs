using UnityEngine;

/// <summary>
/// Full-screen colour fade, driven by calling mFade every frame with the same arguments; a call
/// with other arguments starts a new fade. Nothing is drawn here: the fade is its arguments and the
/// time it has run, and a finished fade to 1 that does not hide leaves the screen covered until
/// the next fade starts.
/// </summary>
public static class clScreenFader
{
    /// <summary>
    /// The arguments of the fade under way; null before the first one.
    /// </summary>
    private static object pFade;
    private static float pTime;
    private static float pElapsed;

    /// <summary>
    /// Returns true while the fade runs and false once it has finished. Runs on unscaled time.
    /// </summary>
    public static bool mFade(int aDepth, Color aColor, float aFrom, float aTo, float aTime, bool aHideWhenDone)
    {
        object lFade = (aDepth, aColor, aFrom, aTo, aTime, aHideWhenDone);
        if (!lFade.Equals(pFade))
        {
            pFade = lFade;
            pTime = aTime;
            pElapsed = 0.0f;
        }
        else
        {
            pElapsed += Time.unscaledDeltaTime;
        }

        return pElapsed < pTime;
    }
}
