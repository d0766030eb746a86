/*
 * Holds global static game state: the pause flag, quality, score properties, session flags, player
 * data and localization, along with language codes and indices. mReset clears the score and
 * session flags for a new run. mInitiate saves or loads the language index through the profile
 * manager, which must already exist.
 */
using UnityEngine;

public class clGameData 
{
    public const string cLANGUAGE_CODE_ENGLISH		= "en";
    public const string cLANGUAGE_CODE_PORTUGUES	= "pt";
    public const string cLANGUAGE_CODE_FRENCH		= "fr";
    public const string cLANGUAGE_CODE_CHINESE		= "zh";

    /// <summary>
    /// These are static fields, not constants, and cLANGUAGE_LAST_IDX copies the CN value once at
    /// type initialization. Later changes to cLANGUAGE_IDX_CN do not move it.
    /// </summary>
    public static int cLANGUAGE_IDX_EN = 0;
    public static int cLANGUAGE_IDX_PT = 1;
    public static int cLANGUAGE_IDX_BR = 2;
    public static int cLANGUAGE_IDX_FR = 3;
    public static int cLANGUAGE_IDX_CN = 4;

    public static int cLANGUAGE_LAST_IDX = cLANGUAGE_IDX_CN;

	public struct stFrenzy
	{
		public int pStage;
		public int pCount;
		public bool pMode;

		/// <summary>
		/// Chaining to this () zero-initializes the struct before the fields are assigned.
		/// </summary>
		public stFrenzy (int aStage, int aCount, bool aMode) : this ()
		{
			pStage 	= aStage;
			pCount 	= aCount;
			pMode 	= aMode;
		}
	}

	public struct stProperties
	{
		public int pScore;
		public int pTokens;
		public int pMultiplier;
		public stFrenzy pFrenzy;

		/// <summary>
		/// Copying stFrenzy field by field gives the same result as assigning the struct whole.
		/// </summary>
		public stProperties (int aScore, int aTokens, int aMultiplier, stFrenzy aFrenzy)
		{
			pScore = aScore;
			pTokens = aTokens;
			pMultiplier = aMultiplier;
			pFrenzy.pStage    = aFrenzy.pStage;
			pFrenzy.pCount    = aFrenzy.pCount;
			pFrenzy.pMode     = aFrenzy.pMode;
		}
	}

    public enum enGameQuality
    {
        Null = 0,
        Low,
        Med,
        High
    }

    public enum enGameStart
    {
        Null = 0,
        Tutorial,
        Normal
    }

    public struct stGame
    {
        public enGameStart pStart;
        public bool pRunning;
        public bool pActive;
        public bool pRated;
        public bool pPaused;
    }

    public struct stLocalization
    {
        public string pCountry;
        public string pLanguage;
        public int pLanguageIdx;
    }

    public struct stPlayer
    {
        public float pIdleTime;
        public int pSide;
        public Vector3 pPosition;
        public float pSpeed;
        public int pDirection;
        public bool pPerfectLanding;
    }

    public static bool pPaused = false;
    public static enGameQuality pQuality = enGameQuality.High;
    /// <summary>
    /// Starts with a multiplier of 1, the same values mReset sets.
    /// </summary>
    public static stProperties pProperties = new stProperties(0, 0, 1, new stFrenzy (0, 0, false));
    public static stGame pGame = new stGame();
    public static stPlayer pPlayer = new stPlayer();
    public static stLocalization pLocalization = new stLocalization();




    
    /// <summary>
    /// Replacing pGame with a new struct resets pStart to Null and the other flags to false, then
    /// sets only pActive. pPlayer and pLocalization are left untouched.
    /// </summary>
    public static void mReset()
    {
        pPaused = false;
        
        pProperties = new stProperties();
        pGame = new stGame();
        pGame.pActive = true;
        
        pProperties.pScore 			        = 0;
		pProperties.pTokens 		        = 0;
		pProperties.pMultiplier 	        = 1;
		pProperties.pFrenzy.pStage	        = 0;
        pProperties.pFrenzy.pCount          = 0;
		pProperties.pFrenzy.pMode 	        = false;
    }
    
    /// <summary>
    /// On a first run it only saves English to the preferences and does not set
    /// pLocalization.pLanguageIdx. That field then keeps its current value, 0 by default, which
    /// equals cLANGUAGE_IDX_EN.
    /// </summary>
    public static void mInitiate ()
    {
        if (!clGameRefs.pProfileManager.pDataExists)
        {
            // This is the first time the player uses this app:
            // set the localization language to English US
            
            clGameRefs.pProfileManager.mSetPrefsLanguage (cLANGUAGE_IDX_EN);
        }
        else
        {
            pLocalization.pLanguageIdx = clGameRefs.pProfileManager.mGetPrefsLanguage ();
        }
    }
}
