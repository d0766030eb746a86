using System.Collections.Generic;
using UnityEngine;

//represents a collection of the road components of a road; road,fencease ,side props and then it's behaviour (scrolling)
public class clRoadBlock : MonoBehaviour {
	public Transform[] roadsArray;
	public Transform[] fencesArray;
	public Transform[] sidePropsArray;
	public Transform[] buildingsArray;
	
	public List<clEnemyBase> enemyList;
	public Transform enemyPivot;
	public Transform particlesPivot;
	
	Transform pTransform;
	
	public int id;
	
	public enum eRoadBlockState
	{
		IDLE	=0,
		SCROLLING	=1,
	}
	
	public eRoadBlockState currentState;
	
	// Use this for initialization
	void Start () {
		// Created here rather than at declaration, so AttachEnemy calls made before Start would
		// hit a null list.
		enemyList = new List<clEnemyBase>(20);
		pTransform = this.gameObject.transform;
		Randomize();
	}
	
	
	
	public void Process () {
		switch(currentState)
		{
			case eRoadBlockState.IDLE:
			break;
			
			case eRoadBlockState.SCROLLING:
				Vector3 pos = pTransform.localPosition;
				// scrollSpeed is negative while moving, so z falls each frame; with a scrollFactor
				// of 1 at -14 units per second, a 60 fps frame moves about 0.23.
				float newZ = pos.z  + clEngine.scrollFactor * (clRoadManager.scrollSpeed) * Time.deltaTime;
				
				// The block that enters the 0 to 6 z window becomes the one ahead of the player,
				// and the previous one becomes current; this runs only on the frame the block
				// enters the window.
				if( (newZ < 6.0f) && (newZ > 0.0f) && (pos.z >= 6.0f))
				{
					clRoadManager.currentRoad = clRoadManager.roadIndexAheadOfPlayer;
					clRoadManager.roadIndexAheadOfPlayer = id;
				}
				
				// The block has passed behind the player, so it is recycled to the back of the
				// road instead of being destroyed.
				if( newZ <= clRoadManager.roadDeathZ)
				{
					
					//speed hack fix
					if(enemyList.Count>0)
					{
						foreach(clEnemyBase enemy in enemyList)
						{
							// Enemies are told their road is gone before the list is cleared, so
							// none keeps riding a block that jumps to the back.
							enemy.ParentRoadIsGone();
						}
						
						enemyList.Clear();
					}
					
					// The overshoot past roadDeathZ is carried over so spacing stays exact; with
					// five 20-unit blocks, birth is 70 and death is -30, so a newZ of -30.4
					// becomes 69.6.
					newZ = (clRoadManager.roadBirthZ) + (newZ - clRoadManager.roadDeathZ);
					
					Randomize();
					
					// The other static flags are set only after Randomize, so the spawner sees a
					// block that already has its new layout.
					clRoadManager.spawningRoadBlockIndex = id;//mark this road as the one that is ready to receive new instances
					clMaestro.RequestLoadNextEnemyBatch();
					clTutorial.roadIsReadyForNewEnemyBatch = true;//wait for a new order to start spawning again
				}
				
				transform.localPosition = new Vector3(pos.x,pos.y,newZ);
				
			break;
		}
	}
	
	public void StartScrolling()
	{
		currentState = eRoadBlockState.SCROLLING;
	}
	
	public void StopScrolling()
	{
		currentState = eRoadBlockState.IDLE;
	}
	
	/// <summary>
	/// Each of the four arrays needs at least one entry, because Random.Range(0,0) returns 0 and
	/// indexing an empty array throws.
	/// </summary>
	public void Randomize()
	{
		int rs = fencesArray.Length;//randomize fence
		for(int i=0; i< rs; i++)
		{
			fencesArray[i].gameObject.SetActive(false);
		}
		// The int overload of Random.Range excludes the upper bound, so any index from 0 to
		// length-1 can be picked.
		fencesArray[ Random.Range(0,rs) ].gameObject.SetActive(true);
		
		rs = roadsArray.Length;//randomize road
		for(int i=0; i< rs; i++)
		{
			roadsArray[i].gameObject.SetActive(false);
		}
		roadsArray[ Random.Range(0,rs) ].gameObject.SetActive(true);
		
		int sp = sidePropsArray.Length;//getRandomProps
		for(int i=0; i< sp; i++)
		{
			sidePropsArray[i].gameObject.SetActive(false);
		}
		
		int bs = buildingsArray.Length;//getRandomProps
		for(int i=0; i< bs; i++)
		{
			buildingsArray[i].gameObject.SetActive(false);
		}
		
		// In low quality, side props and buildings stay hidden, while fences and roads are still
		// randomized.
		if( clQualityManager.GetHighQuality()==false)
		{
			return;
		}
		
		if(clRoadManager.noPropsMode==false)
		{
			sidePropsArray[ Random.Range(0,sp) ].gameObject.SetActive(true);
		}
		
		// A building appears on about one block in three, turned to one of four right-angle
		// rotations.
		if( clRoadManager.noPropsMode==false && Random.Range(0,3) == 0)
		{
			int randomBuilding = Random.Range(0,bs);
			buildingsArray[ randomBuilding ].gameObject.SetActive(true);
			buildingsArray[ randomBuilding].localRotation = Quaternion.Euler(0.0f ,90.0f * Random.Range(0,4),0.0f);
		}
		
	}
	
	
	
	public void AttachEnemy(clEnemyBase theEnemy)
	{
		enemyList.Add(theEnemy);
	}
	
	public void ClearEnemyList()
	{
		enemyList.Clear();
	}
	
	
}
