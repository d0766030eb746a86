//clMissionDefs.cs
//Define the various mission types and their parameters
//and also the profile data structure

public class clMissionDefs 
{
    /// <summary>
    /// Caps how many definitions the table may hold, apart from the per-profile status arrays. The
    /// table holds 53 entries, so MISSION_COUNT stays under this cap. Nothing in this class
    /// compares the table length against the cap, so growing the table past it goes unnoticed here.
    /// </summary>
    public const int cMISSION_ABSOLUTE_MAX_COUNT = 100;//max available missions (not on profile!)

    /// <summary>
    /// Class codes are plain ints starting at 0. Every entry in missionDefinitions passes
    /// MISSION_CLASS_A, so 0 is the only class a definition carries.
    /// </summary>
    public const int MISSION_CLASS_A = 0; // Available for new games by default
    /// <summary>
    /// Equals the number of class codes above, which start at 0 and run without gaps. A new class
    /// code takes the current value of this count, and the count then rises by one, so loops of the
    /// form i &lt; MISSION_CLASS_COUNT still cover every class.
    /// </summary>
    public const int MISSION_CLASS_COUNT = 1;//number of above mission classes

    /// <summary>
    /// Stored in stMissionDefinition.rewardType. Every table entry passes this coin type together
    /// with a rewardAmount of 200.
    /// </summary>
    public const int MISSION_REWARD_TYPE_COINS  = 0;//reward in game coins
    public const int MISSION_REWARD_TYPE_NOTIFICATION_CENTER_MSG = 1;//reward sends out a notification center message

    /// <summary>
    /// Has the same value as the literal 200 written into each table entry's rewardAmount. The
    /// entries pass the literal rather than this constant, so changing it leaves their rewards as
    /// they are.
    /// </summary>
    public const int REWARD_LV_1 = 200;

    //Mission parameters
    public struct stMissionDefinition
    {
        /// <summary>
        /// A positional constructor that copies each argument into the field of the same name. The
        /// table relies only on argument order, so reordering parameters would silently swap values
        /// between fields of the same type, such as targetAmount, targetSubType, minimumRange and
        /// maximumRange. Before C# 11 a struct constructor must assign every field, so a new field
        /// needs both a parameter or default here and an assignment.
        /// </summary>
        public stMissionDefinition (int missionClass,
                                    string[] missionDesc,
                                    int missionEvent,
                                    bool overTime,
                                    bool displayRemaining,
                                    string remainingSuffix,
                                    int targetAmount,
                                    int targetSubType,
                                    int minimumRange,
                                    int maximumRange,
                                    int rewardType,
                                    int rewardAmount,
                                    int specialGameItemRequest,
                                    EvalFunction evaluateConditionsCallBack,
                                    bool requireImmediateEvaluation,
                                    string notificationCenterMessage)
        {
            this.missionClass=missionClass;
            // Assigning an array stores its reference, so the definition and the
            // clMissionLocStrings field it came from share one string array rather than holding
            // separate copies.
            this.missionDesc=missionDesc;
            // Takes one of the MISSION_EVENT_* codes. The table can use those codes although they
            // are declared after it, because const values are resolved at compile time, not in
            // initialization order.
            this.missionEvent=missionEvent;
            // In the table, overTime is false only for the three per-run coin entries, the four
            // single-score entries and the share entry; every other entry passes true.
            this.overTime=overTime;//specifies a 'time until expire' for some quests. Only done event should count
            // Every table entry passes false for displayRemaining and string.Empty for
            // remainingSuffix.
            this.displayRemaining=displayRemaining;
            this.remainingSuffix=remainingSuffix;
            // The count each entry asks for, e.g. 2500 for the 2500-currency entry. For the score
            // entries it is the number of qualifying scores instead: 1 for the single-score
            // entries, 5 and 3 for the repeated ones. Their point threshold is carried in
            // minimumRange.
            this.targetAmount=targetAmount;

            // Holds a clEnemyFactory constant for the death-by-hazard and kill entries and a
            // clWeapon ID for the fire-weapon entries. All other entries pass 0. The same enemy
            // constant can appear in several entries at different targets, e.g. one constant with
            // 50 and 1000.
            this.targetSubType=targetSubType;

            // Only the score entries set a threshold here. For example,
            // cMSTR_SCORE_300_POINTS_3_TIMES passes minimumRange 300 with targetAmount 3, while
            // cMSTR_SCORE_300_POINTS passes 300 with 1. Every entry, including the score entries,
            // passes 0 for maximumRange, and every non-score entry passes 0 for both bounds.
            this.minimumRange=minimumRange;
            this.maximumRange=maximumRange;

            // rewardType takes a MISSION_REWARD_TYPE_* code and rewardAmount the quantity that
            // goes with it.
            this.rewardType=rewardType;
            this.rewardAmount=rewardAmount;
            // Most table entries pass -1 here. The three road-weapon collection entries and four
            // of the five fire-weapon entries pass 0, and the minigun entry passes 28.
            this.specialGameItemRequest=specialGameItemRequest;

            // Stores the method group passed in. The table uses four callbacks, each tied to one
            // layout of fields. MCB_Execute_X_Times goes with the plain count entries,
            // MCB_Execute_X_Times_ValueOverMinimum with the score entries and their minimumRange.
            // MCB_Execute_X_Times_Subtype goes with the enemy-constant entries, and
            // MCB_Execute_X_Times_With_Weapon with the weapon-ID entries.
            this.evaluateConditionsCallBack=evaluateConditionsCallBack;

            // The table passes true for the challenge, unlock, fire-weapon, share and gift
            // entries, and false for all others.
            this.requireImmediateEvaluation=requireImmediateEvaluation;

            // Every table entry passes string.Empty here.
            this.notificationCenterMessage=notificationCenterMessage;
        }
        /// <summary>
        /// The code is a plain int, not an enum, so any int compiles in this field. A definition
        /// left at default(stMissionDefinition) has class 0, null arrays, strings and callback, and
        /// false flags.
        /// </summary>
        public int missionClass;
        /// <summary>
        /// stMissionDefinition is a struct, so copying a definition copies this array reference.
        /// The copy and the table entry still point at the same strings.
        /// </summary>
        public string[] missionDesc;
        /// <summary>
        /// Holds a MISSION_EVENT_* value from 0 to 14. Several entries share one code, e.g. all
        /// five play-count entries use MISSION_EVENT_PLAY_GAME with targets 10, 50, 100, 400 and
        /// 1000.
        /// </summary>
        public int missionEvent;
        
