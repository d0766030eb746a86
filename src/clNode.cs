/*
 * Records each node's starting local position and shares one clMaestro and one clJumper reference
 * across all nodes through static fields, which the first node to run Start fills in.
 */
using UnityEngine;

public class clNode : MonoBehaviour {

	public int localId;
	public int worldId;
	public int currentState;
	
	public const int STATE_IDLE = 0;
	
	//This object has a reference to clMaestro
	public static clMaestro maestro;
	public static clJumper jumper;
	
	Vector3 defaultLocalPosition;
	
	// Use this for initialization
	void Start () {
		
		defaultLocalPosition = this.transform.localPosition;
		if(!maestro) maestro = clGameRefs.pEngine.pScript.maestro;
		if(!jumper) jumper = clGameRefs.pEngine.pScript.jumper;
		
		currentState = STATE_IDLE;
	}
	
	public void Process()
	{
		switch(currentState)
		{
		case STATE_IDLE:
			break;
		}
	}
}
