/*
 * Decides what spawns by walking pattern data. Each pattern is an array of steps read from the end
 * toward the front, and each step's node instructions spawn pooled enemies through the factory and
 * hand them to the maestro for placement. Pattern mode walks shuffled easy, medium and hard lists,
 * inserts a coin pattern every fourth finished pattern and raises difficulty and scroll speed.
 * Tutorial mode runs the tutorial list in order and halts at its end. Sequence mode plays a fixed
 * list of type and index pairs, then falls back to pattern mode. Init must run before any start
 * method.
 */
using UnityEngine;

public class clEnemyDispenser : MonoBehaviour {


	public const int STATE_IDLE = 0;
	public const int STATE_ACTIVE = 1;
	public const int STATE_ACTIVE_BOSS = 2;
	public const int STATE_GAME_OVER = 3;
	public const int STATE_WAVE_HALT = 4;

	/// <summary>
	/// Raised by SpawnEnemy and lowered by NotifyEnemyHasBeenKilled, except for objects with
	/// bypassEnemyCount. Process watches it reach zero to end the boss phase and the wave halt.
	/// </summary>
	public int enemyCount;
	public int maxEnemyCount;

	public const int MODE_PATTERN = 0;
	public const int MODE_TUTORIAL = 2;
	public const int MODE_SEQUENCE = 3;

	public int mode = -1;

	/// <summary>
	/// Number of pattern-mode calls to EvaluateNextPatternReadyToLoad left before a boss is
	/// attempted; it starts at 30 and is reset to 40 after each attempt.
	/// </summary>
	public static int bossCount = 30;

	// Pattern
	public int shufflePatternIndex;
	public int shuffleDifficultyIndex;
	public int shufflePatternIndexCount;
	/// <summary>
	/// Indexed by shuffleDifficultyIndex. Pattern mode steps up once the elapsed count exceeds the
	/// entry: on the fourth finished pattern in easy, the ninth in medium, and in hard in practice
	/// only when the shuffle list runs out.
	/// </summary>
	int[] cDIFFICULTY_ELAPSED_PATTERNS_TARGET = {3,8,99999};
	public int shuffleElapsedPatternsCount;
	public int shuffleElapsedPatternsTargetCount;




	public clPatternDefs.ePatternType patternType;
	public clPatternDefs.stPatternBlock patternListPointer;
	public clPatternDefs.stStepperPattern[] patternPointer;
	public int patternIndex;
	/// <summary>
	/// Counts down from the pattern length. Each decrement is the next step to parse, and -1 means
	/// the pattern is finished.
	/// </summary>
	public int patternCursor;
	public bool dumpPatternDebugData = false;

	/// <summary>
	/// Finished patterns since the last coin pattern, not counted while tank riding; reaching
	/// coinPatternTarget loads a random COINS pattern.
	/// </summary>
	public int coinPatternCounter;
	public int coinPatternTarget;
	public clPatternDefs.ePatternType previousPatternType;
	public bool loadedCoinsPattern = false;
	int availableCoinPatternsCount; // get this count after we have the patterns loaded	


	public int sequencePatternIndex;
	public int sequencePatternCursor;
	public clPatternDefs.stPatternSequence[] sequencePatterns;
	 
	public clPatternDefs.stPatternBlock sequencePatternListPointer;
	public clPatternDefs.stStepperPattern[] sequencePatternPointer;

	/// <summary>
	/// Seconds since the boss started or since the last powerup spawned during the boss phase.
	/// </summary>
	public float bossPowerupElapsedTime = 0;


	public int currentState;
	public int subState;
	public bool waveIsCleared = false;

	public int lastEnemyDumpStepID;

	clEnemyFactory enemyFactory;
	clMaestro maestro;

	public int testPatternIndex = -1;
	public int DEBUG_START_AT_PATTERN;

