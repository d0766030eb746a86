/*
 * Caches a GameObject together with its transform and its MeshRenderer, Animation and T
 * components, so callers avoid repeated lookups. mAssign fills every field and leaves null any
 * component the object lacks.
 */
using UnityEngine;

public class clGenericHolder<T> where T : MonoBehaviour
{
	public GameObject pObject;
	public Transform pTransform;
	public MeshRenderer pMeshRender;
	public Animation pAnimation;
	public T pScript;
	
	public void mAssign( ref GameObject aGameObject )
	{
		pObject = aGameObject;
		pTransform = aGameObject.transform;
		pMeshRender = aGameObject.GetComponent<MeshRenderer>();
		pAnimation = aGameObject.GetComponent<Animation>();
		pScript = aGameObject.GetComponent<T>();
	}
}
