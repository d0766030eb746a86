//------------------------------------------------
public class clEnemyList
{
    /// <summary>
    /// Each enemy type is the game element id itself, so both numberings always agree.
    /// </summary>
    public const int cENEMY_TYPE_BALL       = clGameDefs.cGAME_ELEMENT_BALL;
    public const int cENEMY_TYPE_PARTICLES  = clGameDefs.cGAME_ELEMENT_PARTICLE;
}
