/*
 * Collects the game's fixed settings as constants. These cover app identity, virtual screen size,
 * frame rate, product count, scoring values, store and social links, element IDs, a tag, prefab
 * resource paths, music and sound IDs, and particle names. A small struct pairs an element ID with
 * a name and asset path. No logic runs here; other classes read the values, and clEngine, for
 * example, passes cMUSIC_GAME and cSOUND_GAME_OVER to the sound manager.
 */
using UnityEngine;

public class clGameDefs 
{

    // ----- APP DEFINITIONS -----

    public const int        cAPP_ID                             = 23;
    /// <summary>
    /// cVERSION and the version written inside cAPP_COPYRIGHT are separate literals, so updating
    /// one leaves the other unchanged.
    /// </summary>
    public const string     cVERSION                            = "1.0.0";
    public const string     cAPP_NAME                           = "Left Behind";
    public const string     cAPP_COPYRIGHT                      = "copyright (c) 2017 calvora (v1.0.0)";

    // ----- SCREEN SPACE DEFINITIONS -----
    
    public const int        cSCREEN_VIRTUAL_WIDTH               = 768;
    /// <summary>
    /// cASPECT_RATIO is its own literal, not computed from the width and height, so changing the
    /// virtual size does not update it.
    /// </summary>
    public const int        cSCREEN_VIRTUAL_HEIGHT              = 1024;
    public const float      cASPECT_RATIO                       = 0.7496617F;

    // ----- FRAME-RATE -----
    
    public const int        cTARGET_FRAME_RATE                  = 60;

    // ----- PRODUCT DEFINITIONS -----

    public const int        cNUMBER_PRODUCTS                    = 16;
    
    // ----- SCORE DEFINITIONS
    
    public const int        cSCORE_MULTIPLIER                   = 10;
    public const int        cDEFAULT_TIME_COUNTER               = 30;
    
    // ----- LINKS DEFINITIONS -----
    
    public const string     cRATE_APP_URL_IOS                   = "https://itunes.apple.com/app/idYOUR_APP_STORE_ID";
    public const string     cRATE_APP_URL_ADR                   = "market://details?id=YOUR_PACKAGE_ID";
    
    public const string     cCALVORA_FACEBOOK                  = "https://www.facebook.com/calvora";
    public const string     cCALVORA_GOOGLE_PLUS               = "https://plus.google.com/YOUR_PAGE_ID/posts";
    public const string     cCALVORA_TWITTER                   = "https://twitter.com/Calvora";
    public const string     cCALVORA_WEB_SITE                  = "http://www.calvora.example";
    /// <summary>
    /// Unlike its neighbours, this is a mutable static rather than a constant. It is separate from
    /// clGameData.pPaused, which is the flag clEngine checks.
    /// </summary>
    public static bool      cPAUSED = false;
    
    // ----- GAME ELEMENTS DEFINITIONS -----
    
    public const int        cGAME_ELEMENT_NULL                  = -1;
    
    
    /// <summary>
    /// Real element IDs start at 0, so cGAME_ELEMENT_NULL at -1 cannot clash with them.
    /// </summary>
    public const int        cGAME_ELEMENT_BALL                  = 0;
    
    public const int        cGAME_ELEMENT_PARTICLE              = 100;


	// ----- TAG DEFINITIONS -----
    
    public const string     cTAG_PLAYER                         = "Player";

    
	// ----- PREFABs DEFINITIONS -----
	
	// Playfield
	public const string     cPREFAB_PLAYFIELD_PATH              = "Playfield";
	/// <summary>
	/// The playfield path and name are the same string because the prefab sits at the top of the
	/// resource folder.
	/// </summary>
	public const string     cPREFAB_PLAYFIELD_NAME              = "Playfield";
	
	
	// Menus
	public const string     cPREFAB_MENU_MAIN                   = "Menus/MenuMain";
	public const string     cPREFAB_MENU_PAUSED                 = "Menus/MenuPaused";
	
	// Managers
	public const string     cPREFAB_MANAGER_PATH                = "Managers/";
	/// <summary>
	/// cPREFAB_MANAGER_PATH ends in a slash, so appending a name such as this one gives
	/// Managers/ProfileManager with no separator to add.
	/// </summary>
	public const string     cPREFAB_MANAGER_PROFILE_NAME        = "ProfileManager";
    public const string     cPREFAB_MANAGER_GAME_NAME           = "GameManager";
	public const string     cPREFAB_MANAGER_SOUND_NAME          = "SoundManager";
    public const string     cPREFAB_MANAGER_AD_NAME             = "AdManager";
    public const string     cPREFAB_MANAGER_IAP_NAME            = "IAPManager";
    public const string     cPREFAB_MANAGER_NEWS_NAME           = "NewsManager"; 
    

	// HUD
	public const string     cPREFAB_HUD_NAME                    = "HUD";
	
    public const string     cPREFAB_ENGINE_NAME                 = "Engine";

	// ----- SOUNDS -----

    public const int         cMUSIC_MENU                        = 0;
    /// <summary>
    /// Each music ID matches the two-digit prefix of its name, 0 with 00_ and 1 with 01_.
    /// </summary>
    public const int         cMUSIC_GAME                        = 1;

    public const string      cMUSIC_NAME_MENU                   = "00_Music_Menu";
    public const string      cMUSIC_NAME_GAME                   = "01_Music_Game";
    