        //timed missions - if the mission is expired, any attempt to advance
        //or complete it will fail
        public bool overTime;
        //in case of overTime, will we display the reamining time/space at the hud level
        public bool displayRemaining;
        //suffix for the remaining indicator
        public string remainingSuffix;
        //generic required amount
        public int targetAmount;
        //a specific currency item, collectable or challenge Id
        public int targetSubType;
        //range special rules e.g. only add to count the values between 2-10 (scoring missions)
        //use minimumRange=-1 to prevent
        public int minimumRange;
        //use maximumRange=-1 to prevent
        public int maximumRange;
        //reward type
        public int rewardType;
        //reward amount
        public int rewardAmount;
        //request that the player had any items on before the mission started (e.g. uses weapons)
        //use specialGameItemRequest=-1 to prevent
        public int specialGameItemRequest;
        /// <summary>
        /// Each table entry converts a clMissionCallbacks method group to this delegate type. A
        /// method whose signature differs from EvalFunction therefore fails to compile rather than
        /// failing at run time.
        /// </summary>
        public EvalFunction evaluateConditionsCallBack;
        /// <summary>
        /// A definition not built through the constructor has this flag false and
        /// evaluateConditionsCallBack null. Invoking the callback on such a definition throws a
        /// NullReferenceException.
        /// </summary>
        public bool requireImmediateEvaluation;
        /// <summary>
        /// Typed string, so a definition not built through the constructor holds null here rather
        /// than string.Empty.
        /// </summary>
        public string notificationCenterMessage;
    }

