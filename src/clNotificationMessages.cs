/// <summary>
/// Damage sources passed to NotifyTakeDamage: the player touching (0), a bullet (1), another enemy
/// (2: what clEnemy_F, clEnemy_I and clEnemy_J deal).
/// </summary>
public class clNotificationMessages
{
    public const int cPILOT_DAMAGE_SOURCE_BALL = 0;
    public const int cPILOT_DAMAGE_SOURCE_WEAPON = 1;
    public const int cPILOT_DAMAGE_SOURCE_TEMPORARY_WEAPON = 2;
}