	//-------------------------------
	//
	// SEQUENCE MODE
	public void StartSequenceMode(ref clPatternDefs.stPatternSequence [] thePatternSequence)
	{
		if(dumpPatternDebugData)
		{
			Debug.Log("Requested to start SEQUENCE MODE");
		}
		currentState = STATE_ACTIVE;
		mode = MODE_SEQUENCE;

		sequencePatternIndex = 0;
		sequencePatterns = thePatternSequence; 
		// thePatternSequence needs at least one entry, since entry 0 is loaded at once. The array
		// is kept by reference and read as the sequence advances.
		LoadSequencePattern(thePatternSequence[0].patternType, thePatternSequence[0].index);
	}
	
	//
	//
	//
	
	public void ParseSequencePattern()
	{
		bool keepParsing = true;
		// One call parses every remaining step of the loaded pattern, then loads the next entry
		// and stops. For a pattern of length 3, steps 2, 1 and 0 are spawned, and the next entry
		// is loaded when the cursor reaches -1.
		while(keepParsing)
		{
			// Check for end of PATTERN
			sequencePatternCursor--;
			if(sequencePatternCursor < 0)
			{
				if(dumpPatternDebugData)
				{
					Debug.Log("P - SEQUENCE - End of Pattern");
				}
				
				// Next Pattern
				sequencePatternIndex++;
				
				// Check for end of SEQUENCE
				if(sequencePatternIndex >= sequencePatterns.Length)
				{	
					if(dumpPatternDebugData)
					{
						Debug.Log("P - SEQUENCE - Pattern List ended! REVERTING TO PATTERN MODE");
					}
					// Reverting to pattern mode
					mode = MODE_PATTERN;
					return;
				}
				LoadSequencePattern(sequencePatterns[sequencePatternIndex].patternType, sequencePatterns[sequencePatternIndex].index);
				keepParsing = false;
			}
			else
			{
				if(dumpPatternDebugData)
				{
					Debug.Log("P - SEQUENCE Pattern Step");
				}
				//---
				ParseStepInstructions();
			}
		}	
	}
	
	//
	//
	//
	//
	
	void LoadSequencePattern(clPatternDefs.ePatternType thePatternType, int thePatternIndex)
	{
		if(dumpPatternDebugData)
		{
			Debug.Log("P - SEQUENCE Load Pattern type : "+thePatternType+"  Index " + thePatternIndex);
		}
		// Types map to list slots 0 to 4 in the shared pattern data. An unknown type keeps the
		// previous list.
		switch(thePatternType)
		{
		case clPatternDefs.ePatternType.EASY:
			sequencePatternListPointer = clPatternDefs.pPatternData.pAllPatterns[0];
			break;
		case clPatternDefs.ePatternType.MEDIUM:
			sequencePatternListPointer = clPatternDefs.pPatternData.pAllPatterns[1];
			break;
		case clPatternDefs.ePatternType.HARD:
			sequencePatternListPointer = clPatternDefs.pPatternData.pAllPatterns[2];
			break;
		case clPatternDefs.ePatternType.COINS:
			sequencePatternListPointer = clPatternDefs.pPatternData.pAllPatterns[3];
			break;
		case clPatternDefs.ePatternType.TUTORIAL:
			sequencePatternListPointer = clPatternDefs.pPatternData.pAllPatterns[4];
			break;
		default:
			Debug.Log("ERROR: Unknown pattern type");
			break;
		}
		
		// On a bad index this returns before the cursor is touched, so the sequence cursor stays
		// negative and the next parse moves past this entry.
		if(thePatternIndex >= sequencePatternListPointer.pPattern.Count)
		{
			Debug.Log("ERROR: SEQUENCE - Attempt to get a pattern index out of range. List: "+thePatternType.ToString() +" index: "+thePatternIndex );
			return;
		}
		sequencePatternPointer = sequencePatternListPointer.pPattern[thePatternIndex];
		if(sequencePatternListPointer.pPattern.Count < 1)
		{
			Debug.Log ("ERROR: SEQUENCE Loaded pattern length is < 1; pattern index is: "+ thePatternIndex + " on list: "+thePatternType.ToString());
		}

		// Starts one past the last step; the first decrement lands on the final array element.
		sequencePatternCursor = sequencePatternPointer.Length;
	}
	
	
	//-------------------------------
	//
	//
	
