using UnityEngine;

public class clRoadManager : MonoBehaviour {
	public GameObject roadPrefab;
	public clRoadBlock[] roadBlocks;
	private Vector3[] roadBlockPositions;
	
	/// <summary>
	/// Birth and death positions are derived from this count and from roadBlockLength, so changing
	/// either one moves the recycle points.
	/// </summary>
	public static int  ROAD_BLOCK_COUNT = 5;
	public static float roadBlockLength = 20.0f;
	
	public enum eRoadState
	{
		IDLE				= 0,
		SCROLLING			= 1,
	}
	
	public enum eScrollMode
	{
		NORMAL				=0,
		DASH				=1,
	}
	
	public eRoadState currentState;
	
	public static float scrollSpeed;
	public static float roadBirthZ;
	public static float roadDeathZ;
	public const float cDEFAULT_ROAD_SCROLL_SPEED = -14.0f;
	public const float cDASHING_ROAD_SCROLL_SPEED = -25.0f;
	
	private static clRoadManager instance;
	public static int spawningRoadBlockIndex;//used as a hint to create enemies or not
	public static int roadIndexAheadOfPlayer; //the road just ahead the player, to disable *things* while he passes
	public static int currentRoad;
	
	public static bool noPropsMode;
	
	public static Vector3 GetRoadBlockPositionForIndex( int idx)
	{
		return new Vector3(0.0f,0.0f ,roadBlockLength * idx);
	}
	
	void GenerateRoad()
	{
		//this can be easily replaced by an endless road
		//for now it will generate a set of road blocks
		roadBlockPositions = new Vector3[ROAD_BLOCK_COUNT];
		
		for(int i=0;i< ROAD_BLOCK_COUNT;i++)
		{
			roadBlockPositions[i] = GetRoadBlockPositionForIndex (i);
		}
		
		// This is half a block behind the last spawn slot, because a block is recycled from its
		// death z plus any overshoot; with 5 blocks of 20 it gives 80 - 10 = 70.
		roadBirthZ = GetRoadBlockPositionForIndex (ROAD_BLOCK_COUNT-1).z - roadBlockLength * 0.5f;
		// A block is recycled once it is a block and a half behind the origin, at -30 for a length
		// of 20.
		roadDeathZ = -roadBlockLength * 1.5f;
		roadBlocks = new clRoadBlock[ROAD_BLOCK_COUNT];
		
		for(int i=0;i< ROAD_BLOCK_COUNT;i++)
		{
			// The prefab must carry clRoadBlock; if it does not, the loop stops and leaves null
			// entries that Update and StartScrolling will dereference.
			GameObject aRoad = GameObject.Instantiate ( roadPrefab);
			aRoad.name = "Road " + i;
			aRoad.transform.parent  = this.transform;
			
			aRoad.transform.localPosition = GetRoadBlockPositionForIndex (i);
			
			//as we instantiate we take the opportunity to spot the road block index ahead of the player within the 
			//hack to determine the initial player road, normally it should be = 0
			if(aRoad.transform.localPosition.z < 6.0f)
			{
				if(aRoad.transform.localPosition.z > 0)
				{
					roadIndexAheadOfPlayer = i;//takes first block ahead of player
				}
			}
			
			//pick the road script and save local references
			clRoadBlock roadRef =  aRoad.GetComponent<clRoadBlock>();
			if(roadRef)
			{
				roadBlocks[i] = roadRef;
				roadBlocks[i].id = i;
			}
			else
			{
				Debug.Log("ERROR: Unable to generate road at index: "+i);
				break;
			}
			
		}
	}
	
	// Use this for initialization
	void Awake () {
		instance = this;
		// The road is built in Awake, so roadBlocks exists before any Start calls StartScrolling
		// or SetScrollMode.
		GenerateRoad();
		currentState = eRoadState.IDLE;
	}
	
	public static clRoadManager GetInstance()
	{
		return instance;
	}
	
	void Start () {
		StartScrolling();
	}
	
	public void StartScrolling()
	{
		currentState = eRoadState.SCROLLING;
		// A negative speed moves the blocks toward -z, that is, toward the player and past them.
		scrollSpeed = cDEFAULT_ROAD_SCROLL_SPEED;
		
		for(int i=0;i< ROAD_BLOCK_COUNT;i++)
		{
			roadBlocks[i].StartScrolling();
		}
	}
	
	//changes the scrolling speed and the scrollFactor property will also influence the velocity -> including animations
	public void SetScrollMode( eScrollMode mode)
	{
		switch( mode)
		{
			case eScrollMode.NORMAL:
				scrollSpeed = cDEFAULT_ROAD_SCROLL_SPEED;
				
			break;
			
			case eScrollMode.DASH:
				scrollSpeed = cDASHING_ROAD_SCROLL_SPEED;
			break;
		}
	}
	
	public void StopScrolling()
	{
		currentState = eRoadState.IDLE;
		// Zero speed stops movement even if Process is still called, because every block is
		// processed each frame regardless of state.
		scrollSpeed = 0.0f;
		
		for(int i=0;i< ROAD_BLOCK_COUNT;i++)
		{
			roadBlocks[i].StopScrolling();
		}
	}

	// Update is called once per frame
	public void Update () {
		switch(currentState)
		{
			case eRoadState.IDLE:
			break;
			
			case eRoadState.SCROLLING:
			break;
		}
		
		// All blocks are processed every frame, so the order of their index and state changes
		// follows array order within a frame.
		for(int i=0;i< ROAD_BLOCK_COUNT;i++)
		{
			roadBlocks[i].Process();
		}
	}
	
	//las hack, we clear enemies still pending for the next road to append, in case a game over happens
	//so we don't instantiate anything else
	public void GameOverEvent()
	{
		for(int i=0;i< ROAD_BLOCK_COUNT;i++)
		{
			roadBlocks[i].ClearEnemyList();
		}
	}
	
}
