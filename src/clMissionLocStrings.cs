//---------------------------------------------------------
using UnityEngine;

//------------------------------------------------
public class clMissionLocStrings
{
    /*
    //---------- INDEX ENGLISH - SPANISH - FRENCH - GERMAN - ITALIAN - CHINESE -------------- 
    */
    // --- Interface ---
    public static string[] cMSTR_MISSION_COMPLETED = new string[] { 
        "Mission Completed!" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// Every array here keeps the same six-language order shown in the header. The language index
    /// chooses the entry, so an array with fewer entries fails for later languages.
    /// </summary>
    public static string[] cMSTR_UPPERCASE_MISSIONS = new string[] { 
        "MISSIONS" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };

    // --- Mission names ---
    public static string[] cMSTR_COLLECT_100_CURRENCY = new string[] { 
        "collect 100 coins" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_500_CURRENCY = new string[] { 
        "collect 500 coins" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_2500_CURRENCY = new string[] { 
        "collect 2500 coins" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_5000_CURRENCY = new string[] { 
        "collect 5000 coins" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// "In one run" entries describe per-run counts. Their progress is cleared between runs when
    /// the mission is not over-time.
    /// </summary>
    public static string[] cMSTR_COLLECT_15_COINS_1_RUN = new string[] { 
        "collect 15 coins in one run" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_50_COINS_1_RUN = new string[] { 
        "collect 50 coins in one run" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_100_COINS_1_RUN = new string[] { 
        "collect 100 coins in one run" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_1_ROAD_WEAPON = new string[] { 
        "collect one road weapon" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_10_ROAD_WEAPONS = new string[] { 
        "collect 10 road weapons" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_50_ROAD_WEAPONS = new string[] { 
        "collect 50 road weapons" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// The SCORE names are kept, but the displayed English text speaks of metres run.
    /// </summary>
    public static string[] cMSTR_SCORE_100_POINTS = new string[] { 
        "run 100m" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_SCORE_150_POINTS = new string[] { 
        "run 150m" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_SCORE_200_POINTS = new string[] { 
        "run 200m" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_SCORE_300_POINTS = new string[] { 
        "run 300m" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// Repeated-run entries combine a distance with a count of runs.
    /// </summary>
    public static string[] cMSTR_SCORE_150_POINTS_5_TIMES = new string[] { 
        "run 150m 5 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_SCORE_300_POINTS_3_TIMES = new string[] { 
        "run 300m 3 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// These entries count completed missions, which is what the event 3 re-broadcast in
    /// clMissionSystem reports.
    /// </summary>
    public static string[] cMSTR_COMPLETE_10_CHALLENGES = new string[] { 
        "complete 10 missions" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COMPLETE_25_CHALLENGES = new string[] { 
        "complete 25 missions" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COMPLETE_ALL_CHALLENGES = new string[] { 
        "complete all missions" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// UNLOCK names are kept, but the English text speaks of buying weapons.
    /// </summary>
    public static string[] cMSTR_UNLOCK_1_CHARS = new string[] { 
        "buy a weapon" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_UNLOCK_3_CHARS = new string[] { 
        "buy 3 weapons" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_UNLOCK_ALL_CHARS = new string[] { 
        "buy all weapons" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// DEATH entries count the ways the player can be caught or killed.
    /// </summary>
    public static string[] cMSTR_DEATH_ZOMBIE_50_TIMES = new string[] { 
        "50 zombie bites" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_DEATH_BIG_ZOMBIE_30_TIMES = new string[] { 
        "30 big zombie bites" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_DEATH_30_MINES = new string[] { 
        "trigger 30 land mines" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_DEATH_SPOOL_15_TIMES = new string[] { 
        "15 flaming spool deaths" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_DEATH_ZOMBIE_1000 = new string[] { 
        "turn into a zombie 1000 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_KILL_100_ZOMBIES = new string[] { 
        "kill 100 zombies" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_KILL_50_BIG_ZOMBIES = new string[] { 
        "kill 50 big zombies" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_EXPLODE_100_RED_BARRELS = new string[] { 
        "explode red 100 barrels" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_KILL_1000_ZOMBIES = new string[] { 
        "kill 1000 zombies" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_SLAM_INTO_40_BARRELS = new string[] { 
        "slam into 40 barrels" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_FIRE_1000_PISTOL = new string[] { 
        "1000 pistol shots" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_200_RPG = new string[] { 
        "200 RPG rockets" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_2000_MINIGUN = new string[] { 
        "2000 Minigun shots" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_600_SHOTGUN = new string[] { 
        "600 Shotgun shells" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_750_RIFLE = new string[] { 
        "750 rifle shots" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_SHARE_SCORE_WITH_FRIEND = new string[] { 
        "share your score with a friend" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_PLAY_10_TIMES = new string[] { 
        "play 10 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_PLAY_50_TIMES = new string[] { 
        "play 50 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_PLAY_100_TIMES = new string[] { 
        "play 100 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_PLAY_400_TIMES = new string[] { 
        "play 400 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    /// <summary>
    /// The English text writes the number with a dot as a thousands separator.
    /// </summary>
    public static string[] cMSTR_PLAY_1000_TIMES = new string[] { 
        "play 1.000 times" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_AIRSTRIKE_10 = new string[] { 
        "10 Air Strikes" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_AIRSTRIKE_50 = new string[] { 
        "50 Air Strikes" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_AIRSTRIKE_150 = new string[] { 
        "150 Air Strikes" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_5_GIFTS = new string[] { 
        "collect 5 gifts" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_COLLECT_20_GIFTS = new string[] { 
        "collect 20 gifts" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_ZOMBIE_DASH_30 = new string[] { 
        "dash through 30 zombies" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_ZOMBIE_DASH_150 = new string[] { 
        "dash through 150 zombies" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_ZOMBIE_BOSS_KILL_1 = new string[] { 
        "defeat 1 zombie boss" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_ZOMBIE_BOSS_KILL_10 = new string[] { 
        "defeat 10 zombie bosses" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    public static string[] cMSTR_ZOMBIE_BOSS_KILL_50 = new string[] { 
        "defeat 50 zombie bosses" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
    
    /// <summary>
    /// Keeps the same six-entry shape as the arrays above.
    /// </summary>
    public static string[] cMSTR_XXX = new string[] { 
        "" 
        , "" // SPANISH
        , "" // FRENCH
        , "" // GERMAN
        , "" // ITALIAN
        , "" // CHINESE
    };
}
