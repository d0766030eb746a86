/*
 * Moves a step object along the positions in clMaestro.stepPositions with a timed lerp, going down
 * one index for each DoStep call. At index 0 it falls off instead, then lands at index 8. Process
 * has to be called every frame by the owner, and it also runs Process on each node in nodeArray.
 */
using UnityEngine;

public class clStep : MonoBehaviour {
	
	public enum eStepState{
		IDLE		= 0,
		ROTATE		= 1,
		FALLING		= 2,
		DEAD		= 333,
	}
	
	public int id;
	public clNode [] nodeArray;
	public eStepState  currentState;
	
	public int currentIndex;
	public int nextIndex;
	public float currentInterpolationValue;
	
	public Material[] nodeMaterials;
	
	// Use this for initialization
	void Start () {
		currentInterpolationValue = 0.0f;
	}
	
	// Update is called once per frame
	public void Process () {
		switch(currentState)
		{
			case eStepState.IDLE:
			break;
			case eStepState.ROTATE:
			
				// At scrollFactor 1 the rate is 2.1 per second, so a move takes about 0.48 s.
				// Clamping at 1 marks the last frame of the move.
				currentInterpolationValue = currentInterpolationValue +  Time.deltaTime * clEngine.scrollFactor * 2.1f ;
				bool endLerp=false;
				if(currentInterpolationValue>=1.0f)
				{
					currentInterpolationValue=1.0f;
					endLerp=true;
				}
				// The lerp runs between two stored positions, so the last frame puts the step
				// exactly on the target entry.
				Vector3 finalPos = Vector3.Lerp (clMaestro.stepPositions[currentIndex],clMaestro.stepPositions[nextIndex],currentInterpolationValue);	
				transform.position = finalPos;
				
				if(endLerp)
				{
					currentIndex = nextIndex;
					currentState = eStepState.IDLE;
				}
			
			break;
			
			case eStepState.FALLING:
				currentInterpolationValue = currentInterpolationValue +  Time.deltaTime * clEngine.scrollFactor * 2.1f ;
				bool endLerpfall=false;
				if(currentInterpolationValue>=1.0f)
				{
					currentInterpolationValue=1.0f;
					endLerpfall=true;
				}
				
				// The fall always starts at entry 0 and drops one unit down and one unit back,
				// whatever nextIndex holds.
				Vector3 finalPosFall = Vector3.Lerp ( clMaestro.stepPositions[0],clMaestro.stepPositions[0] + new Vector3(0.0f,-1.0f,-1.0f),currentInterpolationValue);
				transform.position = finalPosFall;
				
				
				if(endLerpfall)
				{
					// After the fall the step snaps to entry 8, so stepPositions needs at least
					// nine entries.
					currentIndex = 8;
					transform.position = clMaestro.stepPositions[currentIndex];
					currentState = eStepState.IDLE;
				}
				
			break;
			
			case eStepState.DEAD:
			break;
		}
		
		// Nodes are processed in every state, including IDLE and DEAD.
		for(int i=0; i< nodeArray.Length; i++)
		{
			nodeArray[i].Process();
		}
		
	}
	
	public void DoStep()
	{
		// Resetting to 0 makes a new move start from its beginning, even if the last one was
		// stopped part way.
		currentInterpolationValue = 0.0f;
		
		// Index 0 wraps around to 8, for example 2, 1, 0, then a fall, then 8.
		if(currentIndex==0)
		{
			nextIndex = 8;//moveToNextSide
			currentState = eStepState.FALLING;
						
		}else{
			nextIndex = currentIndex-1;
			currentState = eStepState.ROTATE;
		}
	}
	
}
