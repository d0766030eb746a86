using UnityEngine;

/// <summary>
/// Runs currentInterpolationValue from startValue to 1 over a time, after a delay, on unscaled
/// time. process() advances it and is called once a frame.
/// </summary>
public class clInterpolator
{
    public float currentInterpolationValue;

    private float time;
    private float delay;
    private float startValue;
    private float elapsedTime;
    private bool running;

    /// <summary>
    /// No delay, from 0, and already running.
    /// </summary>
    public clInterpolator(float time) : this(time, 0.0f, 0.0f, true)
    {
    }

    public clInterpolator(float time, float delay, float startValue, bool autoStart)
    {
        this.time = time;
        this.delay = delay;
        this.startValue = startValue;
        reset();
        if (autoStart) start();
    }

    public void start()
    {
        running = true;
    }

    /// <summary>
    /// Back to startValue and stopped; start() runs it again.
    /// </summary>
    public void reset()
    {
        running = false;
        elapsedTime = 0.0f;
        currentInterpolationValue = startValue;
    }

    /// <summary>
    /// Returns 1 once the interpolation has reached its end (and on every call after), else 0. A
    /// stopped interpolator does not move.
    /// </summary>
    public int process()
    {
        if (!running) return 0;

        elapsedTime += Time.unscaledDeltaTime;
        float t = elapsedTime - delay;

        if (t >= time)
        {
            currentInterpolationValue = 1.0f;
            return 1;
        }

        // During the delay t is negative and the value stays at startValue.
        currentInterpolationValue = Mathf.Lerp(startValue, 1.0f, t / time);
        return 0;
    }

    /// <summary>
    /// Changes the time; the time already run is kept.
    /// </summary>
    public void updateParameters(float time)
    {
        this.time = time;
    }
}