	public void StartTutorialMode()
	{
		currentState = STATE_ACTIVE;
		// The mode is set before LoadPattern so that LoadPattern's test-index override is not
		// applied to the tutorial.
		mode = MODE_TUTORIAL;
		LoadPattern(clPatternDefs.ePatternType.TUTORIAL,0);

		// This executes the first step of the pattern
		// We need this because there are no respawning sources
		// The tutorial control will make enemies available everytime the player
		// finishes an instruction
		ParseFullPattern();
		
	}


	public void LoadPattern(clPatternDefs.ePatternType thePatternType, int thePatternIndex)
	{
		// A test index replaces every requested index outside the tutorial.
		if(testPatternIndex != -1 && (mode != MODE_TUTORIAL))
		{
			Debug.Log("WARNING: Testing pattern index: " + testPatternIndex);
			thePatternIndex = testPatternIndex;
		}

		if(dumpPatternDebugData)
		{
			Debug.Log("P - Load Pattern type : "+thePatternType+"  Index " + thePatternIndex);
		}
		switch(thePatternType)
		{
		case clPatternDefs.ePatternType.EASY:
			patternListPointer = clPatternDefs.pPatternData.pAllPatterns[0];
			break;
		case clPatternDefs.ePatternType.MEDIUM:
			patternListPointer = clPatternDefs.pPatternData.pAllPatterns[1];
			break;
		case clPatternDefs.ePatternType.HARD:
			patternListPointer = clPatternDefs.pPatternData.pAllPatterns[2];
			break;
		case clPatternDefs.ePatternType.COINS:
			patternListPointer = clPatternDefs.pPatternData.pAllPatterns[3];
			break;
		case clPatternDefs.ePatternType.TUTORIAL:
			patternListPointer = clPatternDefs.pPatternData.pAllPatterns[4];
			break;
		default:
			Debug.Log("ERROR: Unknown pattern type");
			break;
		}

		// patternType is updated even when the index check below rejects the load, leaving the old
		// pointer and cursor in place.
		patternType = thePatternType;

		if(thePatternIndex >= patternListPointer.pPattern.Count)
		{
			Debug.Log("ERROR: Attempt to get a pattern index out of range. List: "+patternType.ToString() +" index: "+thePatternIndex );
			return;
		}
		patternPointer = patternListPointer.pPattern[thePatternIndex];
		if(patternListPointer.pPattern.Count < 1)
		{
			Debug.Log ("ERROR: Loaded pattern length is < 1; pattern index is: "+ thePatternIndex + " on list: "+patternType.ToString());
		}

		patternCursor = patternPointer.Length;
		patternIndex = thePatternIndex;
	}


	public void StartPatternMode()
	{
		if(dumpPatternDebugData)
		{
			Debug.Log("P - Start Pattern Mode");
		}
		currentState = STATE_ACTIVE;
		mode = MODE_PATTERN;

		// Without a test index the run starts on the EASY list at DEBUG_START_AT_PATTERN;
		// otherwise the current patternType is kept and the test pattern is loaded.
		if(testPatternIndex == -1)
		{
			LoadPattern(clPatternDefs.ePatternType.EASY, DEBUG_START_AT_PATTERN);
		}
		else
		{
			LoadPattern(patternType, testPatternIndex);
		}

		// The shuffle resets to easy with a target of 3 elapsed patterns, and the coin countdown
		// starts at 4.
		shuffleDifficultyIndex = 0;
		shufflePatternIndex = 0;
		shufflePatternIndexCount = clPatternDefs.lstEasyIndexShuffle.Length;
		shuffleElapsedPatternsCount = 0;
		shuffleElapsedPatternsTargetCount = cDIFFICULTY_ELAPSED_PATTERNS_TARGET[shuffleDifficultyIndex];

		loadedCoinsPattern = false;
		coinPatternCounter = 0;
		coinPatternTarget = 4;
		availableCoinPatternsCount = clPatternDefs.pPatternData.pAllPatterns[3].pPattern.Count;
	}


