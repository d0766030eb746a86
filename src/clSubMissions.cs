/*
 * Builds the missions screen. On start it fills a swipe control with one block per mission and
 * draws a progress gauge whose colour depends on the accomplished count. It can also snap to a
 * mission requested through a static field. Blocks are made from a prefab, appended to the swipe
 * control and then given their mission parameters. Later lookups walk the swipe control's blocks
 * by mission ID. Showing and hiding move three position pivots, and the back button returns to the
 * intro menu through the menu manager.
 */
using UnityEngine;

public class clSubMissions : clSubMenu
{
    /// <summary>
    /// Mission ID to scroll to the next time this screen starts; -1 means none. Start uses it once
    /// and sets it back to -1, whether or not a matching block was found.
    /// </summary>
    public static int jumpToLastUnlockedMission = -1;

    public clMenuPositionComponent pMainPivot;
    public clMenuPositionComponent pPivotL;
    public clMenuPositionComponent pPivotR;
    public clSwipeControl swipeControl;

    [Header("Blocks management")]
    public GameObject blockPrefab;

    [Header("Bottom Gauge Components")]
    public SpriteRenderer bottomCover;
    public TextMesh txtMissionProgress;
    public clMenuGauge gaugeMissionsProgress;
    public SpriteRenderer spritePercentageGauge;

    [Header("Themed Components")]
    public SpriteRenderer[] themedSprites;
    public TextMesh[] themedTexts;

    [Header("Colors")]
    public Color32 colorLess0p;
    /// <summary>
    /// Gauge colours used by Start: colorLess50p below half, colorMore50p from half up, and
    /// color100p when every mission is accomplished.
    /// </summary>
    public Color32 colorLess50p;
    public Color32 colorMore50p;
    public Color32 color100p;

    public void ApplyTheme()
    {
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // Blocks must exist before the jump at the end of Start, because that jump looks them up
        // by mission ID.
        AddBlocks();
        ApplyTheme();

        float normalizedMissionProgressGauge = 0.0f;

        int missionsAccomplished = clMissionSystem.GetMissionsAccomplishedCount();

        // Both operands are cast to float so the ratio is not cut down by integer division; for
        // example, 12 accomplished of 40 gives 0.3 instead of 0.
        normalizedMissionProgressGauge = (float)missionsAccomplished / (float)clMissionDefs.MISSION_COUNT;
        gaugeMissionsProgress.SetValue(normalizedMissionProgressGauge);

        // The full-completion case is tested on the integer count first, so it wins over the ratio
        // checks. A ratio of 0.3 takes colorLess50p, and exactly 0.5 takes colorMore50p.
        if (missionsAccomplished == clMissionDefs.MISSION_COUNT)
        {
            spritePercentageGauge.color = color100p;
        }
        else if (normalizedMissionProgressGauge < 0.5f)
        {
            spritePercentageGauge.color = colorLess50p;
        }
        else
        {
            spritePercentageGauge.color = colorMore50p;
        }

        // The label reads count, slash, total, then the missions word in the current language,
        // such as 12/40 followed by that word.
        txtMissionProgress.text = (missionsAccomplished + "/" + clMissionDefs.MISSION_COUNT + " " + clMissionLocStrings.cMSTR_UPPERCASE_MISSIONS[clGameData.pLocalization.pLanguageIdx]);

        if (jumpToLastUnlockedMission != -1)
        {
            int blockIdx = GetSwipeBlockIndexForMissionID(jumpToLastUnlockedMission);
            if (blockIdx != -1) swipeControl.SnapToBlockIndex(blockIdx);
            // The request is cleared even when the lookup returned -1, so a missing mission is not
            // retried on a later start.
            jumpToLastUnlockedMission = -1;
        }
    }

    /// <summary>
    /// Adds mission IDs 0 to MISSION_COUNT-2 in order, each with a slot ID equal to its mission ID.
    /// The final mission is added separately as the only block flagged as last. With a
    /// MISSION_COUNT of 1 the loop is skipped and only the last block is added.
    /// </summary>
    private void AddBlocks()
    {
        for(int g = 0; g<clMissionDefs.MISSION_COUNT-1; g++)
        {
            AddBlock(g, g, false);
        }

        AddBlock(clMissionDefs.MISSION_COUNT-1, clMissionDefs.MISSION_COUNT-1, true);
    }

    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition(0.3f);
        pPivotL.SpringToShowingPosition(0.6f);
        pPivotR.SpringToShowingPosition(0.6f);
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition(0.2f);
        pPivotL.SpringToHiddenPosition(0.0f);
        pPivotR.SpringToHiddenPosition(0.0f);
    }

    /// <summary>
    /// The removal list in UnRegisterObservers mirrors these names, so a name added here must also
    /// be removed there.
    /// </summary>
    public override void RegisterObservers()
    {
        base.RegisterObservers();
        clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_MODE_STOP");
        clNotificationCenter.AddObserver(this, "NTF_MODE_REPEAT");
        clNotificationCenter.AddObserver(this, "NTF_MODE_SHUFFLE");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_MODE_STOP");
        clNotificationCenter.RemoveObserver(this, "NTF_MODE_REPEAT");
        clNotificationCenter.RemoveObserver(this, "NTF_MODE_SHUFFLE");
    }

    /// <summary>
    /// Instantiates the block prefab, appends it to the swipe control and hands the block's swipe
    /// index, mission ID and slot ID to its clSWBMission component. It logs and returns null when
    /// the prefab is unset, when the instance has no clSwipeControlBlock, or when that block is not
    /// a clSWBMission.
    /// </summary>
    public clSwipeControlBlock AddBlock(int missionID, int slotID, bool isLastBlock)
    {
        if (blockPrefab == null)
        {
            Debug.Log("ERROR: block model prefab is null! maybe its not assigned.");
            return null;
        }

        GameObject realBlock = Instantiate(blockPrefab) as GameObject;       

        clSwipeControlBlock swipeBlock = realBlock.GetComponent<clSwipeControlBlock>();

        if (swipeBlock == null)
        {
            Debug.Log("ERROR: Unable to get swipe control block script from provided block prefab");
            return null;
        }

        swipeControl.AppendCustomBlock(realBlock);

        clSWBMission missionBlock = swipeBlock as clSWBMission;

        if (missionBlock == null)
        {
            Debug.Log("ERROR: unable to typecast swipe control block to mission block");
            return null;
        }

        // The swipe index stored here is the value GetSwipeBlockIndexForMissionID returns later
        // for this mission.
        missionBlock.SetParameters(swipeBlock.index, missionID, slotID, isLastBlock);

        return swipeBlock;
    }

    /// <summary>
    /// Linear search that returns the swipe index of the first block whose mission ID matches, or
    /// logs and returns -1 when none does. The foreach casts every block to clSWBMission, so the
    /// swipe control is expected to hold only mission blocks.
    /// </summary>
    public int GetSwipeBlockIndexForMissionID(int targetMissionID)
    {
        foreach(clSWBMission block in swipeControl.blocks)
        {
            if(block.missionID == targetMissionID)
            {
                return block.index;
            }
        }

        Debug.Log("ERROR: Requested block with mission ID:" + targetMissionID + " was not found in the swipe control!");

        return -1;
    }

    //NOTIFICATION HANDLING ------------------------------------------

    public void NTF_BACK_BTN_PRESSED()
    {
        // Back always leads to the intro menu from this screen.
        clMenuManager.GetInstance().RequestMenuIndex(clAppGlobals._MENU_INTRO);
    }
}
