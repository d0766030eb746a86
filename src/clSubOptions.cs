/*
 * Runs the options screen. Buttons post notifications that arrive in the NTF_ handlers, which
 * toggle sound, music and quality, reset the tutorial or restore purchases through the global
 * managers. After each toggle, the button is recoloured from the state read back from the manager
 * or profile. Restoring purchases checks connectivity first and finishes in a callback that shows
 * a localized popup. The counter pCheatCount grows only on tutorial resets, is zeroed by the other
 * actions and is checked every frame in Update.
 */
using UnityEngine;

public class clSubOptions : clSubMenu
{
    /// <summary>
    /// Counts tutorial resets in a row. Sound, music and restore actions set it back to 0, and
    /// mCheatMode zeroes it when it reaches exactly 10.
    /// </summary>
    int pCheatCount;

    public clMenuPositionComponent pMainPivot;

    public SpriteRenderer btnSfx;
    public SpriteRenderer btnMusic;
    public SpriteRenderer btnQuality;

    public TextMesh txtCopyright;

    /// <summary>
    /// On and off colours shared by the sound, music and quality buttons.
    /// </summary>
    public Color soundColorOnState;
    public Color soundColorOffState;

    public TextMesh txtLocTitle;
    public TextMesh txtLocSound;
    public TextMesh txtLocResetTutorial;
    public TextMesh txtLocRestorePurchases;
    public TextMesh txtLocLanguageButton;

    public SpriteRenderer[] themedSprites;
    public TextMesh[] themedTexts;

    /// <summary>
    /// Paints every themed sprite with the theme's button colour and every themed text with its
    /// text colour; empty arrays are allowed.
    /// </summary>
    public void ApplyTheme()
    {
        for (int s = 0; s < themedSprites.Length; s++) themedSprites[s].color = clThemeManager.themeMenuButtonColor;
        for (int s = 0; s < themedTexts.Length; s++) themedTexts[s].color = clThemeManager.themeMenuTextColor;
    }

    void mCheatMode()
    {
        if (pCheatCount == 10)
        {
            //Currently disabled
            pCheatCount = 0;
        }
    }