	public void ParseFullPattern()
	{
		bool keepParsing = true;
		if(mode == MODE_TUTORIAL)
		{
			// The tutorial plays its list in order with no shuffle or coin logic. Running past the
			// last pattern halts the dispenser, and Process then waits for enemyCount to reach
			// zero.
			while(keepParsing)
			{
				// Check for end of PATTERN
				patternCursor--;
				if(patternCursor < 0)
				{
					// Moving to next pattern
					patternIndex++;
					
					// Check for end of pattern list
					if(patternIndex >= patternListPointer.pPattern.Count)
					{
						Halt();
						return;
					}
					LoadPattern(patternType, patternIndex);
					keepParsing = false;
				}
				else
				{
					ParseStepInstructions();
				}
			}
			return;
		}
		while(keepParsing)
		{
			// Check for end of PATTERN
			patternCursor--;
			
			if(patternCursor < 0)
			{
				if(dumpPatternDebugData)
				{
					Debug.Log("P - End of Pattern");
				}
				// Check if we should send coins
                if (clGameRefs.pEngine.pScript.jumper.isTankRiding == false)
                {
                    coinPatternCounter++;
                }
				// The break skips the shuffle advance for the pattern that just ended. The
				// difficulty type is saved so it can be restored when the coin pattern finishes.
				if(coinPatternCounter >= coinPatternTarget)
				{
					coinPatternCounter = 0;
					loadedCoinsPattern = true;
					previousPatternType = patternType;
					LoadPattern(clPatternDefs.ePatternType.COINS, Random.Range(0,availableCoinPatternsCount));
					keepParsing = false;
					break;
				}


				// If we just finished a pattern that had coins
				// We need to revert to the last pattern difficulty
				if(loadedCoinsPattern)
				{
					loadedCoinsPattern = false;
					patternType = previousPatternType;
				}
				//---------------------
				// Moving to next pattern
				shufflePatternIndex ++;


				shuffleElapsedPatternsCount ++;

				//
				// If the ended pattern was the last one in the shuffle
				// we need to increment the shuffle count
				//
				// Check for end of pattern list
				//
				//
				if(shufflePatternIndex >= shufflePatternIndexCount || shuffleElapsedPatternsCount > shuffleElapsedPatternsTargetCount)
				{
					if(dumpPatternDebugData)
					{
						Debug.Log("P - Pattern index looped!");
					}
					
					switch(patternType)
					{
						// If we are changing the pattern type
					case clPatternDefs.ePatternType.EASY:
						
						if(dumpPatternDebugData)
						{
							Debug.Log("P - Pattern Type changed to MEDIUM!");
						}
						
						shuffleDifficultyIndex ++;
						shufflePatternIndexCount = clPatternDefs.lstMediumIndexShuffle.Length;

						// Add increment to scroll factor
						clEngine.scrollFactor += 0.1f;
						
						// Instant transition to Medium pattern
						patternType = clPatternDefs.ePatternType.MEDIUM;
						break;
						
					case clPatternDefs.ePatternType.MEDIUM:

						if(dumpPatternDebugData)
						{
							Debug.Log("P - Pattern Type changed to HARD!");
						}
						
						shuffleDifficultyIndex ++;
						shufflePatternIndexCount = clPatternDefs.lstHardIndexShuffle.Length;

						// Add increment to scroll factor
						maestro.DecrementEmptyRoad();
						clEngine.scrollFactor += 0.1f;
						
						// Instant transition to Hard pattern
						patternType = clPatternDefs.ePatternType.HARD;
						break;
						
					// HARD stays HARD. Each loop adds 0.2 to the scroll factor and reshuffles the
					// hard list in place before it is read again.
					case clPatternDefs.ePatternType.HARD:
						
						if(dumpPatternDebugData)
						{
							Debug.Log("P - Pattern Type already at HARD! Speed up");
						}
						
						// Add increment to scroll factor
						clEngine.scrollFactor += 0.2f;

						// re-mix the complex shuffle patterns
						clPatternDefs.mPatternMixer(ref clPatternDefs.lstHardIndexShuffle);
						maestro.DecrementEmptyRoad();
						
						break;
						
						
						// If we are not changing the pattern type
					case clPatternDefs.ePatternType.TUTORIAL:
						
						break;
						
					}
					
					// reset the cue to get the shuffle patterns
					shuffleElapsedPatternsCount = 0;
					shuffleElapsedPatternsTargetCount = cDIFFICULTY_ELAPSED_PATTERNS_TARGET[shuffleDifficultyIndex];
					shufflePatternIndex = 0;
					patternIndex = GetShufflePatternIndexForCurrentDifficulty();
				}
				else
				{
					patternIndex = GetShufflePatternIndexForCurrentDifficulty();
				}

				// In easy, a pattern index of 0 is replaced by a random index from 1 to
				// shufflePatternIndexCount - 1, since the integer Random.Range excludes its upper
				// bound.
				if(patternIndex == 0) 
				{
					if(shuffleDifficultyIndex == 0)
					{
						if(mode != MODE_TUTORIAL)
						{
							while(patternIndex == 0)
							{
								patternIndex = Random.Range(0,shufflePatternIndexCount);
							}
						}
					}
				}

				
				// In test mode the counters are pinned so difficulty never advances. LoadPattern
				// replaces the index with testPatternIndex, so the test pattern repeats.
				if(testPatternIndex != -1) 
				{
					shuffleElapsedPatternsCount = 0;
					shuffleElapsedPatternsTargetCount = 99999;
					shufflePatternIndex = 0;
					LoadPattern(patternType, DEBUG_START_AT_PATTERN);
				}
				else
				{
					LoadPattern(patternType,patternIndex);
				}

				

				keepParsing = false;
			}
			else
			{
				if(dumpPatternDebugData)
				{
					Debug.Log("P - Pattern Step; Pattern Index : "+patternIndex+" Cursor: "+patternCursor);
				}
				ParseStepInstructions();
			}
		}
	}
	
