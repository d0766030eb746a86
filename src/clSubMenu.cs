/*
 * Base for menu screens: it adds and fades out a background shadow, and declares empty spring and
 * observer hooks that screens override.
 */
using System;
using UnityEngine;

public class clSubMenu : MonoBehaviour
{
	public string pMenuName;
	public clFadeShadow pShadowInstance;

	public void AttachShadow()
	{
		// The shadow copy is moved 10 units further along z from the prefab's position.
		GameObject shadowObject = UnityEngine.Object.Instantiate<GameObject>(clMenuManager.GetInstance().SubMenuShadowPrefab.gameObject);
		shadowObject.transform.position += new Vector3(0f, 0f, 10f);
		this.pShadowInstance = shadowObject.GetComponent<clFadeShadow>();
	}

	public void RemoveShadow()
	{
		// Only a shadow attached by AttachShadow is asked to fade out.
		if (this.pShadowInstance != null)
		{
			this.pShadowInstance.RequestFadeOut();
		}
	}

	public virtual void SpringInComponents()
	{
	}

	public virtual void SpringOutComponents()
	{
	}

	public virtual void RegisterObservers()
	{
	}

	public virtual void UnRegisterObservers()
	{
	}
}
