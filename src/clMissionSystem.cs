/*
 * Tracks mission progress for a single profile and shows a pop-up for each mission it completes.
 * Awake allocates one slot per mission, resets the profile, loads the save file (or writes a
 * default one), fills the slots from it and builds per-event slot ranges. Game code calls the
 * static NotifyMissionEvent, whose per-mission callbacks decide completion. Completed slots are
 * queued to the nested display class, which shows them one at a time. Each frame Process runs that
 * display, copies slot progress into the profile and saves it when asked, and re-raises a
 * challenge-completed event carrying the number of missions finished since the last frame.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

//------------------------------------------------
public class clMissionSystem : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; static methods fetch it through GetInstance and check it for null.
    /// </summary>
    private static clMissionSystem instance = null;

    
    /// <summary>
    /// Instantiated once for every completed mission shown in game; it needs a clMissionFeedback
    /// component.
    /// </summary>
    public GameObject feedbackPrefab = null;
    protected clIngameAchievementDisplayData inGameAchievementDisplayData = null;

    /// <summary>
    /// One slot per mission; ReloadMissionSlots gives slot i mission id i.
    /// </summary>
    public static clMissionDefs.stMissionData[] missionSlots = null;

    /// <summary>
    /// For each event type, the inclusive slot range NotifyMissionEvent scans, filled by
    /// BuildMissionSlotsScanIndexes.
    /// </summary>
    public static int[] missionClassScanStartIndex = null;
    public static int[] missionClassScanEndIndex = null;

    
    /// <summary>
    /// When true, most entry points return at once without touching slots or the save file.
    /// </summary>
    public static bool disableSystem = false;
    /// <summary>
    /// Blocks NotifyMissionEvent only; SetupMissionSystemSlots clears it.
    /// </summary>
    public static bool ignoreMissionNotifications = false;
    /// <summary>
    /// The saved state: a version and 100 status entries, each holding an executed amount and a
    /// completed flag.
    /// </summary>
    public static clMissionDefs.stMissionProfileData pProfilesMissionData = new clMissionDefs.stMissionProfileData();    

    public static bool bypassOperationsOnAwake = true;

    /// <summary>
    /// Set by NotifyMissionEvent for missions that require immediate evaluation and consumed on the
    /// next Process, which then saves.
    /// </summary>
    public static bool immediateEvaluationRequestFlag = false;

    // game data saving
    private string pFilePath;
    /// <summary>
    /// Joined to the application save path in Awake.
    /// </summary>
    private const string cDATA_FILENAME = "ms.dat";


    /// <summary>
    /// Counts completions since the last Process, which reports it as the paramCount of a
    /// challenge-completed event.
    /// </summary>
    public static int missionCompletedOnExecutionFrameCount;
    public static bool missionCompletedProcessFlag;
    //----------------------------------
    void Awake()
    {
        instance = this;

        // Static fields outlive this object, so a fresh Awake clears them.
        disableSystem = false;
        ignoreMissionNotifications = false;
        immediateEvaluationRequestFlag = false;

        missionCompletedOnExecutionFrameCount = 0;
        missionCompletedProcessFlag = false;

        // allocate mission data array
        missionSlots = new clMissionDefs.stMissionData[clMissionDefs.MISSION_COUNT];

        // build mission slots scan indexes for mission event execution speedup
        missionClassScanStartIndex = new int[clMissionDefs.KNOWN_MISSION_EVENT_TYPES_COUNT];
        missionClassScanEndIndex = new int[clMissionDefs.KNOWN_MISSION_EVENT_TYPES_COUNT];

        // Needs this instance because the display class reads feedbackPrefab from it.
        inGameAchievementDisplayData = new clIngameAchievementDisplayData(this);

        // setup mission profile data
        ResetProfileData();

        // load mission data from file
        pFilePath = clAuxFunctions.mGetApplicationSavePath() + cDATA_FILENAME;

        // On first run the zeroed profile is written so later loads find a file.
        if (File.Exists(pFilePath))
            mLoadData();
        else
            mSaveData();


        // Slots are built after loading so missions already completed in the file stay inactive.
        SetupMissionSystemSlots();
        bypassOperationsOnAwake = false;
    }

    //----------------------------------
    void Update()
    {
        Process();
    }
    //-----------------------------------------------------
    public static clMissionSystem GetInstance()
    {
        return instance;
    }
    //------------------------------------------------------
    public void ClearVisuals()
    {
        inGameAchievementDisplayData.resetInGameMissionAchievementDisplay();
    }
    //------------------------------------------------------
    public void SetupMissionSystemSlots()
    {
        if (disableSystem) return;

        // Order matters: slots are cleared, refilled from the profile, then the event ranges are
        // rebuilt over them.
        ResetMissionSlotsForProfileLoading();
        ReloadMissionSlots();
        BuildMissionSlotsScanIndexes();

        if (!feedbackPrefab)
            Debug.Log("ERROR: No feedback prefab found! Attach the prefab for in game mission display.");

        ignoreMissionNotifications = false;
    }

    //-------------------------------------------------
    void Process()
    {
        if (disableSystem) return;

        // The pop-up queue advances even on frames with no mission events.
        inGameAchievementDisplayData.processInGameMissionAchievementDisplay();

        // perform immediate evaluation of the completition states for each mission slot
        if (immediateEvaluationRequestFlag)
        {
            // Cleared before evaluating, so a new request raised during evaluation waits for the
            // next frame.
            immediateEvaluationRequestFlag = false;
            EvaluateMissionSlotsCompletion();
        }

        // raise again mission completition
        if (missionCompletedProcessFlag)
        {
            missionCompletedProcessFlag = false;

            // generate a mission completed for the current execution frame
            int param = missionCompletedOnExecutionFrameCount;
            // The count is zeroed before the event is raised, so missions completed by the
            // challenge-completed event itself count toward the next frame. Two completions this
            // frame give a paramCount of 2.
            missionCompletedOnExecutionFrameCount = 0;
            NotifyMissionEvent(clMissionDefs.MISSION_EVENT_CHALLENGE_COMPLETED, param, null);
        }
    }

    //---------------------------------------------------------------
    public static void EvaluateMissionSlotsCompletion()
    {
        if (disableSystem) return;

        for (int ct = 0; ct < clMissionDefs.MISSION_COUNT; ct++)
        {
            // Inactive slots hold missions completed earlier, and the profile already records
            // them.
            if (missionSlots[ct].slotActive == 0) 
                continue;

            // id of the mission being inspected
            int missionID = missionSlots[ct].missionID;
            pProfilesMissionData.pStatus[missionID].pExecutedAmount = missionSlots[ct].executedAmount;
            pProfilesMissionData.pStatus[missionID].pCompleted = missionSlots[ct].missionDone;
        }

        // The save runs only once an instance exists, so the profile can be updated before Awake
        // without writing.
        clMissionSystem missionManager = GetInstance();
        if (missionManager != null)
            missionManager.mSaveData();
    }
    //---------------------------------------------------------------
    public bool MissionsAccomplished()
    {
        if (disableSystem) return false;

        for (int ct = 0; ct < clMissionDefs.MISSION_COUNT; ct++)
        {
            // Only missions completed during this session count here, since reloading slots resets
            // the flag.
            if (missionSlots[ct].displayEndGameAchievement == 1)
                return true;
        }
        return false;
    }
    //----------------------------------------------------------------
    public static int GetMissionsAccomplishedCount()
    {
        int count = 0;
        for (int ct = 0; ct < clMissionDefs.MISSION_COUNT; ct++)
        {
            // Counts from the profile, so a completion shows up only after
            // EvaluateMissionSlotsCompletion has copied it over.
            if (pProfilesMissionData.pStatus[ct].pCompleted == 1) count++;
        }
        return count;
    }

    //---------------------------------------------------
    public static void ReloadMissionSlots()
    {
        if (disableSystem) return;

        for (int mClass = 0; mClass < clMissionDefs.MISSION_COUNT; mClass++)
        {
            // mission id in the profiles array
            int missionIndex = mClass;

            // A completed mission keeps its id but stays inactive, so events never reach it again.
            if (pProfilesMissionData.pStatus[missionIndex].pCompleted == 1)
            {
                missionSlots[mClass].missionID = missionIndex;
                missionSlots[mClass].slotActive = 0;
            }
            else
            {
                // current mission state
                missionSlots[mClass].missionID = missionIndex;
                missionSlots[mClass].missionClass = mClass;
                missionSlots[mClass].slotActive = 1;
                missionSlots[mClass].missionDone = 0;

                // retrieve execution amount from profile data
                if (clMissionDefs.missionDefinitions[missionIndex].overTime)
                    missionSlots[mClass].executedAmount = pProfilesMissionData.pStatus[missionIndex].pExecutedAmount;
                else
                    missionSlots[mClass].executedAmount = 0;

                missionSlots[mClass].displayInGameAchievement = 0;
                missionSlots[mClass].displayEndGameAchievement = 0;
            }
        }
    }
    //---------------------------------------
    private static void BuildMissionSlotsScanIndexes()
    {
        // For each event, the first slot whose definition has that event sets start and end, and
        // end grows while the next slots match. With events [0,0,1,1,1,2], event 1 covers slots 2
        // to 4. A later run of the same event after a gap is not included. An event with no
        // matching definition keeps its stored values, which are 0 and 0 after Awake.
        for (int eventName = 0; eventName < clMissionDefs.KNOWN_MISSION_EVENT_TYPES_COUNT; eventName++)
        {
            // scan index flag for the current class been processed
            bool classFound = false;
            // scan all missions in the mission slots
            for (int slotIndex = 0; slotIndex < clMissionDefs.MISSION_COUNT; slotIndex++)
            {
                if (!classFound) // searching for class boundary
                {
                    // a slot for the current event
                    if (eventName == clMissionDefs.missionDefinitions[slotIndex].missionEvent)
                    {
                        classFound = true;
                        missionClassScanStartIndex[eventName] = slotIndex;
                        missionClassScanEndIndex[eventName] = slotIndex;
                    }
                }
                else
                {
                    // either missions are not sorted or we reached the end of the event class area
                    if (eventName != clMissionDefs.missionDefinitions[slotIndex].missionEvent)
                        break;

                    // this is still part of the missions class area
                    missionClassScanEndIndex[eventName] = slotIndex;
                }
            }
        }
    }
    //---------------------------------------
    public static int NotifyMissionEvent(int eventName, int paramCount, UnityEngine.Object paramData = null)
    {
        // The result is COMPLETED if any slot completed, otherwise NOT_COMPLETED if any slot
        // reported that, otherwise NOT_RELEVANT.
        int returnState = clMissionDefs.MISSION_RESULT_NOT_RELEVANT;
        int operationResult = clMissionDefs.MISSION_RESULT_NOT_RELEVANT;

        if (disableSystem || ignoreMissionNotifications)
            return returnState;

        // eventName must be below KNOWN_MISSION_EVENT_TYPES_COUNT to index the range arrays.
        for (int classIndex = missionClassScanStartIndex[eventName]; classIndex <= missionClassScanEndIndex[eventName]; classIndex++)
        {
            // skip non active slots
            if (missionSlots[classIndex].slotActive == 0)
                continue;

            // skip missions which are already complete
            if (missionSlots[classIndex].missionDone == 1)
                continue;

            // id on the mission profile 
            int missionID = missionSlots[classIndex].missionID;

            // check if there is any handler for the event handling
            if (clMissionDefs.missionDefinitions[missionID].evaluateConditionsCallBack != null)
                operationResult = clMissionDefs.missionDefinitions[missionID].evaluateConditionsCallBack(eventName, paramCount, paramData, classIndex);
            else
                operationResult = clMissionDefs.MISSION_RESULT_NOT_RELEVANT;

            switch (operationResult)
            {
                // event ignored, but the mission is also still not completed
                case clMissionDefs.MISSION_RESULT_NOT_COMPLETED:
                    // A NOT_COMPLETED result never replaces a COMPLETED one from an earlier slot.
                    if (returnState != clMissionDefs.MISSION_RESULT_COMPLETED)
                        returnState = clMissionDefs.MISSION_RESULT_NOT_COMPLETED;

                    // keep the immediate evaluation flag active if the mission being ignored expects it
                    if (clMissionDefs.missionDefinitions[missionID].requireImmediateEvaluation)
                        immediateEvaluationRequestFlag = true;
                    break;

                // mission event executed and mission completed
                case clMissionDefs.MISSION_RESULT_COMPLETED:

                    // mark the mission as complete
                    missionSlots[classIndex].missionDone = 1;

                    // mark for in game display and for end of game display
                    missionSlots[classIndex].displayInGameAchievement = 1;
                    // The in-game flag drives the pop-up. The end-game flag is what
                    // MissionsAccomplished reports.
                    missionSlots[classIndex].displayEndGameAchievement = 1;

                    // register completition with the mission display system
                    clMissionSystem missionManager = GetInstance();
                    if (missionManager != null)
                    {
                        // Queues the slot for the pop-up shown by
                        // processInGameMissionAchievementDisplay.
                        missionManager.inGameAchievementDisplayData.RegisterMissionSlotCompleted(classIndex);
                    }
                    else Debug.Log("ERROR: Mission system manager instance is null!");

                    // keep the immediate evaluation flag active if the mission needs
                    if (clMissionDefs.missionDefinitions[missionID].requireImmediateEvaluation)
                        immediateEvaluationRequestFlag = true;

                    returnState = operationResult;

                    // register a another mission completition
                    ++missionCompletedOnExecutionFrameCount;
                    // Process turns this into one challenge-completed event on its next run.
                    missionCompletedProcessFlag = true;
                    break;

                // default plus suppress warning when evaluating the enum
                case clMissionDefs.MISSION_RESULT_NOT_RELEVANT:
                default:
                    break;
            }
        }
        return returnState;
    }
    //--------------------------------------------------------
    public static void ResetProfileData()
    {
        pProfilesMissionData.pVersion = 1;
        // The size 100 is fixed and matches the file layout read and written below, so
        // MISSION_COUNT must not exceed it.
        pProfilesMissionData.pStatus = new clMissionDefs.stMissionStatus[100];
        for (int ct = 0; ct < 100; ct++)
        {
            pProfilesMissionData.pStatus[ct].pExecutedAmount = 0;
            pProfilesMissionData.pStatus[ct].pCompleted = 0;
        }
    }
    //--------------------------------------------------------
    public static void ResetMissionSlotsForNewRun()
    {
        if (disableSystem)
            return;

        for (int slotCt = 0; slotCt < clMissionDefs.MISSION_COUNT; slotCt++)
        {
            // skip non active slots
            if (missionSlots[slotCt].slotActive == 0) 
                continue;
            // skip missions which are already complete
            if (missionSlots[slotCt].missionDone == 1) 
                continue;
            // this would not be a valid slot anyway for the current profile
            if (missionSlots[slotCt].missionID == -1) 
                continue;

            // delete non persistent execution info
            int slotProfileIdx = missionSlots[slotCt].missionID;

            // Only per-run missions lose their progress at a new run; missions measured over time
            // keep their accumulated amount.
            if (clMissionDefs.missionDefinitions[slotProfileIdx].overTime == false)
            {
                missionSlots[slotCt].executedAmount = 0;
                missionSlots[slotCt].bufferValue= 0;
            }
        }
    }
    //------------------------------------------------------
    public static void ResetMissionSlotsForProfileLoading()
    {
        if (disableSystem) return;

        for (int slotCt = 0; slotCt < clMissionDefs.MISSION_COUNT; slotCt++)
        {
            // initialize the slot with empty data
            missionSlots[slotCt].slotActive = 0;
            // An id of -1 marks an empty slot, which ResetMissionSlotsForNewRun skips.
            missionSlots[slotCt].missionID = -1;
            missionSlots[slotCt].missionDone = 0;
            missionSlots[slotCt].missionClass = 0;
            missionSlots[slotCt].executedAmount = 0;
            missionSlots[slotCt].displayInGameAchievement = 0;
            missionSlots[slotCt].displayEndGameAchievement = 0;
            missionSlots[slotCt].bufferValue = 0;
        }
    }
    //-------------------------
    public static void SetMissionSystemActive(bool state)
    {
        // SetupMissionSystemSlots and the other entry points check this flag on each call.
        disableSystem = !state;
    }
    //-----------------------------------------------------
    public void mLoadData()
    {
        FileStream pStream = null;
        try
        {
            // The file is an int32 version followed by 100 pairs of int32 (executed amount,
            // completed), 804 bytes in all.
            pStream = new FileStream(pFilePath, FileMode.Open);
            BinaryReader pReader = new BinaryReader(pStream);
            if (pReader != null)
            {
                // mission profiles version
                pProfilesMissionData.pVersion = pReader.ReadInt32();

                // load profiles incremental data
                for (int ct = 0; ct < 100; ct++)
                {
                    // pStatus must already be allocated by ResetProfileData. A short file throws
                    // partway, and entries read before that stay loaded.
                    pProfilesMissionData.pStatus[ct].pExecutedAmount = pReader.ReadInt32();
                    pProfilesMissionData.pStatus[ct].pCompleted = pReader.ReadInt32();
                }
            }
            // If an exception is thrown before this point, the finally below closes the stream.
            pReader.Close();
            pStream.Close();
        }
        catch (Exception ex)
        {
            // Failures are only logged; the profile keeps whatever was loaded or reset before.
            Debug.Log("clMissionSystem::mLoadData -> Exception: " + ex.ToString());
        }
        finally
        {
            if (pStream != null)
                pStream.Close();
        }
    }
    //-----------------------------------------------------
    public void mSaveData()
    {
        FileStream pStream = null;
        try
        {
            // FileMode.Create truncates an existing file, so every save rewrites the whole
            // profile.
            pStream = new FileStream(pFilePath, FileMode.Create);
            BinaryWriter pWriter = new BinaryWriter(pStream);
            if (pWriter != null)
            {
                // save version in case data structure for saving changes through ammendments in the future 
                pWriter.Write(pProfilesMissionData.pVersion);

                // save incremental data for all missions
                for (int ct = 0; ct < 100; ct++)
                {
                    pWriter.Write(pProfilesMissionData.pStatus[ct].pExecutedAmount);
                    pWriter.Write(pProfilesMissionData.pStatus[ct].pCompleted);
                }
            }
            pWriter.Close();
            pStream.Close();
        }
        catch (Exception ex)
        {
            Debug.Log("clMissionSystem::mSaveData -> Exception: " + ex.ToString());
        }
        finally
        {
            if (pStream != null)
                pStream.Close();
        }
    }
    //--*--*--*--*--*--*--*--*-- */
    // class to handle creation of in game display feedback for mission completition
    //--*--*--*--*--*--*--*--*-- */
    public class clIngameAchievementDisplayData
    {
        // used for calling to class variables 
        public clMissionSystem manager;

        public clIngameAchievementDisplayData(clMissionSystem manager_)
        {
            manager = manager_;
            // The queue is created before the reset because the reset drains it.
            slotQueue = new Queue<int>();
            resetInGameMissionAchievementDisplay();
        }

        // queue of mission to be displayed in game
        public Queue<int> slotQueue;

        // mission slot being displayed
        public int currentSlotID;

        // display state
        public int currentState;

        /// <summary>
        /// When this compares equal to null, either because it was set so or because Unity reports
        /// a destroyed component as null, the display returns to idle.
        /// </summary>
        public clMissionFeedback feedbackScript;

        public const int STATE_IDLE = 0;
        public const int STATE_DISPLAY_WAIT = 1;

        //--------------------------
        public void RegisterMissionSlotCompleted(int slotID_)
        {
            slotQueue.Enqueue(slotID_);
        }
        //---------------------------------------------------
        public void resetInGameMissionAchievementDisplay()
        {
            // -1 means no slot is being shown.
            currentSlotID = -1;
            while (slotQueue.Count != 0)        
                slotQueue.Dequeue();  

            currentState = STATE_IDLE;
            if (feedbackScript != null)
            {
                // Destroys any pop-up still on screen so a reset leaves nothing visible.
                DestroyObject(feedbackScript.gameObject);
                feedbackScript = null;
            }
        }
        //--------------------------------------------------
        public void processInGameMissionAchievementDisplay()
        {
            switch (currentState)
            {
                case STATE_IDLE:
                    // anything in the queue
                    if (slotQueue.Count != 0)
                    {
                        // Only one pop-up is shown at a time; further completions wait in the
                        // queue.
                        currentSlotID = slotQueue.Dequeue();
                        int completedMissionId = clMissionSystem.missionSlots[currentSlotID].missionID;

                        GameObject fbackObj = Instantiate(manager.feedbackPrefab);
                        if (fbackObj != null)
                        {
                            feedbackScript = fbackObj.GetComponent<clMissionFeedback>();
                            if (feedbackScript == null)
                            {
                                Debug.Log("ERROR: Unable to retrieve feedback script from feedback prefab!");
                                // The state stays idle and the dequeued slot is not retried, so
                                // the next queued slot is tried on a later frame.
                                break;
                            }
                            // The mission description is shown in the current language index.
                            feedbackScript.SetText(clMissionDefs.missionDefinitions[completedMissionId].missionDesc[clGameData.pLocalization.pLanguageIdx]);
                        }
                        else Debug.Log("ERROR: Unable to instantiate mission feedback object");

                        // Also reached when instantiation fails; the null script then sends the
                        // state back to idle on the next frame.
                        currentState = STATE_DISPLAY_WAIT;
                    }
                    
                    break;

                case STATE_DISPLAY_WAIT:

                    // wait for the feedback script to call us back
                    if (feedbackScript == null)
                    {
                        currentState = STATE_IDLE;
                    }
                   
                    break;
                
            }

        }
    }

}