	public int GetShufflePatternIndexForCurrentDifficulty()
	{
		// Difficulty 0 to 2 selects the easy, medium or hard shuffle; any higher value reads the
		// hard list.
		switch(shuffleDifficultyIndex)
		{
		case 0:
			return clPatternDefs.lstEasyIndexShuffle[shufflePatternIndex];
		case 1:
			return clPatternDefs.lstMediumIndexShuffle[shufflePatternIndex];
		case 2:
			return clPatternDefs.lstHardIndexShuffle[shufflePatternIndex];
		default:
			return clPatternDefs.lstHardIndexShuffle[shufflePatternIndex];
		}
	}


	void ParseStepInstructions()
	{
		clPatternDefs.stStepperPattern[] thePatternPointer;
		int thePatternCursor;

		// Sequence mode reads its own pointer and cursor, so a sequence runs without disturbing
		// the pattern-mode position.
		if((mode == MODE_PATTERN) || (mode == MODE_TUTORIAL))
		{
			if(dumpPatternDebugData)
			{
				Debug.Log("Parsing PATTERN MODE");
			}
			thePatternPointer = patternPointer;
			thePatternCursor = patternCursor;
		}
		else
		{
			if(dumpPatternDebugData)
			{
				Debug.Log("Parsing SEQUENCE MODE");
			}
			thePatternPointer = sequencePatternPointer;
			thePatternCursor = sequencePatternCursor;

		}
		


		// Evaluate global pattern instructions
		switch(thePatternPointer[thePatternCursor].patternInstruction)
		{
		case -1:
			break;
			
		case 1:
			break;
				
		}

		// Evaluate Node instructions
		for(int nodeIndex = 0; nodeIndex < clMaestro.NODES_PER_STEP; nodeIndex++)
		{
			// Only instruction 0 acts: it spawns type nodeParamA and passes nodeParamB to the
			// maestro with it. Instructions -1 and 1 do nothing.
			switch(thePatternPointer[thePatternCursor].nodeInstruction[nodeIndex])
			{
			case -1:
				break;
			case 0:
			{

				int theType = thePatternPointer[thePatternCursor].nodeParamA[nodeIndex];			
				int theLife = thePatternPointer[thePatternCursor].nodeParamB[nodeIndex];
				int theEnemyIndex = SpawnEnemy(theType);

				// The break leaves only the switch, so one empty pool skips this node and the loop
				// continues with the remaining nodes.
				if(theEnemyIndex == -1)
				{
					Debug.Log("WARNING: Requested enemy with type id: "+theType+ " could not be spwaned at the pattern request! Maybe there is not enough cache?");
					break;
				}
				
				// adjust node index for different number in pattern
				// than in road
				int adjustedNodeIndex = (clMaestro.STEPS_COUNT - thePatternCursor)-1 - (clMaestro.STEPS_COUNT - thePatternPointer.Length);

				int computedNodeIndex = maestro.GetNodeIndex(adjustedNodeIndex, nodeIndex);

				maestro.PlaceEnemyAtNode(theEnemyIndex, computedNodeIndex, theLife);

				if(dumpPatternDebugData)
				{
					Debug.Log("P - Instruction Index: "+nodeIndex+" NI_ENMY "+theType+" param "+theLife+" at node "+computedNodeIndex);
				}
				break;
			}
			case 1:
				break;
				
			}
		}

	}

		
	public int SpawnEnemy(int requestedType)
	{
		// Takes the first free slot of the type. Init gives it a new GUID and re-arms Kill;
		// placing it is left to the caller.
		int enemyIndex = enemyFactory.GetEnemyOfTypeIndex(requestedType);
		if(enemyIndex != -1)
		{
			enemyFactory.enemyArray[enemyIndex].Init();
			if(enemyFactory.enemyArray[enemyIndex].bypassEnemyCount == false)
			{
				enemyCount++;
			}
			return enemyIndex;
		}
		else
		{
			return -1;
		}
	}
		
