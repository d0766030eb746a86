using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pattern data read by clEnemyDispenser: what each road block spawns, per category, and the
/// shuffle lists that choose the next pattern of a difficulty.
/// </summary>
public class clPatternDefs
{
	/// <summary>
	/// Category of a pattern; the value is the category's index in pPatternData.pAllPatterns.
	/// </summary>
	public enum ePatternType
	{
		EASY		= 0,
		MEDIUM		= 1,
		HARD		= 2,
		COINS		= 3,
		TUTORIAL	= 4,
	}

	/// <summary>
	/// One row of a pattern, spawned on one step of the ladder. Each array holds one value per node
	/// of the step (clMaestro.NODES_PER_STEP, 7). nodeInstruction 0 spawns the enemy type
	/// nodeParamA (a clEnemyFactory type id) at that node and passes nodeParamB to StartEnemy;
	/// -1 leaves the node empty. patternInstruction is -1 (no instruction).
	/// </summary>
	public struct stStepperPattern
	{
		public stStepperPattern(int patternInstruction, int[] nodeInstruction, int[] nodeParamA, int[] nodeParamB)
		{
			this.patternInstruction = patternInstruction;
			this.nodeInstruction = nodeInstruction;
			this.nodeParamA = nodeParamA;
			this.nodeParamB = nodeParamB;
		}
		public int patternInstruction;
		public int[] nodeInstruction;
		public int[] nodeParamA;
		public int[] nodeParamB;
	}

	/// <summary>
	/// The patterns of one category. Each pattern is an array of at most clMaestro.STEPS_COUNT (9)
	/// rows.
	/// </summary>
	public struct stPatternBlock
	{
		public List<stStepperPattern[]> pPattern;
	}

	/// <summary>
	/// The five categories, indexed by ePatternType.
	/// </summary>
	public struct stPatternData
	{
		public stPatternBlock[] pAllPatterns;
	}

	/// <summary>
	/// One entry of a fixed sequence: the category and the pattern index in it.
	/// </summary>
	public struct stPatternSequence
	{
		public stPatternSequence(ePatternType patternType, int index)
		{
			this.patternType = patternType;
			this.index = index;
		}
		public ePatternType patternType;
		public int index;
	}

