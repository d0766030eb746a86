/*
 * Builds and drives the play field's ladder of steps and nodes, and decides when a road-block
 * request loads a new enemy batch. Init caches the enemy factory, jumper and dispenser from
 * clGameRefs and instantiates the steps. The first Process call then flattens every step's nodes
 * into nodesArray, so Init must run before Process. Later Process calls watch for the jumper's
 * death, turn road-block requests into batch loads and always end by processing every step.
 * RequestLoadNextEnemyBatch is static and only raises a shared flag, which the next IDLE Process
 * call consumes.
 */
using UnityEngine;

public class clMaestro : MonoBehaviour {
	
	public const float MIN_SCREEN_Y_PERCENT = 0.2f;
	
	public const int STATE_INIT = -1;
	public const int STATE_IDLE = 0;
	public const int STATE_WAIT_PLAYER_GONE = 1;
	public const int STATE_WAIT_ENEMIES_GONE = 2;
	public const int STATE_GAME_OVER = 333;
	
	public const int STEPS_COUNT = 9;
	public const int NODES_PER_STEP = 7;
	
	public int currentState;
	
	public GameObject stepsPrefab;
	public clStep[] stepsArray;
	public clNode[] nodesArray;
	public static Vector3[] stepPositions;
	
	private clEnemyFactory enemyFactory;
	private clJumper jumper;
	private clEnemyDispenser enemyDispenser;
	private float elapsedTime;
	private static bool roadBlockSpawnFlag = false;
	
	private bool firstRun;
	
	private int emptyRoadCounter;
	private int emptyRoadTarget;
	
	public static Vector3 GetStepPositionForIndex (int idx)
	{
		// Steps sit 2 units apart along z from a base of 5 past roadBirthZ; for example, index 3
		// gives z = 11 + roadBirthZ.
		return new Vector3(0, 0, 5f + clRoadManager.roadBirthZ + (2f * idx) );
	}
	
	
	void GenerateLadder()
	{
		stepPositions = new Vector3[STEPS_COUNT];
		for(int i=0; i<STEPS_COUNT; i++)
		{
			stepPositions[i] = GetStepPositionForIndex(i);
		}
		
		stepsArray = new clStep[STEPS_COUNT];
		for(int i=0; i<STEPS_COUNT; i++)
		{
			GameObject newStepObject = GameObject.Instantiate(stepsPrefab);
			newStepObject.name = "Step " + i;
			newStepObject.transform.parent = this.transform; //Move this game object to the ladder
			newStepObject.transform.localPosition = GetStepPositionForIndex(i);
			
			clStep script = newStepObject.GetComponent<clStep>();
			// A prefab without clStep stops the loop and leaves the remaining slots null, and
			// Process and SetupLadderNodes would then throw on those slots.
			if(script)
			{
				stepsArray[i] = script;
				stepsArray[i].id=i;
				stepsArray[i].currentIndex = i;
				stepsArray[i].currentState = clStep.eStepState.IDLE;
			}
			else
			{
				Debug.Log("ERROR: Unable to step at index: " + i);
				break;
			}
		}
	}
	
	public void SetupLadderNodes()
	{
		nodesArray = new clNode[STEPS_COUNT*NODES_PER_STEP];
		
		int c=0;
		for(int i=0; i<STEPS_COUNT; i++)
		{
			for(int j=0; j<NODES_PER_STEP; j++)
			{
				// c equals i * NODES_PER_STEP + j, the same formula GetNodeIndex uses, so worldId
				// is also the node's index in nodesArray; for example, step 2 and node 3 give 17.
				// Each step's nodeArray must hold at least NODES_PER_STEP nodes.
				nodesArray[c] = stepsArray[i].nodeArray[j];
				nodesArray[c].localId = j;
				nodesArray[c].worldId = c;
	
				c++;
			}
		}
	}
	
	// Use this for initialization
	public void Init () {
		
		// cache ptr's to clMaestro
		enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;
		jumper = clGameRefs.pEngine.pScript.jumper;
		enemyDispenser = clGameRefs.pEngine.pScript.enemyDispenser;
			
		firstRun = true;
		GenerateLadder ();
		if(clEngine.tutorialModeActive)
		{
			// emptyRoadTarget is how many road-block requests are skipped between two loads.
			// Starting the counter at the target makes the first request load at once.
			emptyRoadTarget = 0;
		}
		else
		{
			emptyRoadTarget = 1;			
		}
		emptyRoadCounter = emptyRoadTarget;
		currentState = STATE_INIT;
	}
	
