/*
 * Moves a point from an origin to a destination over a set time along a symmetric arc, and can
 * also report the heading of that motion in degrees. Initialize stores the endpoints, duration and
 * arch height, builds a unit vector perpendicular to the straight path, and resets the timers.
 * Process must then be called once per frame; each call advances the point by Time.deltaTime and
 * adds an arch offset that is zero at both ends and largest at the midpoint. HasLanded turns true
 * on the call that reaches the destination, after which Process does nothing until the next
 * Initialize.
 */
using UnityEngine;

public class clDriveProjectile2D : MonoBehaviour
{
    private Vector2 origin;
    private Vector2 destination;
    private Vector2 currentArchVector;
    /// <summary>
    /// Unit vector perpendicular to the origin-to-destination line, set in Initialize; scaled by
    /// the current arch height it gives currentArchVector, the offset added to the straight-line
    /// point.
    /// </summary>
    private Vector2 archVector;
    private float projectileArch;
    private bool left;
    /// <summary>
    /// Seconds for the whole flight; Initialize replaces zero with 1, so the division in Process is
    /// never by zero.
    /// </summary>
    private float trajectoryTime;
    private float projectileElapsedTime;
    private bool projectileActive;
    private bool eagleHasLanded;
    private bool updateAngle;
    private float debugZCamDist;

    /// <summary>
    /// Radians-to-degrees factor used by CartesianAngle.
    /// </summary>
    private const float _180DivPI = 180.0f / Mathf.PI;

    public Vector2 position;
    public float interpolationValue;
    public float angle;
    public float archInterpolationValue;
    public bool debugShowGizmos;

    /// <summary>
    /// Returns (x, y) turned by 90 degrees: with left set the result is (-y, x), a counterclockwise
    /// turn, otherwise (y, -x). For (1, 0) with left it gives (0, 1). The length is unchanged, so
    /// callers normalize the result themselves.
    /// </summary>
    private Vector2 GetPerpendicular(float x, float y, bool left)
    {
        Vector2 perpendicular;
        perpendicular.x = y;
        perpendicular.y = x;
        if (left)
        {
            perpendicular.x = -perpendicular.x;
        }
        else
        {
            perpendicular.y = -perpendicular.y;
        }
        return perpendicular;
    }

    /// <summary>
    /// Gives the direction of (x, y) in degrees, counterclockwise from the positive x axis, in the
    /// range 0 up to but not including 360, by picking a quadrant and adding its base angle. For
    /// (-1, 1), Atan(1) is 45 and the second-quadrant branch adds 90, giving 135; for (1, -1) the
    /// fourth-quadrant branch gives 45 + 270 = 315. A zero vector, and any vector on the positive x
    /// axis, fall to the final branch and give 0.
    /// </summary>
    private double CartesianAngle(float x, float y)
    {
        double angle;

        if (x > 0.0f && y > 0.0f)
        {
            angle = Mathf.Atan(y / x) * _180DivPI;
        }
        else if (x < 0.0f && y > 0.0f)
        {
            angle = Mathf.Atan(-x / y) * _180DivPI + 90.0d;
        }
        else if (x < 0.0f && y < 0.0f)
        {
            angle = Mathf.Atan(y / x) * _180DivPI + 180.0d;
        }
        else if (x > 0.0f && y < 0.0f)
        {
            angle = Mathf.Atan(-x / y) * _180DivPI + 270.0d;
        }
        else if (x == 0 && y > 0)
        {
            angle = 90.0d;
        }
        else if (x < 0 && y == 0)
        {
            angle = 180.0d;
        }
        else if (x == 0 && y < 0)
        {
            angle = 270.0d;
        }
        else
        {
            angle = 0.0d;
        }

        return angle;
    }

    void Awake()
    {
        projectileElapsedTime = 0f;
        interpolationValue = 0f;
        projectileActive = false;
        eagleHasLanded = false;
    }

    /// <summary>
    /// Treats position, origin and destination as screen coordinates and converts them through the
    /// main camera, using the depth captured in Initialize. Draws the current arch offset, the
    /// straight path, and a sphere of radius 0.5 at each end.
    /// </summary>
    void OnDrawGizmos()
    {
        if (debugShowGizmos)
        {
            // up vector for angle visualization
            Gizmos.DrawLine
            (
                Camera.main.ScreenToWorldPoint(new Vector3(position.x, position.y, debugZCamDist)),
                Camera.main.ScreenToWorldPoint(new Vector3(position.x + currentArchVector.x, position.y + currentArchVector.y, debugZCamDist))
            );

            Gizmos.DrawLine
            (
                Camera.main.ScreenToWorldPoint(new Vector3(destination.x, destination.y, debugZCamDist)),
                Camera.main.ScreenToWorldPoint(new Vector3(origin.x, origin.y, debugZCamDist))
            );

            // sphere in SceneView worldspace
            Gizmos.DrawWireSphere(Camera.main.ScreenToWorldPoint(new Vector3(origin.x, origin.y, debugZCamDist)), 0.5f);
            Gizmos.DrawWireSphere(Camera.main.ScreenToWorldPoint(new Vector3(destination.x, destination.y, debugZCamDist)), 0.5f);
        }
    }