    /// <summary>
    /// Built once by the type initializer. An entry's array index is its position in this list, so
    /// inserting or reordering entries shifts the index of every later entry. Elements are structs:
    /// missionDefinitions[i].targetAmount = x changes the stored entry, while copying an entry to a
    /// local and editing that local leaves the table untouched. The field is public and not
    /// readonly, so the whole array can also be replaced at run time.
    /// </summary>
    public static stMissionDefinition[] missionDefinitions = new stMissionDefinition[]
    {
        //series 1 (setting the bar in terms of functionality)
        //currency cases
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_100_CURRENCY,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    true,
                                    false, string.Empty,
                                    100,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_500_CURRENCY,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    true,
                                    false, string.Empty,
                                    500,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_2500_CURRENCY,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    true,
                                    false, string.Empty,
                                    2500,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_5000_CURRENCY,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    true,
                                    false, string.Empty,
                                    5000,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        //coin in a run cases
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_15_COINS_1_RUN,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    false,
                                    false, string.Empty,
                                    15,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_50_COINS_1_RUN,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    false,
                                    false, string.Empty,
                                    50,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_100_COINS_1_RUN,
                                    MISSION_EVENT_GOT_CURRENCY,
                                    false,
                                    false, string.Empty,
                                    100,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        //get weapons cases
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_1_ROAD_WEAPON,
                                    MISSION_EVENT_GOT_COLLECTABLE,
                                    true,
                                    false, string.Empty,
                                    1,
                                    0,//type (in this case 'weapons')
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_10_ROAD_WEAPONS,
                                    MISSION_EVENT_GOT_COLLECTABLE,
                                    true,
                                    false, string.Empty,
                                    10,
                                    0,//type (in this case 'weapons')
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_50_ROAD_WEAPONS,
                                    MISSION_EVENT_GOT_COLLECTABLE,
                                    true,
                                    false, string.Empty,
                                    50,
                                    0,//type (in this case 'weapons')
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        //scoring cases
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SCORE_100_POINTS,
                                    MISSION_EVENT_SCORE,
                                    false,
						            false, string.Empty,
                                    1,
                                    0,//not relevant
                                    100, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SCORE_150_POINTS,
                                    MISSION_EVENT_SCORE,
                                    false,
						            false, string.Empty,
                                    1,
                                    0,//not relevant
                                    150, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SCORE_200_POINTS,
                                    MISSION_EVENT_SCORE,
                                    false,
						            false, string.Empty,
                                    1,
                                    0,//not relevant
                                    200, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SCORE_300_POINTS,
                                    MISSION_EVENT_SCORE,
                                    false,
						            false, string.Empty,
						            1,
                                    0,//not relevant
                                    300, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SCORE_150_POINTS_5_TIMES,
                                    MISSION_EVENT_SCORE,
                                    true,
                                    false, string.Empty,
                                    5,
                                    0,//not relevant
                                    150, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SCORE_300_POINTS_3_TIMES,
                                    MISSION_EVENT_SCORE,
                                    true,
                                    false, string.Empty,
                                    3,
                                    0,//not relevant
                                    300, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum, false,
                                    string.Empty),

