using UnityEngine;

/// <summary>
/// Moves this object's local position between showingPosition and hiddenPosition with a
/// critically damped spring, on unscaled time so that menus move while the game is paused.
/// </summary>
public class clMenuPositionComponent : MonoBehaviour
{

    public Vector3 showingPosition;
    public Vector3 hiddenPosition;

    // Spring strength in 1/s: the gap closes to a thousandth of a unit in about half a second.
    private const float cOMEGA = 20.0f;
    private const float cNEAR_ENOUGH = 0.1f;
    private const float cAT_REST = 0.001f;

    private Vector3 targetPosition;
    private Vector3 velocity;
    private float delay;
    private bool moving;

    public void SpringToShowingPosition(float delay = 0)
    {
        SpringTo(showingPosition, delay);
    }

    public void SpringToHiddenPosition(float delay = 0)
    {
        SpringTo(hiddenPosition, delay);
    }

    public void SnapToShowingPosition()
    {
        SnapTo(showingPosition);
    }

    public void SnapToHiddenPosition()
    {
        SnapTo(hiddenPosition);
    }

    /// <summary>
    /// Within a tenth of a unit of where it is going (always, when not moving).
    /// </summary>
    public bool IsNearEnough()
    {
        return !moving || Vector3.Distance(transform.localPosition, targetPosition) < cNEAR_ENOUGH;
    }

    /// <summary>
    /// Not waiting on a delay and not moving.
    /// </summary>
    public bool IsIdle()
    {
        return !moving;
    }

    private void SpringTo(Vector3 position, float delay)
    {
        targetPosition = position;
        this.delay = delay;
        moving = true;
    }

    private void SnapTo(Vector3 position)
    {
        targetPosition = position;
        transform.localPosition = position;
        velocity = Vector3.zero;
        delay = 0.0f;
        moving = false;
    }

    void Update()
    {
        if (!moving) return;

        float dt = Time.unscaledDeltaTime;

        if (delay > 0.0f)
        {
            delay -= dt;
            return;
        }

        // Critically damped spring step, stable for any frame time.
        float x = cOMEGA * dt;
        float exp = 1.0f / (1.0f + x + 0.48f * x * x + 0.235f * x * x * x);
        Vector3 change = transform.localPosition - targetPosition;
        Vector3 temp = (velocity + change * cOMEGA) * dt;
        velocity = (velocity - temp * cOMEGA) * exp;
        Vector3 position = targetPosition + (change + temp) * exp;

        if (Vector3.Distance(position, targetPosition) < cAT_REST)
        {
            position = targetPosition;
            velocity = Vector3.zero;
            moving = false;
        }

        transform.localPosition = position;
    }
}
