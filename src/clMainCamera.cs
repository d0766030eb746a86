/*
 * Positions the gameplay camera in every LateUpdate, either jittering it around a saved position
 * during a shake or easing it sideways toward the player's track while the road scrolls. Awake
 * registers the camera in clGameRefs and creates the interpolator. Start computes the view size,
 * places the camera and starts the interpolator that LateUpdate reads. The camera stays still
 * while the game is paused.
 */
using UnityEngine;

public class clMainCamera : MonoBehaviour
{
	private bool pEnabled;
	private Transform pTransform;
	private Camera pCamera;
	private float pOffsetX;
	private float pScaleHeight;
    private int pChangeColorIdx;
	
    public float shakeTime = 0;
    public bool isShaking = false;
	
	private clInterpolator interpolator;
	
	public struct stViewSize
	{
		public float pWidth;
		public float pHeight;
		
		public void mSetCurrent(float aOrthographicSize, float aAspectRatio)
		{
			// The view covers twice the orthographic size in height and that height times the
			// aspect ratio in width; a size of 5 with aspect 1.5 gives 10 by 15.
			pHeight = 2.0f * aOrthographicSize;
			pWidth = pHeight * aAspectRatio;
		}
	}
	
	public struct stAperture
	{
		public float pFront;
		public float pBack;
	}
	

	/// <summary>
	/// Every follow offset is added to this base position, and the shake path restores whatever
	/// position it saved instead.
	/// </summary>
	private readonly Vector3 cDEFAULT_POS = new Vector3(5f, 3.84f, -8.3f);

	
	[HideInInspector] public stViewSize pViewSize;
	[HideInInspector] public stAperture pAperture;
	[HideInInspector] public float pAR;
	
	private float offsetX = 0.0f;
    private float offsetXtarget = 0.0f;

	
	private Vector3 shakeStartPosition;
	public Vector3 shakeVector = Vector3.zero;
	
	public void mSetFilters(bool aEnabled)
	{
	}
	
	private void mApplyQualitySettings()
	{
		clGameData.pQuality = clGameData.enGameQuality.High;
	
		Application.targetFrameRate = 60;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
		
	
		
	public void mReset()
	{

	}

	// Use this for initialization
	private void Awake()
	{
		mApplyQualitySettings ();
		
		pTransform = transform;
		pCamera = GetComponent<Camera>();
		
		GameObject mainCamera = GameObject.Find("MainCamera");
		
		clGameRefs.pMainCamera = new clGenericHolder<clMainCamera>();
		clGameRefs.pMainCamera.mAssign( ref mainCamera );
		
		interpolator = new clInterpolator(0.5f, 0.0f, 0.0f, false);
	}
	
	// Use this for initialization
	private void Start ()
	{
		pViewSize.mSetCurrent(pCamera.orthographicSize, pCamera.aspect);
		
		pAperture.pBack = pViewSize.pWidth;
		pAperture.pFront = pViewSize.pWidth;
		
		pTransform.position = cDEFAULT_POS;
		isShaking = false;
		
		pEnabled = true;
		
		interpolator.start();
	}
	
	public void Shake(float theTime = 0.5f)
	{
		shakeStartPosition = pTransform.position;
		shakeTime = theTime;
		isShaking = true;
	}
	
    public void ApplyTheme ()
    {
        pCamera.backgroundColor = clThemeManager.themeBackgroundColor;
    }
    
	// Update is called once per frame
	private void LateUpdate()
	{
		if (pEnabled && !clGameData.pPaused)
		{
			if (isShaking)
			{
				if (shakeTime > 0)
				{
					shakeTime -= Time.deltaTime;
					float r = 0.1f;
					// The camera returns to the saved position before each jitter, so the offsets
					// stay within ±0.1 of it and don't add up over frames.
					pTransform.position = shakeStartPosition;
					pTransform.Translate(Random.Range(-r,r), Random.Range(-r,r), 0, Space.World);
				}
				else
				{
					isShaking = false;
					pTransform.position = shakeStartPosition;
				}
			}
			else
			{
				int interpolationController = interpolator.process();
				if (clRoadManager.GetInstance().currentState == clRoadManager.eRoadState.SCROLLING)
				{
					// Without an engine, the target keeps its previous value rather than being
					// reset.
					if (clGameRefs.pEngine != null)
					{
						if (clGameRefs.pEngine.pScript.jumper != null)
						{
							if(!clGameRefs.pEngine.pScript.jumper.willDie)
							{
								if(clGameRefs.pEngine.pScript.jumper.currentState == clJumper.ePlayerState.TANK_RIDE)
								{
									offsetXtarget = 0;
								}
								else if(clGameRefs.pEngine.pScript.jumper.playerTrack == clJumper.cTRACK_LEFT)
								{
									offsetXtarget = -0.6f;	
								}
								else
								{
									offsetXtarget = 0.3f;
								}
							}
							else
							{
								offsetXtarget = 0.0f;
							}
						}
						else
						{
							offsetXtarget = 0.0f;
						}
					}
					
					
					// The offset closes 2.5% of the remaining gap each frame; moving from 0 toward
					// -0.6, the first frame gives -0.015.
					offsetX += ( offsetXtarget - offsetX  ) * 0.025f;
					
					// The interpolator value moves the camera between no lift and a 0.1 rise, and
					// the yaw is three times the sideways offset in degrees.
					pTransform.position = cDEFAULT_POS + Vector3.Lerp(new Vector3( offsetX, 0, 0),new Vector3( offsetX, 0.1f,0),interpolator.currentInterpolationValue);
					pTransform.localRotation = Quaternion.Euler( 0, offsetX * 3.0f,0);
					
				}	
				else
				{
					offsetXtarget = 0.0f;
					offsetX += ( offsetXtarget - offsetX  ) * 0.025f;
					
					// Both Lerp ends are equal, so the interpolator has no effect here, and the
					// yaw factor is 2 instead of 3.
					pTransform.position = cDEFAULT_POS + Vector3.Lerp(new Vector3(offsetX,0,0),new Vector3(offsetX,0,0),interpolator.currentInterpolationValue);
					pTransform.localRotation = Quaternion.Euler( 0	, offsetX* 2,0);
					
				}
			}
		}

	}
}