	//
	//
	//	
	
	public void Init()
	{
		currentState = STATE_IDLE;
		enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;
		maestro = clGameRefs.pEngine.pScript.maestro;
		enemyCount = 0;
		lastEnemyDumpStepID = -1;
		// The three shuffle lists are mixed in place through ref, so every later read sees the new
		// order.
		clPatternDefs.mPatternMixer(ref clPatternDefs.lstEasyIndexShuffle);
		clPatternDefs.mPatternMixer(ref clPatternDefs.lstMediumIndexShuffle);
		clPatternDefs.mPatternMixer(ref clPatternDefs.lstHardIndexShuffle);
	}
	
	public void Finish()
	{
		currentState = STATE_GAME_OVER;
	}

	public void Process()
	{
		switch(currentState)
		{
		case STATE_IDLE:
			break;
			
			
		case STATE_ACTIVE:
			
			switch(mode)
			{
			case MODE_PATTERN:

				break;
			case MODE_SEQUENCE:
				break;
			case MODE_TUTORIAL:
				break;
			}
			
			break;

		case STATE_ACTIVE_BOSS:
			// The boss phase ends once every counted enemy, the boss included, is gone. Props
			// return and the post-boss coin sequence starts.
			if(enemyCount == 0)
			{
				clRoadManager.noPropsMode = false;
				currentState = STATE_ACTIVE;
				StartSequenceMode(ref clPatternDefs.cPAT_SEQ_COINS_AFTER_BOSS);
			}
			else
			{
				bossPowerupElapsedTime += Time.deltaTime;

				// The timer resets only when a powerup actually spawns, so with an empty powerup
				// pool the spawn is retried every frame. Random.Range(0,2) returns 0 or 1, making
				// the two weapon types equally likely.
				if(bossPowerupElapsedTime > 15)
				{
					int theEnemyIndex = SpawnEnemy(clEnemyFactory.cPOWERUP);
					if(theEnemyIndex != -1)
					{
						// Is powerup
						bossPowerupElapsedTime = 0;
						// Random type
						int powerupType = Random.Range(0,2) == 0 ? clPowerUp.cPOWERUP_TYPE_WEAPON_2 : clPowerUp.cPOWERUP_TYPE_WEAPON_5;
						enemyFactory.enemyArray[theEnemyIndex].StartEnemy(3,powerupType);
					}
					
				}
				
			}

			break;

		// Dead State.....
		case (STATE_GAME_OVER):
			break;

		// Wave Halt State.....
		case (STATE_WAVE_HALT):
			// waveIsCleared is set once the count reaches zero and is not cleared anywhere in this
			// class.
			if(enemyCount == 0)
			{
				waveIsCleared = true;
			}
			break;

		}
	}
	
