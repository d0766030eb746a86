using UnityEngine;

/// <summary>
/// Pops this object up to scaledInFactor times the scale it woke with (ScaleIn) and back to that
/// scale (ScaleOut), on unscaled time so that it also moves while the game is paused.
/// </summary>
public class clMenuScaler : MonoBehaviour
{

    public float scaledInFactor = 1.3f;

    // Each frame closes this times the frame time of the remaining gap (a sixth at 60 fps).
    private const float cSPEED = 10.0f;

    private Vector3 baseScale;
    private float currentFactor = 1.0f;
    private float targetFactor = 1.0f;

    void Awake()
    {
        baseScale = transform.localScale;
    }

    /// <summary>
    /// snap sets the scale at once instead of animating to it.
    /// </summary>
    public void ScaleIn(bool snap)
    {
        ScaleTo(scaledInFactor, snap);
    }

    public void ScaleOut(bool snap)
    {
        ScaleTo(1.0f, snap);
    }

    public void SetScaledOut()
    {
        ScaleTo(1.0f, true);
    }

    private void ScaleTo(float factor, bool snap)
    {
        targetFactor = factor;
        if (snap)
        {
            currentFactor = factor;
            transform.localScale = baseScale * currentFactor;
        }
    }

    void Update()
    {
        if (currentFactor == targetFactor) return;

        currentFactor = Mathf.Lerp(currentFactor, targetFactor, cSPEED * Time.unscaledDeltaTime);
        if (Mathf.Abs(currentFactor - targetFactor) < 0.001f) currentFactor = targetFactor;

        transform.localScale = baseScale * currentFactor;
    }
}
