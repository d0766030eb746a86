/*
 * Switches its own GameObject off as soon as it wakes.
 */
using UnityEngine;

public class clDEBUG_DisableOnAwake : MonoBehaviour
{

	void Awake ()
    {
        gameObject.SetActive(false);
	
	}
}