    public void Process()
    {
        // Skips all work until Initialize has run, and again after landing.
        if (projectileActive == false) return;

        projectileElapsedTime += Time.deltaTime;

        // Fraction of the flight completed. It is clamped to 1 so that the point ends exactly on
        // the destination and landing is flagged on this same call.
        interpolationValue = projectileElapsedTime / trajectoryTime;
        if (interpolationValue >= 1.0f)
        {
            interpolationValue = 1.0f;
            eagleHasLanded = true;
        }

        position = Vector2.Lerp(origin, destination, interpolationValue);

        // Maps progress 0..1 to t in -1..1, so 1 - t*t rises from 0 to 1 at the midpoint and falls
        // back to 0. At progress 0.25, t is -0.5 and the arch factor is 0.75.
        float t = interpolationValue * 2.0f - 1.0f;
        archInterpolationValue = -(t*t) + 1.0f;
        float arch = Mathf.Lerp(0.0f, projectileArch, archInterpolationValue);
        currentArchVector.x = archVector.x * arch;
        currentArchVector.y = archVector.y * arch;

        position.x += currentArchVector.x;
        position.y += currentArchVector.y;

        if (updateAngle)
        {
            Vector2 look, aheadPos;
            // Look-ahead step in progress units. Vector2.Lerp and Mathf.Lerp clamp their factor to
            // 0..1, so past progress 0.9 the look-ahead point sits on the destination with no
            // arch.
            float T = 0.1f;
            aheadPos = Vector2.Lerp(origin, destination, interpolationValue + T);

            float t_ = (interpolationValue + T) * 2.0f - 1.0f;
            float archInterpolationValue_ = -(t_ * t_) + 1.0f;
            float arch_ = Mathf.Lerp(0.0f, projectileArch, archInterpolationValue_);
            look.x = archVector.x * arch_;
            look.y = archVector.y * arch_;

            aheadPos.x += look.x;
            aheadPos.y += look.y;

            // Direction from the current position to the look-ahead point.
            float dX = aheadPos.x - position.x;
            float dY = aheadPos.y - position.y;
            // The heading comes from the chord toward a point slightly further along the same
            // curve, which approximates the direction of the arc.
            angle = (float)CartesianAngle(dX, dY);
        }

        // Cleared only after the final position and angle are written, so the landing call still
        // updates every output.
        if (eagleHasLanded)
        {
            projectileActive = false;
        }
    }

    public void Initialize(Vector2 origin_, Vector2 destination_, float arch_, float trajectoryTime_, bool updateAngle_)
    {
        origin = origin_;
        destination = destination_;
        trajectoryTime = trajectoryTime_;
        updateAngle = updateAngle_;

        position = origin_;
        if (trajectoryTime == 0.0f)
        {
            trajectoryTime = 1.0f;
        }

        projectileArch = arch_;
        float x = destination.x - origin.x;
        float y = destination.y - origin.y;

        // The arc always bows to the left of the travel direction. For origin (0,0) and
        // destination (10,0), archVector is (0,1), so a positive arch bulges toward +y.
        left = true;
        archVector = GetPerpendicular(x, y, left);
        archVector = archVector.normalized;

        // The starting heading is the straight-line direction; Process overwrites it only when
        // updateAngle is set.
        angle = (float)CartesianAngle(x, y);

        archInterpolationValue = 0.0f;
        projectileElapsedTime = 0f;
        interpolationValue = 0f;
        projectileActive = true;
        eagleHasLanded = false;

        // The gizmo depth is captured only here, so turning on debugShowGizmos after Initialize
        // leaves debugZCamDist at its previous value.
        if (debugShowGizmos)
        {
            debugZCamDist = Camera.main.ScreenToWorldPoint(new Vector3(origin.x, origin.y, 0.0f)).z;
        }
    }

    /// <summary>
    /// Stays true from the landing call until Initialize or Awake resets it.
    /// </summary>
    public bool HasLanded()
    {
        return eagleHasLanded;
    }
}
