using UnityEngine;

/// <summary>
/// Static table of difficulty tiers; Levels holds them in order, so a tier's index in that array is
/// its difficulty number.
/// </summary>
public class clLevelDefs
{
	/// <summary>
	/// One difficulty tier. Plain data holder with public fields, so any code holding a reference
	/// can change a tier at runtime for every user of it.
	/// </summary>
	public class clDifficultyDef{
		public float difficultyLevelTimeToLive; //This is the time needed to increase the game difficulty
		public float minTimeToNewEnemy; //This is the minimum time needed to generate new enemies
		public float rangeTimeToNewEnemy; //This is the time interval to generate new enemies
		public int maxEnemyCount; //Sets the maximum of enemies on the level
		public int minEnemyLevelAllowed; //This is the minimum level of enemies allowed 
		public int maxEnemyLevelAllowed; //This is the maximum level of enemies allowed
		public bool allowBoss; //Defines if the(ese) level(s) have Boss enemies
		public float bossTimeInterval; //Sets the time needed to generate a boss
		public int maxBossAppear; //This sets the maximum number of times a boss can be spawned in a round of game
		public float defaultScrollFactor; //This sets the default scroll factor for the corresponding level
		public int waveEnemyCount; //This sets the number of enemies of a wave
		
		/// <summary>
		/// Argument order must match the field order used by the Level tables below; the floats and
		/// ints sit next to each other, so a swapped argument still compiles.
		/// </summary>
		public clDifficultyDef( float difficultyLevelTimeToLive,
								float minTimeToNewEnemy,
								float rangeTimeToNewEnemy,
								int maxEnemyCount,
								int minEnemyLevelAllowed,
								int maxEnemyLevelAllowed,
								bool allowBoss,
								float bossTimeInterval,
								int maxBossAppear,
								float defaultScrollFactor,
								int waveEnemyCount )
		{
			this.difficultyLevelTimeToLive = difficultyLevelTimeToLive;
			this.minTimeToNewEnemy = minTimeToNewEnemy;
			this.rangeTimeToNewEnemy = rangeTimeToNewEnemy;
			this.maxEnemyCount = maxEnemyCount;
			this.minEnemyLevelAllowed = minEnemyLevelAllowed;
			this.maxEnemyLevelAllowed = maxEnemyLevelAllowed;
			this.allowBoss = allowBoss;
			this.bossTimeInterval = bossTimeInterval;
			this.maxBossAppear = maxBossAppear;
			this.defaultScrollFactor = defaultScrollFactor;
			this.waveEnemyCount = waveEnemyCount;
		}
	}
	
	//////////////////////////////////////////////////////////
	public const float cDIFFICULTY_CHANGE_TIME_GAP = 0.0f;
	//////////////////////////////////////////////////////////
	public const float cSTATIC_MOTION_SPEED = 1.000000f;
	/////////////////////////////////////////////////////////
	
	public static clDifficultyDef Level0 = new clDifficultyDef(	6f,	//difficultyLevelTimeToLive,
																0.3f,	//minTimeToNewEnemy,
																1f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																0,	//maxEnemyCount,
																100,	//minEnemyLevelAllowed,
																100,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																1.5f,	//defaultScrollFactor,
																1	//waveEnemyCount
															);
	
	/// <summary>
	/// Level0 spawns nothing: maxEnemyCount is 0 and its enemy level range is 100..100, outside the
	/// 0..1 used by every other tier.
	/// </summary>
	public static clDifficultyDef Level1 = new clDifficultyDef(	8f,	//difficultyLevelTimeToLive,
																2f,	//minTimeToNewEnemy,
																0f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																2,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																1.6f,	//defaultScrollFactor,
																2	//waveEnemyCount
															);

	/// <summary>
	/// Spawn delay here is 0.5 + rand(0, 0.1), so a new enemy comes every 0.5 to 0.6 seconds;
	/// Level1 has a range of 0, giving a fixed 2 second gap.
	/// </summary>
	public static clDifficultyDef Level2 = new clDifficultyDef(	16f,	//difficultyLevelTimeToLive,
																0.5f,	//minTimeToNewEnemy,
																0.1f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																3,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																1.7f,	//defaultScrollFactor
																3	//waveEnemyCount
															);

	/// <summary>
	/// From here to Level7 only maxEnemyCount (4 to 8) and defaultScrollFactor (1.8 to 2.5) change;
	/// timing, enemy levels and wave size stay fixed.
	/// </summary>
	public static clDifficultyDef Level3 = new clDifficultyDef(	16f,	//difficultyLevelTimeToLive,
																0.3f,	//minTimeToNewEnemy,
																0.2f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																4,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																1.8f,	//defaultScrollFactor,
																3	//waveEnemyCount
															);

	public static clDifficultyDef Level4 = new clDifficultyDef(	16f,	//difficultyLevelTimeToLive,
																0.3f,	//minTimeToNewEnemy,
																0.2f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																5,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear
																2f,	//defaultScrollFactor
																3	//waveEnemyCount
															);

	public static clDifficultyDef Level5 = new clDifficultyDef(	16f,	//difficultyLevelTimeToLive,
																0.3f,	//minTimeToNewEnemy,
																0.2f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																6,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																2.1f,	//defaultScrollFactor
																3	//waveEnemyCount
															);

	public static clDifficultyDef Level6 = new clDifficultyDef(	16f,	//difficultyLevelTimeToLive,
																0.3f,	//minTimeToNewEnemy,
																0.2f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																7,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																2.2f,	//defaultScrollFactor
																3	//waveEnemyCount
															);

	public static clDifficultyDef Level7 = new clDifficultyDef(	16f,	//difficultyLevelTimeToLive,
																0.3f,	//minTimeToNewEnemy,
																0.2f,	//rangeTimeToNewEnemy,  minTimeToNewEnemy + rand(0, rangeTimeToNewEnemy)
																8,	//maxEnemyCount,
																0,	//minEnemyLevelAllowed,
																1,	//maxEnemyLevelAllowed,
																false,	//allowBoss,
																0f,	//bossTimeInterval,
																1,	//maxBossAppear,
																2.5f,	//defaultScrollFactor
																3	//waveEnemyCount
															);
	
	/// <summary>
	/// Order decides progression. A new tier must be appended here as well as declared, or it is
	/// never reached by index.
	/// </summary>
	public static clDifficultyDef[] Levels = new clDifficultyDef[]{	Level0,
																	Level1,
																	Level2,
																	Level3,
																	Level4,
																	Level5,
																	Level6,
																	Level7,
																	};
}
