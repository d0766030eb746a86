/*
 * Each LateUpdate places this object at the target's position plus the offset; the position is
 * read after the Update calls for that frame have run.
 */
using UnityEngine;

public class clFollowTransform : MonoBehaviour 
{
	public Transform targetTransform;
	public Vector3 offset;

	public Vector3 currentPosition;
	
	// Use this for initialization
	void Start () 
	{
		currentPosition = new Vector3 (targetTransform.position.x + offset.x, targetTransform.position.y + offset.y, targetTransform.position.z + offset.z);
	}
	
	// Update is called once per frame
	void LateUpdate () 
	{
		currentPosition = new Vector3 (targetTransform.position.x + offset.x, targetTransform.position.y + offset.y, targetTransform.position.z + offset.z);
		transform.position = currentPosition;
	}
}
