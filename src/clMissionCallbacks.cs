//clMissionCallbacks.cs
//Mission rule callbacks (clMissionDefs.EvalFunction) named in clMissionDefs.missionDefinitions

//------------------------------------------------
/// <summary>
/// Each rule adds to the progress of the mission slot it is given (executedAmount) and reports
/// MISSION_RESULT_COMPLETED once that reaches the mission's targetAmount, NOT_COMPLETED while it
/// has not, and NOT_RELEVANT when the event does not count for the mission.
/// </summary>
public static class clMissionCallbacks
{
    //---------------------------------------
    // counts paramCount: coins picked up (2 with coins x2), missions completed in a frame, ...
    public static int MCB_Execute_X_Times(int eventName, int paramCount, UnityEngine.Object paramData, int missionSystemSlotID)
    {
        clMissionSystem.missionSlots[missionSystemSlotID].executedAmount += paramCount;
        return mEvaluateTarget(missionSystemSlotID);
    }
    //---------------------------------------
    // counts one for a value (a run's score) within minimumRange..maximumRange; a maximumRange of
    // -1 or 0 means no maximum
    public static int MCB_Execute_X_Times_ValueOverMinimum(int eventName, int paramCount, UnityEngine.Object paramData, int missionSystemSlotID)
    {
        clMissionDefs.stMissionDefinition pDef = clMissionDefs.missionDefinitions[clMissionSystem.missionSlots[missionSystemSlotID].missionID];
        if (paramCount < pDef.minimumRange)
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        if (pDef.maximumRange > 0 && paramCount > pDef.maximumRange)
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;

        clMissionSystem.missionSlots[missionSystemSlotID].executedAmount++;
        return mEvaluateTarget(missionSystemSlotID);
    }
    //---------------------------------------
    // counts one when paramCount (an enemy type) is the mission's targetSubType
    public static int MCB_Execute_X_Times_Subtype(int eventName, int paramCount, UnityEngine.Object paramData, int missionSystemSlotID)
    {
        return mCountSubtype(paramCount, 1, missionSystemSlotID);
    }
    //---------------------------------------
    // counts shots when paramCount (the weapon id) is the mission's targetSubType; the weapon
    // reports once every five shots, so each report counts five
    public static int MCB_Execute_X_Times_With_Weapon(int eventName, int paramCount, UnityEngine.Object paramData, int missionSystemSlotID)
    {
        return mCountSubtype(paramCount, 5, missionSystemSlotID);
    }
    //---------------------------------------
    private static int mCountSubtype(int paramCount, int amount, int missionSystemSlotID)
    {
        clMissionDefs.stMissionDefinition pDef = clMissionDefs.missionDefinitions[clMissionSystem.missionSlots[missionSystemSlotID].missionID];
        if (paramCount != pDef.targetSubType)
            return clMissionDefs.MISSION_RESULT_NOT_RELEVANT;

        clMissionSystem.missionSlots[missionSystemSlotID].executedAmount += amount;
        return mEvaluateTarget(missionSystemSlotID);
    }
    //---------------------------------------
    private static int mEvaluateTarget(int missionSystemSlotID)
    {
        int missionID = clMissionSystem.missionSlots[missionSystemSlotID].missionID;
        if (clMissionSystem.missionSlots[missionSystemSlotID].executedAmount >= clMissionDefs.missionDefinitions[missionID].targetAmount)
            return clMissionDefs.MISSION_RESULT_COMPLETED;
        return clMissionDefs.MISSION_RESULT_NOT_COMPLETED;
    }
}