	/// <summary>
	/// Sound IDs run from 0 to 58 with no gaps or repeats, so the next free ID is 59.
	/// </summary>
	public const int         cSOUND_CLICK_TAP                   = 0;
	/// <summary>
	/// clEngine plays this sound when the maestro reports game over.
	/// </summary>
	public const int         cSOUND_GAME_OVER                   = 1;
    public const int         cSOUND_GUN_FIRE                    = 2;
    public const int         cSOUND_SHOTGUN_FIRE                = 3;
    public const int         cSOUND_SMG_FIRE                    = 4;
    public const int         cSOUND_ROCKET_FIRE                 = 5;
    public const int         cSOUND_BOLT_ACTION_FIRE            = 6;
    public const int         cSOUND_FAST_RIFLE_FIRE             = 7;
    public const int         cSOUND_CHAIN_GUN_FIRE              = 8;
    public const int         cSOUND_HELI                        = 9;
    /// <summary>
    /// Numbered variants take consecutive IDs, so a variant can be reached from the first one plus
    /// an offset: RUN_1 + 2 = 12 = RUN_3.
    /// </summary>
    public const int         cSOUND_RUN_1                       = 10;
    public const int         cSOUND_RUN_2                       = 11;
    public const int         cSOUND_RUN_3                       = 12;
    public const int         cSOUND_BARREL_IMPACT               = 13;
    public const int         cSOUND_BULLET_ON_METAL_1           = 14;
    public const int         cSOUND_BULLET_ON_METAL_2           = 15;
    public const int         cSOUND_EXPLOSION_1                 = 16;
    public const int         cSOUND_EXPLOSION_2                 = 17;
    public const int         cSOUND_EXPLOSION_3                 = 18;
    public const int         cSOUND_WOOD_DESTROYED              = 19;
    public const int         cSOUND_BULLET_ON_WOOD              = 20;
    public const int         cSOUND_JUMP                        = 21;
    public const int         cSOUND_CHANGE_SIDE                 = 22;
    public const int         cSOUND_PUSH                        = 23;
    public const int         cSOUND_BULLET_ON_BODY              = 24;
    public const int         cSOUND_GORE_SLUSH                  = 25;
    public const int         cSOUND_COIN                        = 26;
    public const int         cSOUND_POWERUP                     = 27;
    public const int         cSOUND_BURN                        = 28;
    /// <summary>
    /// The four chase sounds occupy 29 to 32 and the three death sounds 33 to 35, so an offset from
    /// the first ID picks a variant.
    /// </summary>
    public const int         cSOUND_ZOMBIE_CHASE_1              = 29;
    public const int         cSOUND_ZOMBIE_CHASE_2              = 30;
    public const int         cSOUND_ZOMBIE_CHASE_3              = 31;
    public const int         cSOUND_ZOMBIE_CHASE_4              = 32;
    public const int         cSOUND_ZOMBIE_DEATH_1              = 33;
    public const int         cSOUND_ZOMBIE_DEATH_2              = 34;
    public const int         cSOUND_ZOMBIE_DEATH_3              = 35;
    public const int         cSOUND_ZOMBIE_EAT                  = 36;
    public const int         cSOUND_RICOCHET                    = 37;

    public const int         cSOUND_PLAYER_YEAH                 = 38;
    public const int         cSOUND_PLAYER_AH                   = 39;
    public const int         cSOUND_PLAYER_ALRIGHT              = 40;
    public const int         cSOUND_PLAYER_DIE                  = 41;
    public const int         cSOUND_PLAYER_HAHAHAH              = 42;
    public const int         cSOUND_PLAYER_KILL_ALL             = 43;
    public const int         cSOUND_PLAYER_ARGH_1               = 44;
    public const int         cSOUND_PLAYER_ARGH_2               = 45;
    public const int         cSOUND_PLAYER_DOWN                 = 46;
    public const int         cSOUND_PLAYER_EH                   = 47;
    public const int         cSOUND_PLAYER_OH_YEAH              = 48;

    public const int         cSOUND_WEAPONS_INTERFACE           = 49;
    public const int         cSOUND_IN_GAME_MISSION_FEEDBACK    = 50;
    public const int         cSOUND_IN_GAME_MISSION_OK          = 51;
    public const int         cSOUND_MENU_GOT_MISSIONS           = 52;

    public const int         cSOUND_BOSS_THROW_1                = 53;
    public const int         cSOUND_BOSS_PROJECTILE             = 54;
    public const int         cSOUND_BOSS_DIE                    = 55;
    public const int         cSOUND_BOSS_ENTER                  = 56;
    
    public const int         cSOUND_TANK_BURST                  = 57;
    public const int         cSOUND_TANK_LOOP                   = 58;
    

	// ---- PARTICLES ----

	public const string      cPREFAB_PARTICLE_PATH              = "Particles/PAR_";
    
    public const string      cPARTICLE_NULL                     = "";
    
	public const string      cPARTICLE_BULLET_IMPACT            = "BulletImpact";
	public const string      cPARTICLE_EXPLOSION_MEDIUM         = "Explosion_Medium";
	public const string      cPARTICLE_EXPLOSION_BIG            = "Explosion_Big";
	public const string      cPARTICLE_BLOOD_SHOT               = "BloodShot";
    public const string      cPARTICLE_PLAYER_BLOOD_EXPLOSION   = "PlayerBloodExplosion";
    public const string      cPARTICLE_MENU_REWARD_COLLECT      = "MenuRewardCollect";
    public const string      cPARTICLE_COLLECT_COIN             = "CollectCoin";
    public const string      cPARTICLE_TANK_MISSILE             = "TankMissile";


    // ----- DEFINITIONS -----
    
    public struct stElementDef
    {
        public int pID;
        public string pName;
        public string pAssetPath;
        
        /// <summary>
        /// Chaining to this () zero-initializes the struct, and each field is then set from the
        /// matching argument without checks.
        /// </summary>
        public stElementDef (int aID, string aName, string aAssetPath) : this ()
        {
            pID         = aID;
            pName       = aName;
            pAssetPath  = aAssetPath;
        }
    }
}
