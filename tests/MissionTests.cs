using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The mission rules (clMissionCallbacks) as the game's events reach them through
/// clMissionSystem.NotifyMissionEvent, with the system's own per-frame Process and evaluation.
/// </summary>
public class MissionTests : GameTest
{
    static int Mission(string[] desc)
    {
        return Array.FindIndex(clMissionDefs.missionDefinitions, d => d.missionDesc == desc);
    }

    static clMissionDefs.stMissionData Slot(int mission)
    {
        return clMissionSystem.missionSlots[mission];
    }

    static void Notify(int eventName, int paramCount, int times = 1)
    {
        for (int i = 0; i < times; i++) clMissionSystem.NotifyMissionEvent(eventName, paramCount, null);
    }

    /// <summary>A run as clGameManager starts it (mPlayGame) and ends it (mEventPlayerGameOver).</summary>
    static void Run(int score)
    {
        clMissionSystem.ResetMissionSlotsForNewRun();
        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_SCORE, score, null);
        clMissionSystem.EvaluateMissionSlotsCompletion();
        Frames(1);
    }

    [Fact]
    public void CoinsCompleteCollectNCoinsAtNAndTheProfileKeepsIt()
    {
        Boot();
        int run15 = Mission(clMissionLocStrings.cMSTR_COLLECT_15_COINS_1_RUN);
        int run50 = Mission(clMissionLocStrings.cMSTR_COLLECT_50_COINS_1_RUN);
        int total100 = Mission(clMissionLocStrings.cMSTR_COLLECT_100_CURRENCY);

        // clCoin reports 2 a coin with coins x2, 1 without
        Notify(clMissionDefs.MISSION_EVENT_GOT_CURRENCY, 2, 7);
        Frames(1);
        Assert.Equal(14, Slot(run15).executedAmount);
        Assert.Equal(0, Slot(run15).missionDone);
        Assert.False(clMissionSystem.GetInstance().MissionsAccomplished());

        Notify(clMissionDefs.MISSION_EVENT_GOT_CURRENCY, 1);
        Frames(1);
        Assert.Equal(1, Slot(run15).missionDone);
        Assert.Equal(1, Slot(run15).displayEndGameAchievement);
        Assert.True(clMissionSystem.GetInstance().MissionsAccomplished());
        Assert.Equal(0, Slot(run50).missionDone);

        // game over evaluates and saves ms.dat; a new process loads it
        clMissionSystem.EvaluateMissionSlotsCompletion();
        Restart();
        Boot();
        Assert.Equal(1, clMissionSystem.pProfilesMissionData.pStatus[run15].pCompleted);
        Assert.Equal(0, Slot(run15).slotActive);
        Assert.Equal(15, Slot(total100).executedAmount);
        Assert.Equal(0, Slot(run50).executedAmount);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void AScoreMissionCountsOnlyARunAtOrOverItsMinimum()
    {
        Boot();
        int score100 = Mission(clMissionLocStrings.cMSTR_SCORE_100_POINTS);
        int score150 = Mission(clMissionLocStrings.cMSTR_SCORE_150_POINTS);
        int score150x5 = Mission(clMissionLocStrings.cMSTR_SCORE_150_POINTS_5_TIMES);

        Run(99);
        Assert.Equal(0, Slot(score100).missionDone);
        Assert.Equal(0, Slot(score100).executedAmount);

        Run(100);
        Assert.Equal(1, Slot(score100).missionDone);
        Assert.Equal(1, clMissionSystem.pProfilesMissionData.pStatus[score100].pCompleted);
        Assert.Equal(0, Slot(score150).missionDone);

        // a run counts once, whatever its score
        for (int i = 0; i < 4; i++) Run(150);
        Assert.Equal(1, Slot(score150).missionDone);
        Assert.Equal(4, Slot(score150x5).executedAmount);
        Assert.Equal(0, Slot(score150x5).missionDone);
        Run(150);
        Assert.Equal(1, Slot(score150x5).missionDone);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void KillAndFireMissionsCountOnlyTheirOwnEnemyOrWeapon()
    {
        Boot();
        int zombies = Mission(clMissionLocStrings.cMSTR_KILL_100_ZOMBIES);
        int pistol = Mission(clMissionLocStrings.cMSTR_FIRE_1000_PISTOL);
        int rpg = Mission(clMissionLocStrings.cMSTR_200_RPG);

        // a kill reports the enemy's factory type, one a kill
        Notify(clMissionDefs.MISSION_EVENT_KILL_HAZARD, clEnemyFactory.cENEMY_A, 99);
        Notify(clMissionDefs.MISSION_EVENT_KILL_HAZARD, clEnemyFactory.cENEMY_E);
        Assert.Equal(99, Slot(zombies).executedAmount);
        Assert.Equal(0, Slot(zombies).missionDone);
        Notify(clMissionDefs.MISSION_EVENT_KILL_HAZARD, clEnemyFactory.cENEMY_A);
        Assert.Equal(1, Slot(zombies).missionDone);

        // clWeapon reports the weapon id once every five shots: 1000 shots are 200 reports
        Notify(clMissionDefs.MISSION_EVENT_FIRE_WEAPON, clWeapon.cWEAPON_ID_PISTOL, 199);
        Frames(1);
        Assert.Equal(0, Slot(pistol).missionDone);
        Assert.Equal(0, Slot(rpg).executedAmount);

        // weapon missions are evaluated (saved) on the next frame, so the shots outlive the process
        Restart();
        Boot();
        Assert.Equal(995, Slot(pistol).executedAmount);
        Notify(clMissionDefs.MISSION_EVENT_FIRE_WEAPON, clWeapon.cWEAPON_ID_PISTOL);
        Assert.Equal(1, Slot(pistol).missionDone);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    /// <summary>Plays every mission's event until it is done, then lets the system re-raise the completion.</summary>
    static void Complete(int mission)
    {
        clMissionDefs.stMissionDefinition def = clMissionDefs.missionDefinitions[mission];
        clMissionDefs.EvalFunction rule = def.evaluateConditionsCallBack;
        int param = rule == clMissionCallbacks.MCB_Execute_X_Times ? 1
            : rule == clMissionCallbacks.MCB_Execute_X_Times_ValueOverMinimum ? def.minimumRange : def.targetSubType;
        for (int i = 0; i < 5000 && Slot(mission).missionDone == 0; i++)
            Notify(def.missionEvent, param);
        Frames(1);
    }

    [Fact]
    public void CompleteAllMissionsCompletesOnceEveryOtherMissionHas()
    {
        Boot();
        int all = Mission(clMissionLocStrings.cMSTR_COMPLETE_ALL_CHALLENGES);
        int last = clMissionDefs.MISSION_COUNT - 1;

        for (int m = 0; m < last; m++)
            if (clMissionDefs.missionDefinitions[m].missionEvent != clMissionDefs.MISSION_EVENT_CHALLENGE_COMPLETED)
                Complete(m);
        Frames(2);
        // every other mission but the last, "complete 10" and "complete 25" among them
        Assert.Equal(clMissionDefs.MISSION_COUNT - 2, Slot(all).executedAmount);
        Assert.Equal(0, Slot(all).missionDone);

        Complete(last);
        Frames(2);
        Assert.Equal(1, Slot(all).missionDone);
        Assert.Equal(clMissionDefs.MISSION_COUNT, clMissionSystem.GetMissionsAccomplishedCount());
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