    /// <summary>
    /// Without a connection, an error popup is shown and no restore is attempted. Otherwise the
    /// result arrives later in mRestorePurchasesCallback.
    /// </summary>
    void mRestorePurchases()
    {
        pCheatCount = 0;

        if (!clAndroidTools.mIsConnected())
        {
            clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK,
                clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx],
                clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER[clGameData.pLocalization.pLanguageIdx],
                clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);
            return;
        }

        clGameRefs.pIAPManager.mRestoreTransactions(mRestorePurchasesCallback);
    }

    /// <summary>
    /// On cRESULT_OK the banner is hidden, the profile is marked no-ads and saved, and then a
    /// confirmation popup is shown. On cRESULT_FAILED an error popup is shown. Any other result
    /// code is ignored, and the category and product arguments are not read here.
    /// </summary>
    void mRestorePurchasesCallback(int aResult, int aCategory, int aProduct)
    {
        switch (aResult)
        {
            case clIAPManager.cRESULT_OK:
                clGameRefs.pAdManager.mHideBanner();
                clGameRefs.pProfileManager.mSetNoAds();
                clGameRefs.pProfileManager.mSaveData();

                clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK,
                clLocStrings.cLST_POPUP_TITLE_ALERT[clGameData.pLocalization.pLanguageIdx],
                clLocStrings.cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED[clGameData.pLocalization.pLanguageIdx],
                clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
                string.Empty, true);

                break;
            case clIAPManager.cRESULT_FAILED:
                clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK,
                clLocStrings.cLST_POPUP_TITLE_ERROR[clGameData.pLocalization.pLanguageIdx],
                clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED[clGameData.pLocalization.pLanguageIdx],
                clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx],
                string.Empty, true);

                break;
        }
    }

    /// <summary>
    /// Calls the sound manager's setter and refreshes the button colour. It then reads the
    /// capability back to either play a click or stop sounds, so the button and the audio both
    /// follow the manager's state rather than a local value.
    /// </summary>
    void mChangeSoundSetting()
    {
        pCheatCount = 0;

        clGameRefs.pSoundManager.mSetSoundCapabilities(true);

        SetSfxState();

        if (clGameRefs.pSoundManager.mGetSoundCapabilities())
        {
            clGameRefs.pSoundManager.mPlaySound(clSoundManager._AUDIO_SOUND_CLICK);
        }
        else
        {
            clGameRefs.pSoundManager.mStopSound();
        }
    }

    /// <summary>
    /// Same flow as mChangeSoundSetting, but for music. When music ends up enabled it is restarted
    /// through clSubGameOver.PlayMusic; otherwise it is stopped.
    /// </summary>
    void mChangeMusicSetting()
    {
        pCheatCount = 0;

        clGameRefs.pSoundManager.mSetMusicCapabilities(true);

        SetMusicState();

        if (clGameRefs.pSoundManager.mGetMusicCapabilities())
        {
            clSubGameOver.PlayMusic();
        }
        else
        {
            clGameRefs.pSoundManager.mStopMusic();
        }
    }

    /// <summary>
    /// Flags the tutorial in the profile and saves it. This is the only action that increments
    /// pCheatCount.
    /// </summary>
    void mChangeTutorialSetting()
    {
        pCheatCount++;

        clGameRefs.pProfileManager.mSetTutorial(true);
        clGameRefs.pProfileManager.mSaveData();
    }

    void Start()
    {
        // The counter starts at zero. Each button is then coloured from the current manager and
        // profile state, and the theme is applied last.
        pCheatCount = 0;

        //Set Version
        txtCopyright.text = "copyright (c) 2017 calvora (v1.0.0)";

        //Buttons SFX
        SetSfxState();

        //Button Music
        SetMusicState();

        //Button Quality
        SetQualityState();

        //Appl Theme
        ApplyTheme();
    }

    /// <summary>
    /// Fills the labels with strings for the current language. Every string table is indexed by
    /// clGameData.pLocalization.pLanguageIdx.
    /// </summary>
    void UpdateMenuLanguage()
    {
        txtLocTitle.text = clLocStrings.cLST_SUB_OPTIONS_SETTINGS_TITLE[clGameData.pLocalization.pLanguageIdx];
        txtLocSound.text = clLocStrings.cLST_SUB_OPTIONS_BTN_SOUND[clGameData.pLocalization.pLanguageIdx];
        txtLocResetTutorial.text = clLocStrings.cLST_SUB_OPTIONS_BTN_RESET_TUTORIAL[clGameData.pLocalization.pLanguageIdx];
        txtLocRestorePurchases.text = clLocStrings.cLST_SUB_OPTIONS_BTN_RESTORE_PURCHASES[clGameData.pLocalization.pLanguageIdx];
        txtLocLanguageButton.text = clLocStrings.cLST_COUNTRY[clGameData.pLocalization.pLanguageIdx];
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the counter is zeroed on the first frame after it reaches 10.
        mCheatMode();
    }

    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition(0.0f);
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition(0.0f);
    }

    /// <summary>
    /// The removal list in UnRegisterObservers mirrors these six names and must stay in step with
    /// them.
    /// </summary>
    public override void RegisterObservers()
    {
        base.RegisterObservers();
        clNotificationCenter.AddObserver(this, "NTF_SOUND_BTN");
        clNotificationCenter.AddObserver(this, "NTF_MUSIC_BTN");
        clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_RESET_TUTORIAL_BTN");
        clNotificationCenter.AddObserver(this, "NTF_RESTORE_PURCHASES_BTN");
        clNotificationCenter.AddObserver(this, "NTF_QUALITY_BTN");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_SOUND_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_MUSIC_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_RESET_TUTORIAL_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_RESTORE_PURCHASES_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_QUALITY_BTN");
    }

    //GLOBAL FUNCTIONS ------------------------------------------

    public void SetSfxState()
    {
        // The button colour follows the sound manager's current state, not the last button press.
        bool state = clGameRefs.pSoundManager.mGetSoundCapabilities();

        if (state)
        {
            btnSfx.color = soundColorOnState;
        }
        else
        {
            btnSfx.color = soundColorOffState;
        }
    }

    public void SetMusicState()
    {
        bool state = clGameRefs.pSoundManager.mGetMusicCapabilities();

        if (state)
        {
            btnMusic.color = soundColorOnState;
        }
        else
        {
            btnMusic.color = soundColorOffState;
        }
    }

    /// <summary>
    /// Uses the profile's high-quality flag with the same on and off colours as the sound buttons.
    /// </summary>
    public void SetQualityState()
    {
        bool state = clGameRefs.pProfileManager.mGetHighQuality();

        if (state)
        {
            btnQuality.color = soundColorOnState;
        }
        else
        {
            btnQuality.color = soundColorOffState;
        }
    }

    //NOTIFICATION HANDLING ------------------------------------------

    public void NTF_BACK_BTN_PRESSED()
    {
        clMenuManager.GetInstance().RequestMenuIndex(clAppGlobals._MENU_INTRO);
    }

    public void NTF_SOUND_BTN()
    {
        mChangeSoundSetting();
    }

    public void NTF_MUSIC_BTN()
    {
        mChangeMusicSetting();
    }

    /// <summary>
    /// Resets the tutorial first, then shows a popup saying it will appear the next time a game is
    /// played.
    /// </summary>
    public void NTF_RESET_TUTORIAL_BTN()
    {
        mChangeTutorialSetting();

        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK,
            clLocStrings.cLST_POPUP_TITLE_TUTORIAL[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_MSG_WILL_SHOW_NEXT_TIME_PLAY_GAME[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], null,
            true);
    }

    public void NTF_RESTORE_PURCHASES_BTN()
    {
        mRestorePurchases();
    }

    public void NTF_BTN_LANGUAGE()
    {       
    }

    /// <summary>
    /// Flips the profile flag before refreshing the button, since SetQualityState reads the flag
    /// back. It then asks clQualityManager to update quality from the profile.
    /// </summary>
    public void NTF_QUALITY_BTN()
    {
        bool highQuality = !clGameRefs.pProfileManager.mGetHighQuality();
        clGameRefs.pProfileManager.mSetHighQuality(highQuality);
        SetQualityState();
        clQualityManager.UpdateQualityToProfiles();
    }
}
