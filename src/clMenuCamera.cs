/*
 * Registers the menu camera in clGameRefs during Awake and, on Start, records the width and height
 * of the world area its orthographic view covers.
 */
using UnityEngine;

public class clMenuCamera : MonoBehaviour
{
	private bool pEnabled;
	private Transform pTransform;
	[HideInInspector] public Camera pCamera;
	[HideInInspector] public stViewSizeInfo pViewSize;
	
	[HideInInspector] public enAR pAR;
	
	public enum enAR : int
	{
		Square = 0,
		Wide,
	}
	
	public struct stViewSizeInfo
	{
		public float pWidth;
		public float pHeight;
	}
	
	public void mSetViewSize()
	{
		// Height is twice the orthographic size and width is height times aspect; a size of 4 with
		// aspect 0.75 gives 8 by 6.
		pViewSize.pHeight = 2.0f * pCamera.orthographicSize;
		pViewSize.pWidth = pViewSize.pHeight * pCamera.aspect;
	}
	
	// Use this for initialization
	private void Awake()
	{
		pTransform = transform;
		pCamera = GetComponent<Camera>();
		
		GameObject menuCamera = GameObject.Find("MenuCamera");
		
		clGameRefs.pMenuCamera = new clGenericHolder<clMenuCamera>();
		clGameRefs.pMenuCamera.mAssign (ref menuCamera );
	}
	
	private void Start()
	{
		float viewportRatio = pCamera.aspect / 0.7496617f;
		viewportRatio = (viewportRatio - 1) * 2;
		
		mSetViewSize();
	}
	
	// Update is called once per frame
	private void Update()
	{
		
	}


}