	public void DecrementEmptyRoad()
	{
		// This call only lowers a target that is above 1, so it never takes the target below 1;
		// with Init's values of 0 or 1 it leaves the target unchanged.
		if (emptyRoadTarget > 1) emptyRoadTarget--;
	}
					
	
	public void Finish()
	{
		
	}
	
	public void NotifyEnemyHasBeenKilled(int enemyID)
	{
	}
	
	// Update is called once per frame
	public void Process () {
		
		switch(currentState)
		{
		case STATE_INIT:

			SetupLadderNodes();
			elapsedTime = 0.0f;

			// The flag is static, so it is cleared here to keep a request raised before this round
			// from loading a batch.
			roadBlockSpawnFlag = false;
			currentState = STATE_IDLE;
			
			break;
			
		case STATE_IDLE:
			
			// On death the HUD is disabled and spawning halted, then the state waits until the
			// jumper reaches DEAD.
			if (jumper.willDie)
			{
				clGameRefs.pHUD.pScript.mEnabled (false);
				enemyDispenser.Halt ();
				currentState = STATE_WAIT_PLAYER_GONE;
			}
			else
			{
				
				if(roadBlockSpawnFlag)
				{
					// With a target of 1 the loads alternate. The counter starts at 1, so the
					// first request loads and sets it to 0. The second request only raises it to
					// 1, and the third loads again.
					if(emptyRoadCounter>=emptyRoadTarget)
					{
						emptyRoadCounter = 0;
						LoadEnemyBatchOnRoadBlock();
					} else {
						emptyRoadCounter++;
					}
				}
				
				// The flag is cleared on every IDLE frame, so several requests raised within one
				// frame count as a single request.
				roadBlockSpawnFlag = false;
			}
			break;
			
		case STATE_WAIT_PLAYER_GONE:
			if(jumper.currentState == clJumper.ePlayerState.DEAD)
			{
				currentState = STATE_GAME_OVER;
			}
			break;
		case STATE_WAIT_ENEMIES_GONE:
			if(enemyDispenser.waveIsCleared)
			{
				currentState = STATE_GAME_OVER;
			}
			break;
		}
		
		// Steps are processed in every state, including the INIT frame.
		for(int i=0; i<STEPS_COUNT; i++)
		{
			stepsArray[i].Process();
		}
	}
	
	public void NotifyPlayerIsDeadAndGone()
	{
		currentState = STATE_GAME_OVER;
	}
	
	public int GetNodeIndex(int stepID, int nodeLocalId)
	{
		return stepID * NODES_PER_STEP + nodeLocalId;
	}
	
	public int GetStepIdAtRelativePosition(int relativeStepPosition)
	{
		for(int i=0; i<STEPS_COUNT; i++)
		{
			// The search matches on the step's current position and returns its fixed id. It
			// returns -1 when no step matches, so callers must check for that value.
			if (stepsArray[i].currentIndex == relativeStepPosition) return stepsArray[i].id;
		}
		
		Debug.Log ("ERROR: Unable to get the step ID from the given relative step position of: " + relativeStepPosition );
		
		return -1;
	}
	
	
	public void PlaceEnemyAtNode(int enemyID, int targetNode, int param)
	{
		enemyFactory.enemyArray[ enemyID ].StartEnemy( targetNode, param);
	}
	
	
	public static void RequestLoadNextEnemyBatch()
	{
		// In tutorial mode the flag is never raised, so road blocks load no batches.
		if(!clEngine.tutorialModeActive)
			roadBlockSpawnFlag = true;
	}
	
	public void LoadEnemyBatchOnRoadBlock()
	{
		enemyDispenser.EvaluateNextPatternReadyToLoad();
	}
	
	
	public bool SetupAirStrike()
	{
		int airStrikePlaneID = enemyDispenser.SpawnEnemy(	clEnemyFactory.cENEMY_G	);
		

		
		// SpawnEnemy reports failure as -1, and only a successful spawn records the mission event
		// and starts the plane at node 0.
		if(airStrikePlaneID != -1)
		{
			clMissionSystem.NotifyMissionEvent(	clMissionDefs.MISSION_EVENT_AIR_STRIKE, 1, null);
			enemyFactory.enemyArray[airStrikePlaneID].StartEnemy( 0, 0);
			
			return true;
		}
		
		return false;
	}
			
}
