using UnityEngine;

/// <summary>
/// One block of a clSwipeControl list. index is its place in the list, set when it is appended.
/// </summary>
public class clSwipeControlBlock : MonoBehaviour
{
	public int index;
}