	public bool EvaluateNextPatternReadyToLoad()
	{
		// This returns false during the boss phase too, so no pattern advances until Process
		// returns to STATE_ACTIVE.
		if(currentState != STATE_ACTIVE)
		{
			return false;
		}
		if(mode == MODE_SEQUENCE)
		{
			ParseSequencePattern();
			return true;
		}
		if(clEngine.tutorialModeActive == false)
		{
			if(mode == MODE_PATTERN)
			{
                // Example: from 30, the thirtieth pattern-mode call made while not tank riding
                // reaches 0. A successful boss returns false without parsing; a failed one falls
                // through and the pattern parses as usual.
                if (clGameRefs.pEngine.pScript.jumper.isTankRiding==false)
                {
                    bossCount--;
                }
				if(bossCount <= 0)
				{
					bossCount = 40;
					if(ActivateBoss(0))
					{
						return false;
					}
				}
			}
		}
		ParseFullPattern();

		return true;
	}

	bool ActivateBoss(int bossID)
	{
		if(clEngine.tutorialModeActive == true)
		{
			return false;
		}

		if(currentState != STATE_ACTIVE)
		{
			return false;
		}

		// Spawn boss
		int theEnemyIndex = SpawnEnemy(clEnemyFactory.cENEMY_H);
		if(theEnemyIndex == -1)
		{
			Debug.Log("No Boss enemy_h cache?");
			return false;
		}

		bossPowerupElapsedTime = 0;
		clRoadManager.noPropsMode = true;
		// Puts the boss in the boss state and turns props off. Process then ends this phase once
		// enemyCount reaches zero.
		enemyFactory.enemyArray[theEnemyIndex].StartEnemy(0,0);
		currentState = STATE_ACTIVE_BOSS;
		return true;
	}
	
	public void NotifyEnemyHasBeenKilled(int enemyIndex)
	{
		// Kills are looked up by factory index and must mirror SpawnEnemy's counting; a count
		// below zero is only logged.
		if(enemyFactory.enemyArray[enemyIndex].bypassEnemyCount == false)
		{
			enemyCount--;
		}
		if(enemyCount < 0)
		{
			Debug.Log("Enemy count went bellow zero with enemy index "+enemyIndex);
		}
	}
	
	public void Halt()
	{
		currentState = STATE_WAVE_HALT;
	}

	public void SendEnemiesUnder()
	{
		for(int index = 0; index < enemyFactory.enemyArray.Length; index++)
		{
			// Only occupied slots are told to go under; free pool entries are skipped.
			if(enemyFactory.enemyArray[index].IsAvailable() == false)
			{
				enemyFactory.enemyArray[index].GoUnder();
			}
		}
	}
}