	//////////////////////////////////////////////////////////
	// PATTERNS
	//
	// A pattern is read from its last row to its first: the last row lands on step 0, the step the
	// player meets first, so the rows read as the road seen from the player, far end at the top.
	// Nodes 0..6 run across the road from left to right; node 2 is the left lane (track 0), node 4
	// the right lane (track 1), node 3 between them.
	//
	// nodeParamA type ids (clEnemyFactory): 1 coin, 2 crate (nodeParamB -1 a random weapon,
	// 9 a tank ride), 3 zombie, 4 barrel, 5 red barrel, 6 mine, 7 big zombie, 8 spool.
	// The bullet, air strike, boss, boss bomb and tank are spawned by code, never by a pattern.
	//////////////////////////////////////////////////////////
	public static stPatternData pPatternData = new stPatternData { pAllPatterns = new stPatternBlock[]
	{
		// EASY. Pattern 0 opens every run and is not drawn again.
		new stPatternBlock { pPattern = new List<stStepperPattern[]>
		{
			// 0: coins on the left lane, where the player starts
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 1: a zombie on the left lane, coins on the right
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 2: a barrel on the right lane, a crate on the left further on
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 2, 0, 0, 0, 0}, new int[]{ 0, 0,-1, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 4, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 3: a mine on the left lane, coins behind it, a zombie on the right
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 6, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
		}},

		// MEDIUM
		new stPatternBlock { pPattern = new List<stStepperPattern[]>
		{
			// 0: a crate, then a zombie on each lane, then coins
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 1, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 3, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 2, 0, 0, 0, 0}, new int[]{ 0, 0,-1, 0, 0, 0, 0}),
			},
			// 1: a big zombie and a red barrel side by side, then a mine on each lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 6, 0, 6, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 7, 0, 5, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 2: zombies on the left lane, a barrel and coins on the right
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 4, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
		}},

		// HARD
		new stPatternBlock { pPattern = new List<stStepperPattern[]>
		{
			// 0: a mine on the left lane, zombies on the right, a spool coming down the left
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 8, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 6, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 1: a crate, a zombie crowd, then a big zombie on each lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 7, 0, 7, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0, 0, 0,-1,-1}, new int[]{ 0, 0, 3, 3, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 2, 0, 0}, new int[]{ 0, 0, 0, 0,-1, 0, 0}),
			},
			// 2: a tank crate, a zombie, mines, then a red barrel on each lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 5, 0, 5, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 6, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 6, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 2, 0, 0, 0, 0}, new int[]{ 0, 0, 9, 0, 0, 0, 0}),
			},
			// 3: a coin, spools down each lane, then a zombie on each lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 3, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 8, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 8, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
		}},

		// COINS
		new stPatternBlock { pPattern = new List<stStepperPattern[]>
		{
			// 0: a line of coins on the left lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 1: a line of coins on the right lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 2: coins on the left lane, then on the right
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 1, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 1, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
		}},

		// TUTORIAL. Used in order: pattern 0 when the tutorial starts, then one pattern per
		// clTutorial step that asks for a batch; the list ending halts the dispenser.
		new stPatternBlock { pPattern = new List<stStepperPattern[]>
		{
			// 0: tutorial start, lane changes only: nothing
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 1: DODGE_ZOMBIE_TO_RIGHT: a zombie on the left lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 2: DASH_MINES: a mine on each lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 6, 0, 6, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 3: DASH_BARRELS: a barrel on each lane
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 4, 0, 4, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 4: DASH_ZOMBIE_CROWD: a small crowd across the road
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0, 0, 0,-1,-1}, new int[]{ 0, 0, 3, 3, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 5: WEAPON_SELECT, first weapon: two zombies
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1, 0,-1,-1}, new int[]{ 0, 0, 0, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1,-1,-1,-1}, new int[]{ 0, 0, 3, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 6: WEAPON_SELECT, second weapon: more zombies
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 3, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0,-1, 0,-1,-1}, new int[]{ 0, 0, 3, 0, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
			// 7: AIR_STRIKE: two crowds across the road
			new stStepperPattern[]
			{
				new stStepperPattern(-1, new int[]{-1,-1, 0, 0, 0,-1,-1}, new int[]{ 0, 0, 3, 3, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1,-1,-1,-1,-1,-1}, new int[]{ 0, 0, 0, 0, 0, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
				new stStepperPattern(-1, new int[]{-1,-1, 0, 0, 0,-1,-1}, new int[]{ 0, 0, 3, 3, 3, 0, 0}, new int[]{ 0, 0, 0, 0, 0, 0, 0}),
			},
		}},
	}};

	//////////////////////////////////////////////////////////
	// SHUFFLE LISTS
	//
	// Pattern indexes of one difficulty, remixed at the start of every run; the dispenser walks a
	// list from entry 1 (easy, after pattern 0) or entry 0 (medium, hard) and moves on at its end.
	// Every entry must name a pattern of its difficulty.
	//////////////////////////////////////////////////////////

	/// <summary>
	/// Four entries: with the starting pattern, easy ends after 4 patterns, as its target of 3 does.
	/// An entry of 0 is re-rolled from 0..Length-1 until it is not 0, so Length must be at least 2
	/// and at most the number of easy patterns.
	/// </summary>
	public static int[] lstEasyIndexShuffle = new int[] { 0, 1, 2, 3 };

	/// <summary>
	/// Nine entries: medium ends after 9 patterns, as its target of 8 does.
	/// </summary>
	public static int[] lstMediumIndexShuffle = new int[] { 0, 1, 2, 0, 1, 2, 0, 1, 2 };

	/// <summary>
	/// Every end of this list speeds the road up and remixes it: eight entries, a speed-up every
	/// eight hard patterns.
	/// </summary>
	public static int[] lstHardIndexShuffle = new int[] { 0, 1, 2, 3, 0, 1, 2, 3 };

	/// <summary>
	/// Played after a boss is beaten, then the dispenser goes back to its patterns.
	/// </summary>
	public static stPatternSequence[] cPAT_SEQ_COINS_AFTER_BOSS = new stPatternSequence[]
	{
		new stPatternSequence(ePatternType.COINS, 0),
		new stPatternSequence(ePatternType.COINS, 1),
	};

	/// <summary>
	/// Shuffles the list in place.
	/// </summary>
	public static void mPatternMixer(ref int[] aList)
	{
		for(int i = aList.Length - 1; i > 0; i--)
		{
			int j = Random.Range(0, i + 1);
			int temp = aList[i];
			aList[i] = aList[j];
			aList[j] = temp;
		}
	}
}