        //complete challenges
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COMPLETE_10_CHALLENGES,
                                    MISSION_EVENT_CHALLENGE_COMPLETED,
                                    true,
                                    false, string.Empty,
                                    10,
                                    0,//type (all challenges)
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COMPLETE_25_CHALLENGES,
                                    MISSION_EVENT_CHALLENGE_COMPLETED,
                                    true,
                                    false, string.Empty,
                                    25,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COMPLETE_ALL_CHALLENGES,
                                    MISSION_EVENT_CHALLENGE_COMPLETED,
                                    true,
                                    false, string.Empty,
                                    52,
                                    0,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        //unlock challenges
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_UNLOCK_1_CHARS,
                                    MISSION_EVENT_BUY_WEAPON,
                                    true,
                                    false, string.Empty,
                                    1,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_UNLOCK_3_CHARS,
                                    MISSION_EVENT_BUY_WEAPON,
                                    true,
                                    false, string.Empty,
                                    3,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_UNLOCK_ALL_CHARS,
                                    MISSION_EVENT_BUY_WEAPON,
                                    true,
                                    false, string.Empty,
                                    8,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),
        //hazards
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_DEATH_ZOMBIE_50_TIMES,
                                    MISSION_EVENT_DEATH_BY_HAZARD,
                                    true,
                                    false, string.Empty,
                                    50,
                                    clEnemyFactory.cENEMY_A,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_DEATH_BIG_ZOMBIE_30_TIMES,
                                    MISSION_EVENT_DEATH_BY_HAZARD,
                                    true,
                                    false, string.Empty,
                                    30,
                                    clEnemyFactory.cENEMY_E,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_DEATH_30_MINES,
                                    MISSION_EVENT_DEATH_BY_HAZARD,
                                    true,
                                    false, string.Empty,
                                    30,
                                    clEnemyFactory.cENEMY_D,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_DEATH_SPOOL_15_TIMES,
                                    MISSION_EVENT_DEATH_BY_HAZARD,
                                    true,
                                    false, string.Empty,
                                    15,
                                    clEnemyFactory.cENEMY_F,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_DEATH_ZOMBIE_1000,
                                    MISSION_EVENT_DEATH_BY_HAZARD,
                                    true,
                                    false, string.Empty,
                                    1000,
                                    clEnemyFactory.cENEMY_A,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        //kills
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_KILL_100_ZOMBIES,
                                    MISSION_EVENT_KILL_HAZARD,
                                    true,
                                    false, string.Empty,
                                    100,
                                    clEnemyFactory.cENEMY_A,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_KILL_50_BIG_ZOMBIES,
                                    MISSION_EVENT_KILL_HAZARD,
                                    true,
                                    false, string.Empty,
                                    50,
                                    clEnemyFactory.cENEMY_E,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_EXPLODE_100_RED_BARRELS,
                                    MISSION_EVENT_KILL_HAZARD,
                                    true,
                                    false, string.Empty,
                                    100,
                                    clEnemyFactory.cENEMY_C,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_KILL_1000_ZOMBIES,
                                    MISSION_EVENT_KILL_HAZARD,
                                    true,
                                    false, string.Empty,
                                    1000,
                                    clEnemyFactory.cENEMY_A,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times_Subtype, false,
                                    string.Empty),

        //MISSION_EVENT_SLAM_BARRELS
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SLAM_INTO_40_BARRELS,
                                    MISSION_EVENT_SLAM_BARRELS,
                                    true,
                                    false, string.Empty,
                                    40,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        //weapons
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_FIRE_1000_PISTOL,
                                    MISSION_EVENT_FIRE_WEAPON,
                                    true,
                                    false,string.Empty,
                                    1000,
                                    clWeapon.cWEAPON_ID_PISTOL,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times_With_Weapon, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_200_RPG,
                                    MISSION_EVENT_FIRE_WEAPON,
                                    true,
                                    false, string.Empty,
                                    200,
                                    clWeapon.cWEAPON_ID_RPG,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times_With_Weapon, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_2000_MINIGUN,
                                    MISSION_EVENT_FIRE_WEAPON,
                                    true,
                                    false, string.Empty,
                                    2000,
                                    clWeapon.cWEAPON_ID_MINIGUN,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    //This weapon is harder to get, we send a specific request to the
                                    //missions queue. Only a failed wpn buy attempt or a spawn will
                                    //bypas the request
                                    28,
                                    clMissionCallbacks.MCB_Execute_X_Times_With_Weapon, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_600_SHOTGUN,
                                    MISSION_EVENT_FIRE_WEAPON,
                                    true,
                                    false, string.Empty,
                                    600,
                                    clWeapon.cWEAPON_ID_SHOTGUN,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times_With_Weapon, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_750_RIFLE,
                                    MISSION_EVENT_FIRE_WEAPON,
                                    true,
                                    false, string.Empty,
                                    750,
                                    clWeapon.cWEAPON_ID_RIFLE,
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    0,
                                    clMissionCallbacks.MCB_Execute_X_Times_With_Weapon, true,
                                    string.Empty),

        //share
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_SHARE_SCORE_WITH_FRIEND,
                                    MISSION_EVENT_SHARE_SCORE,
                                    false,
						            false, string.Empty,
                                    1,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        //runs 
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_PLAY_10_TIMES,
                                    MISSION_EVENT_PLAY_GAME,
                                    true,
                                    false, string.Empty,
                                    10,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_PLAY_50_TIMES,
                                    MISSION_EVENT_PLAY_GAME,
                                    true,
                                    false, string.Empty,
                                    50,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_PLAY_100_TIMES,
                                    MISSION_EVENT_PLAY_GAME,
                                    true,
                                    false, string.Empty,
                                    100,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_PLAY_400_TIMES,
                                    MISSION_EVENT_PLAY_GAME,
                                    true,
                                    false, string.Empty,
                                    400,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_PLAY_1000_TIMES,
                                    MISSION_EVENT_PLAY_GAME,
                                    true,
                                    false, string.Empty,
                                    1000,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        //airstrike
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_AIRSTRIKE_10,
                                    MISSION_EVENT_AIR_STRIKE,
                                    true,
                                    false, string.Empty,
                                    10,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_AIRSTRIKE_50,
                                    MISSION_EVENT_AIR_STRIKE,
                                    true,
                                    false, string.Empty,
                                    50,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_AIRSTRIKE_150,
                                    MISSION_EVENT_AIR_STRIKE,
                                    true,
                                    false, string.Empty,
                                    150,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),

        //gifts
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_5_GIFTS,
                                    MISSION_EVENT_COLLECT_A_GIFT,
                                    true,
                                    false, string.Empty,
                                    5,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_COLLECT_20_GIFTS,
                                    MISSION_EVENT_COLLECT_A_GIFT,
                                    true,
                                    false, string.Empty,
                                    20,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, true,
                                    string.Empty),

        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_ZOMBIE_DASH_30,
                                    MISSION_EVENT_ZOMBIE_DASH,
                                    true,
                                    false, string.Empty,
                                    30,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_ZOMBIE_DASH_150,
                                    MISSION_EVENT_ZOMBIE_DASH,
                                    true,
                                    false, string.Empty,
                                    150,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_ZOMBIE_BOSS_KILL_1,
                                    MISSION_EVENT_BOSS_KILL,
                                    true,
                                    false, string.Empty,
                                    1,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_ZOMBIE_BOSS_KILL_10,
                                    MISSION_EVENT_BOSS_KILL,
                                    true,
                                    false, string.Empty,
                                    10,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),
        new stMissionDefinition (	MISSION_CLASS_A,
                                    clMissionLocStrings.cMSTR_ZOMBIE_BOSS_KILL_50,
                                    MISSION_EVENT_BOSS_KILL,
                                    true,
                                    false, string.Empty,
                                    50,
                                    0,//not relevant
                                    0, 0,
                                    MISSION_REWARD_TYPE_COINS,
                                    200,
                                    -1,
                                    clMissionCallbacks.MCB_Execute_X_Times, false,
                                    string.Empty),
    };

	/// <summary>
	/// Static field initializers run in textual order, so this reads the table after it is built.
	/// Moving it above missionDefinitions would read a null array and throw in the type
	/// initializer. It is a snapshot taken once, 53 for this table: replacing the array later does
	/// not update it, and since it is not readonly it can itself be reassigned.
	/// </summary>
	public static int MISSION_COUNT = missionDefinitions.Length;

    //mission events
    public const int MISSION_EVENT_GOT_CURRENCY                 = 0;
    /// <summary>
    /// Used by the three road-weapon collection entries, targets 1, 10 and 50. Each has
    /// targetSubType 0 and specialGameItemRequest 0.
    /// </summary>
    public const int MISSION_EVENT_GOT_COLLECTABLE              = 1;
    /// <summary>
    /// Used by the six score entries, each with the ValueOverMinimum callback and its threshold in
    /// minimumRange rather than in targetAmount.
    /// </summary>
    public const int MISSION_EVENT_SCORE                        = 2;
    /// <summary>
    /// Used by three entries, targets 10, 25 and 52, each with requireImmediateEvaluation true.
    /// </summary>
    public const int MISSION_EVENT_CHALLENGE_COMPLETED          = 3;
    /// <summary>
    /// Used by the five death entries, which name the enemy constant in targetSubType and use the
    /// Subtype callback.
    /// </summary>
    public const int MISSION_EVENT_DEATH_BY_HAZARD              = 4;
    /// <summary>
    /// Used by the five fire-weapon entries, each with a clWeapon ID as targetSubType, the
    /// With_Weapon callback and immediate evaluation.
    /// </summary>
    public const int MISSION_EVENT_FIRE_WEAPON                  = 5;
    /// <summary>
    /// Used by a single entry with targetAmount 1 and overTime false.
    /// </summary>
    public const int MISSION_EVENT_SHARE_SCORE                  = 6;
    /// <summary>
    /// Used by two entries, targets 5 and 20, both evaluated immediately.
    /// </summary>
    public const int MISSION_EVENT_COLLECT_A_GIFT               = 7;
    /// <summary>
    /// Used by four entries laid out like the death entries: an enemy constant in targetSubType and
    /// the Subtype callback.
    /// </summary>
    public const int MISSION_EVENT_KILL_HAZARD                  = 8;
    /// <summary>
    /// Used by three entries, targets 10, 50 and 150.
    /// </summary>
    public const int MISSION_EVENT_AIR_STRIKE                   = 9;
    /// <summary>
    /// Used by five entries with targets rising from 10 to 1000.
    /// </summary>
    public const int MISSION_EVENT_PLAY_GAME                    = 10;
    /// <summary>
    /// Used by the three unlock entries, targets 1, 3 and 8.
    /// </summary>
    public const int MISSION_EVENT_BUY_WEAPON                   = 11;
    /// <summary>
    /// Used by a single entry with targetAmount 40.
    /// </summary>
    public const int MISSION_EVENT_SLAM_BARRELS                 = 12;
    /// <summary>
    /// Used by two entries, targets 30 and 150.
    /// </summary>
    public const int MISSION_EVENT_ZOMBIE_DASH                  = 13;
	/// <summary>
	/// The highest event code, used by three entries with targets 1, 10 and 50.
	/// </summary>
	public const int MISSION_EVENT_BOSS_KILL                    = 14;

    /// <summary>
    /// 15 is the highest event code, 14, plus one, which holds because the codes run from 0 without
    /// gaps. A new event should take code 15 and this count become 16. Otherwise anything sized or
    /// bounded by the count leaves the new event out.
    /// </summary>
    public const int KNOWN_MISSION_EVENT_TYPES_COUNT            = 15;

    //results
    public const int MISSION_RESULT_NOT_RELEVANT                = -1;
    /// <summary>
    /// The result codes are three-valued. Keeping -1 outside the 0/1 pair separates an event that
    /// did not apply from one that applied without finishing.
    /// </summary>
    public const int MISSION_RESULT_NOT_COMPLETED               = 0;
    /// <summary>
    /// The only positive result code, so testing for a value above zero and comparing with this
    /// constant give the same answer among the three codes.
    /// </summary>
    public const int MISSION_RESULT_COMPLETED                   = 1;

    /// <summary>
    /// Both suffixes start with a space, so appending one directly to a number string reads
    /// naturally: "12" + STR_LEFT_SUFFIX gives "12 left".
    /// </summary>
    public const string STR_REMAINING_SUFFIX                    = " remaining";
    public const string STR_LEFT_SUFFIX                         = " left";

    /// <summary>
    /// Every callback in the table must match this shape: three ints and a UnityEngine.Object in,
    /// an int out. paramData is typed as a Unity object, so any other data has to be wrapped in one
    /// or be cast back from one. The return value has the same int type as the MISSION_RESULT_*
    /// codes.
    /// </summary>
    public delegate int EvalFunction (int eventName, int paramCount, UnityEngine.Object paramData, int missionSystemSlotID);//(E) eventName, (U) paramCount, paramData, missionSystemSlotID

    //the mission record structure
    public struct stMissionData
    {
        /// <summary>
        /// Every field is an int, so default(stMissionData) and each element of a new stMissionData
        /// array start with all fields 0, including slotActive and missionID.
        /// </summary>
        public int slotActive;
        public int missionID;
        public int missionDone;
        public int missionClass;//mission class
        public int executedAmount;//a step progress meter for missions
        /// <summary>
        /// The in-game and end-of-game display values are separate ints, so each can be set or
        /// cleared without touching the other.
        /// </summary>
        public int displayInGameAchievement;
        public int displayEndGameAchievement;
        public int bufferValue;//a special value added, in case of scoring missions this is the score at the start
    }

    /// <summary>
    /// pVersion travels alongside an array of stMissionStatus. pStatus is a reference: it is null
    /// in default(stMissionProfileData) and must be allocated before indexing, and copying this
    /// struct shares one status array between both copies.
    /// </summary>
    public struct stMissionProfileData
    {
        public int pVersion;//structure version
        /// <summary>
        /// Elements are structs, so pStatus[i].pCompleted = 1 updates the array in place. Writing
        /// var s = pStatus[i]; s.pCompleted = 1; changes only the local copy.
        /// </summary>
        public stMissionStatus[] pStatus;//evaluated mission status
    }

    /// <summary>
    /// Two ints, both 0 in a freshly allocated pStatus array.
    /// </summary>
    public struct stMissionStatus
    {
        public int pCompleted;
        public int pExecutedAmount;
    }
}
