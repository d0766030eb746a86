//------------------------------------------------
public class clMission
{
    /// <summary>
    /// Using a power-up reports the same mission event as getting a collectable.
    /// </summary>
    public const int cMISSION_ACTION_POWER_UP = clMissionDefs.MISSION_EVENT_GOT_COLLECTABLE;
}
