/*
 * Keeps one global quality flag and turns every listed object on or off to match it. The static
 * methods go through the instance that Awake last stored.
 */
using UnityEngine;

public class clQualityManager : MonoBehaviour {

	public GameObject[] qualityObjects;
	private static clQualityManager instance;
	public bool hiQuality = true;
	// Use this for initialization
	public void Awake () {
		instance = this;
	}
	
	
	
	public static void UpdateQualityToProfiles()
	{
		// Needs Awake to have set instance first. The value comes from the profile manager.
		instance.SetQuality( clGameRefs.pProfileManager.mGetHighQuality() );
	}
	
	public void SetQuality(bool high)
	{
		hiQuality = high;
		for(int i=0; i < qualityObjects.Length ; i++)
		{
			 qualityObjects[i].SetActive( high );
		}
	}
	
	public static bool GetHighQuality()
	{
		return instance.hiQuality;
	}
}
