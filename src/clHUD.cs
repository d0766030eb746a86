/*
 * Draws the in-game score and pause button. Start positions the score for the screen's aspect
 * ratio, and mUpdateValues rewrites the text only when the score changes. The pause button posts
 * "NTF_PAUSE", which clGameManager handles.
 */
using UnityEngine;

public class clHUD : MonoBehaviour {

    bool pEnabled;

    Transform pTransform;

    enum enAligment {Null, Left, Right, Top, Bottom}

    /// <summary>
    /// World positions for the score, indexed by the aspect-ratio band chosen in Start; y stays
    /// fixed and only x shifts.
    /// </summary>
    Vector2[] cPOSITION_SCORE = {new Vector2(-3.45f,4.37f),
        new Vector2(-3.05f,4.37f),
        new Vector2(-2.84f,4.37f),
        new Vector2(-2.72f,4.37f),
        new Vector2(-2.65f,4.37f),
        new Vector2(-2.52f,4.37f)};

    [System.Serializable]
    public class clEntry
    {
        public Transform pTransform;
        public TextMesh pValue;
        /// <summary>
        /// Last score written to the text, used to skip unchanged updates.
        /// </summary>
        [HideInInspector]
        public int pNumber;
    }

    [System.Serializable]
    public class clBtPause
    {
        public Transform pTransform;
        public clButton pScript;
    }

    public clEntry pScore;
    public clBtPause pBtPause;

    public void mEnabled(bool aEnabled){
        this.pEnabled = aEnabled;
    }

    public void mUpdateValues(){
        // When the stored number is 0 the text is cleared, so a score of 0 shows as blank rather
        // than the "0" set in Start.
        if(pScore.pNumber == 0){
            pScore.pValue.text = string.Empty;
        }
        if(pScore.pNumber != clGameData.pProperties.pScore){
            pScore.pNumber = clGameData.pProperties.pScore;
            pScore.pValue.text = clAuxFunctions.mFormatValue(pScore.pNumber);
        }
    }
	
    void mBtnPause(clButton.enControlState aState) {
        switch(aState) {
            // A click sounds on press; pausing happens only on release.
            case clButton.enControlState.Down:
               clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_CLICK_TAP);
               break;
            case clButton.enControlState.Up:
                clNotificationCenter.PostNotification(this, "NTF_PAUSE");
            break;
        }
    }
    
    void Awake(){
		this.pTransform = this.transform;
    }

    void Start() {
		float cAspectRatio = Camera.main.aspect;
		
		Vector2 cScorePosition = Vector2.zero;
		
		int cPosIndex = 0;
		
		//0.559 | 0.562 | 0.565 | 0.666 | 0.75
		
		if(cAspectRatio >= 0.75f){
			cPosIndex = 0;
		}else if(cAspectRatio >= 0.66f && cAspectRatio <= 0.67f){
			cPosIndex = 1;
		}else if(cAspectRatio >= 0.62f && cAspectRatio <= 0.63f){
			cPosIndex = 2;
		}else if(cAspectRatio >= 0.60f && cAspectRatio <= 0.61f){
			cPosIndex = 3;
		}else if(cAspectRatio >= 0.58f && cAspectRatio <= 0.59f){
			cPosIndex = 4;
		}else if(cAspectRatio >= 0.56f && cAspectRatio <= 0.57f){
			cPosIndex = 5;
		}
		
		cScorePosition = cPOSITION_SCORE[cPosIndex];
		
        this.pScore.pTransform.position = new Vector3(cScorePosition.x,cScorePosition.y,this.pScore.pTransform.position.z);

        // Sorting order -1 renders the score text behind sprites on the default order 0 in the
        // same layer.
        this.pScore.pValue.GetComponent<Renderer>().sortingOrder = -1;
        
        this.pScore.pValue.text = "0";
        this.pScore.pNumber = 0;
        
        this.mUpdateValues();
		
		this.pEnabled = true;

        // In tutorial mode the whole HUD object is hidden as soon as it starts.
        if ( clEngine.tutorialModeActive == true )
            this.gameObject.SetActive(false);
    }
    
    void Update() {
    }

    void LateUpdate() {
    }   

}
