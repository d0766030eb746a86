/// <summary>
/// Damage sources passed to NotifyTakeDamage: the player touching (0), a bullet (1), a temporary
/// weapon (2).
/// </summary>
public class clNotificationMessages
{
    public const int cPILOT_DAMAGE_SOURCE_BALL = 0;
    public const int cPILOT_DAMAGE_SOURCE_WEAPON = 1;
    public const int cPILOT_DAMAGE_SOURCE_TEMPORARY_WEAPON = 2;
}
