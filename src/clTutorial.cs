/*
 * Runs a scripted tutorial as a state machine that advances once per frame. Update picks a handler
 * by currentState, one handler per lesson. Each handler steps through its own subState values: it
 * shows a prompt in txtTutorial and a hand animation, then waits for the matching swipe on jumper,
 * a road-ready signal, or enemyDispenser reporting no enemies. Handlers pass control on through
 * DelayAndMoveToNextState, which holds the machine in cPROCESS_DELAY until a timer runs out and
 * then starts the next lesson at subState 0. Lessons run in the order of their state constants,
 * from swipe right to tutorial end, and either the end state or SkipTutorial reports completion to
 * the game manager.
 */
using UnityEngine;

public class clTutorial : MonoBehaviour {
	
	/// <summary>
	/// Static and set outside this class. Update clears it at the end of every call, so a true
	/// value is seen by at most one Update. States that wait for it call
	/// EvaluateNextPatternReadyToLoad on the frame it is true.
	/// </summary>
	public static	bool			roadIsReadyForNewEnemyBatch;

	public	TextMesh				txtTutorial;
	public 	Animator				handAnimator;
	public	GameObject				hand;
	public 	GameObject 				skipPivot;

	/// <summary>
	/// State to enter when the cPROCESS_DELAY timer runs out; -1 means no transition is pending.
	/// </summary>
	public 	int						nextState;
	public	int						currentState;
	/// <summary>
	/// Step inside the current lesson's handler. DelayAndMoveToNextState resets it to 0, so every
	/// lesson begins at its case 0.
	/// </summary>
	public	int						subState;
	/// <summary>
	/// Seconds left in the cPROCESS_DELAY wait. The air strike handler also uses it as its own
	/// countdown between steps.
	/// </summary>
	public	float					elapsedTime;
	
	/// <summary>
	/// Holds one of the cWEAPONS_SET values. The weapon select and air strike lessons change it
	/// before calling playerHud.TutorialUpdateWeaponSet.
	/// </summary>
	public	int						weaponsAvailableSet;
	
	private clJumper				jumper;
	private clEnemyDispenser		enemyDispenser;

	
	//Sub constants
	public 	const 	int		cWEAPONS_SET_PISTOL							= 0;
	public 	const 	int		cWEAPONS_SET_MINI_GUN						= 1;
	public 	const 	int		cWEAPONS_SET_AIR_STRIKE						= 2;
	
	private	const string 	cHAND_ANIM_SWIPE_UP							= "TutHand_SwipeUp";
	private const string 	cHAND_ANIM_SWIPE_DOWN						= "TutHand_SwipeDown";
	private const string 	cHAND_ANIM_SWIPE_LEFT						= "TutHand_SwipeLeft";
	private const string 	cHAND_ANIM_SWIPE_RIGHT						= "TutHand_SwipeRight";
	
	/// <summary>
	/// Its value differs from the lesson values 0 to 9 and from the skipped value 222, so the
	/// waiting state never runs a lesson handler in Update.
	/// </summary>
	public 	const 	int 	cPROCESS_DELAY								= 333;
	
	public	const 	int 	cPROCESS_STATE_SWIPE_RIGHT					= 0;
	public	const 	int 	cPROCESS_STATE_SWIPE_LEFT					= 1;
	public 	const 	int 	cPROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT		= 2;
	public 	const 	int 	cPROCESS_STATE_DASH							= 3;
	public 	const 	int 	cPROCESS_STATE_DASH_MINES					= 4;
	public 	const 	int 	cPROCESS_STATE_DASH_BARRELS					= 5;
	public 	const 	int 	cPROCESS_STATE_DASH_ZOMBIE_CROWD			= 6;
	public 	const 	int 	cPROCESS_STATE_WEAPON_SELECT				= 7;
	public 	const 	int 	cPROCESS_STATE_AIR_STRIKE					= 8;
	public 	const 	int 	cPROCESS_STATE_TUTORIAL_END					= 9;
	/// <summary>
	/// No case in Update matches this value, so once SkipTutorial sets it the lessons stop
	/// advancing.
	/// </summary>
	public 	const 	int 	cPROCESS_STATE_TUTORIAL_SKIPPED				= 222;
	
	/// <summary>
	/// Static, so it counts tutorial starts across instances. Start uses it to hide the skip button
	/// on the first run only.
	/// </summary>
	public static int	tutorialRepeatCount								= 0;

	// instance of the class
	public static clTutorial instance = null;

	/// <summary>
	/// Sets the shared instance in Awake, so it is in place before any Start call reads it.
	/// </summary>
	void Awake ()
	{
		instance			= this;
	}

	// Use this for initialization
	void Start () {
	
		// Outside tutorial mode the object is deactivated, so Update never runs, though the fields
		// below are still initialised.
		if(clEngine.tutorialModeActive == false){
			gameObject.SetActive(false);
		}
		currentState		= cPROCESS_STATE_SWIPE_RIGHT;
		subState			= 0;
		nextState			= -1;
		elapsedTime			= 0.0f;
		roadIsReadyForNewEnemyBatch = false;
		// Both references come from the engine script and are null until this point, which is why
		// SkipTutorial checks jumper.
		jumper 				= clGameRefs.pEngine.pScript.jumper;
		enemyDispenser 		= clGameRefs.pEngine.pScript.enemyDispenser;
		
		if(clEngine.tutorialModeActive)
			tutorialRepeatCount ++;
		
		// Example: the first tutorial start makes the count 1 and hides the skip button; the
		// second makes it 2 and shows it.
		if(tutorialRepeatCount == 1){
			skipPivot.SetActive(false);
		}else {
			skipPivot.SetActive(true);
		}
	}
	
	public void SkipTutorial(){
		// Ignored before Start has cached jumper and while jumper.willDie is set.
		if(jumper == null)
			return;
		if(jumper.willDie)
			return;
		// Moving to the skipped value stops the lessons. The prompt and hand are then cleared
		// before the game manager is told the tutorial has ended.
		currentState = cPROCESS_STATE_TUTORIAL_SKIPPED;
		skipPivot.SetActive(false);
		HideHand();
		txtTutorial.text = "";
		clGameRefs.pGameManager.mEventTutorialEnd();
	}
	
	public void DisableSkipButton(){
		skipPivot.SetActive(false);
	}
	
	/// <summary>
	/// Puts the machine in cPROCESS_DELAY for theDelay seconds. When Update has counted the delay
	/// down, currentState becomes theNextState with subState already 0. Example: a delay of 1.0 at
	/// 60 frames per second lasts about 60 frames.
	/// </summary>
	public void DelayAndMoveToNextState(int theNextState, float theDelay){
		elapsedTime = theDelay;
		nextState = theNextState;
		subState = 0;
		currentState = cPROCESS_DELAY;
	}
	
	/// <summary>
	/// Lets the player change track left or right during lessons that teach something else. It does
	/// nothing while crouching, and it consumes a swipe only when ChangeTrack reports success.
	/// </summary>
	public void AllowPlayerMovementFreedom(){
		if(jumper.isCrouching == true)
			return;
		if(jumper.inputManager.action == clInputManager.eAction.SWIPE_RIGHT){
			if(jumper.ChangeTrack(1)) {
				jumper.inputManager.ConsumeAction();
			}
		}
		if(jumper.inputManager.action == clInputManager.eAction.SWIPE_LEFT){
			if(jumper.ChangeTrack(0)) {
				jumper.inputManager.ConsumeAction();
			}
		}
	}

	public 	void PlayHandAnimation(string theAnim){
		// Activates the hand before playing, then restarts the named state on layer 0 from its
		// first frame, even if that state was already playing.
		hand.SetActive(true);
		handAnimator.Play(theAnim,0,0.0f); 
	}
	
	public void   HideHand(){
		hand.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
		switch(currentState){
			
		case cPROCESS_DELAY:
			// Counts down the time set by DelayAndMoveToNextState. Clamping to zero and clearing
			// nextState leave no transition pending.
			elapsedTime -= Time.deltaTime;
			if(elapsedTime <= 0.0f){
				elapsedTime = 0.0f;
				currentState = nextState;
				nextState = -1;
			}
			break;
		
		case cPROCESS_STATE_SWIPE_RIGHT:
			PROCESS_STATE_SWIPE_RIGHT();
			break;
			
		case cPROCESS_STATE_SWIPE_LEFT:
			PROCESS_STATE_SWIPE_LEFT();
			break;
			
		case cPROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT:
			PROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT();
			break;
			
		case cPROCESS_STATE_DASH:
			PROCESS_STATE_DASH();
			break;
			
		case cPROCESS_STATE_DASH_MINES:
			PROCESS_STATE_DASH_MINES();
			break;
			
		case cPROCESS_STATE_DASH_BARRELS:
			PROCESS_STATE_DASH_BARRELS();
			break;
			
		case cPROCESS_STATE_DASH_ZOMBIE_CROWD:
			PROCESS_STATE_DASH_ZOMBIE_CROWD();
			break;
			
		case cPROCESS_STATE_WEAPON_SELECT:
			PROCESS_STATE_WEAPON_SELECT();
			break;
			
		case cPROCESS_STATE_AIR_STRIKE:
			PROCESS_STATE_AIR_STRIKE();
			break;
		case cPROCESS_STATE_TUTORIAL_END:
			PROCESS_STATE_TUTORIAL_END();
			break;
		}
		roadIsReadyForNewEnemyBatch		= false;		// Reset this flag regardless of state 
	}
	
	//SWIPE RIGHT
	private void PROCESS_STATE_SWIPE_RIGHT(){
		switch(subState){
		case 0:
			// The first step of every lesson drops any pending action, so a swipe made before the
			// prompt appears cannot complete the step.
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "move right";
			PlayHandAnimation(cHAND_ANIM_SWIPE_RIGHT);
			subState ++;
			break;
		case 1:
			// The step ends only when a right swipe arrives and ChangeTrack(1) succeeds. If
			// ChangeTrack returns false, the prompt and hand stay up.
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_RIGHT){
				if(jumper.ChangeTrack(1)) {
					HideHand();
					txtTutorial.text 		= "great!";
					jumper.inputManager.ConsumeAction();
					DelayAndMoveToNextState(cPROCESS_STATE_SWIPE_LEFT, 1.0f);
				}
			}
			break;
		} 
	} // END OF PROCESS_STATE_SWIPE_RIGHT
	
	//SWIPE LEFT
	private void PROCESS_STATE_SWIPE_LEFT(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "move left";
			PlayHandAnimation(cHAND_ANIM_SWIPE_LEFT);
			subState ++;
			break;
		case 1:
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_LEFT){
				if(jumper.ChangeTrack(0)) {
					HideHand();
					txtTutorial.text 		= "awesome!";
					jumper.inputManager.ConsumeAction();
					DelayAndMoveToNextState(cPROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT, 1.0f);
				}
			}
			break;
		} 
	} // END OF PROCESS_STATE_SWIPE_LEFT
	
	//DODGE ZOMBIE TO RIGHT
	private void PROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "to dodge that zombie\nmove right!";
			PlayHandAnimation(cHAND_ANIM_SWIPE_RIGHT);
			subState ++;
			break;
		case 1:
			// The zombie pattern loads only once the road signals it is ready, so the prompt can
			// appear before any enemy does.
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				subState ++;
			}
			break;
		case 2:
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_RIGHT){
				if(jumper.ChangeTrack(1)) {
					HideHand();
					jumper.inputManager.ConsumeAction();
					subState ++;
				}
			}
			break;
		case 3:
			// The lesson finishes only after the dodge has succeeded and the dispenser reports no
			// enemies left.
			if(enemyDispenser.enemyCount == 0){
				txtTutorial.text 		= "good!";
				DelayAndMoveToNextState(cPROCESS_STATE_DASH, 1.0f);
			}
			break;
		} 
	} // END OF PROCESS_STATE_DODGE_ZOMBIE_TO_RIGHT
	
	
	// DASH
	private void PROCESS_STATE_DASH(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "dash";
			PlayHandAnimation(cHAND_ANIM_SWIPE_UP);
			subState ++;
			break;
		case 1:
			// Track changes are still allowed here, but only an upward swipe followed by a
			// successful Jump finishes the lesson. The 3 second delay leaves time to read the
			// longer prompt.
			AllowPlayerMovementFreedom();
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_UP){
				if(jumper.Jump()){
					HideHand();
					txtTutorial.text 		= "you can jump\nover obstacles\nand small zombie crowds";
					jumper.inputManager.ConsumeAction();
					DelayAndMoveToNextState(cPROCESS_STATE_DASH_MINES, 3.0f);
				}
			}
			break;
		} 
	} // END OF PROCESS_STATE_DASH
	
	//DASH MINES
	private void PROCESS_STATE_DASH_MINES(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "let's try it";
			subState ++;
			break;
		case 1:
			AllowPlayerMovementFreedom();
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				PlayHandAnimation(cHAND_ANIM_SWIPE_UP);
				subState ++;
			}
			break;
		case 2:
			AllowPlayerMovementFreedom();
			// A jump only hides the hand. Progress depends on enemyCount reaching 0, so the lesson
			// also ends if the player gets past the mines some other way.
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_UP){
				if(jumper.Jump()){
					HideHand();
					jumper.inputManager.ConsumeAction();
				}
			}
			if(enemyDispenser.enemyCount == 0){
				HideHand();
				txtTutorial.text 		= "alright!";
				DelayAndMoveToNextState(cPROCESS_STATE_DASH_BARRELS, 1.0f);
			}
			break;
		} 
	} // END OF PROCESS_STATE_DASH_MINES
	
	//DASH BARRELS
	private void PROCESS_STATE_DASH_BARRELS(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "one more";
			subState ++;
			break;
		case 1:
			AllowPlayerMovementFreedom();
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				PlayHandAnimation(cHAND_ANIM_SWIPE_UP);
				subState ++;
			}
			break;
		case 2:
			AllowPlayerMovementFreedom();
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_UP){
				if(jumper.Jump()){
					HideHand();
					jumper.inputManager.ConsumeAction();
				}
			}
			// Same flow as the mines lesson: the lesson ends when the enemy count is empty,
			// whether or not the player jumped.
			if(enemyDispenser.enemyCount == 0){
				HideHand();
				txtTutorial.text 		= "ok!";
				DelayAndMoveToNextState(cPROCESS_STATE_DASH_ZOMBIE_CROWD, 1.0f);
			}
			break;
		} 
	} // END OF PROCESS_STATE_DASH_BARRELS
	
	//DASH ZOMBIE CROWD
	private void PROCESS_STATE_DASH_ZOMBIE_CROWD(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			txtTutorial.text 		= "dash through\nthose zombies!";
			subState ++;
			break;
		case 1:
			AllowPlayerMovementFreedom();
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				PlayHandAnimation(cHAND_ANIM_SWIPE_UP);
				subState ++;
			}
			break;
		case 2:
			AllowPlayerMovementFreedom();
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_UP){
				if(jumper.Jump()){
					HideHand();
					jumper.inputManager.ConsumeAction();
				}
			}
			if(enemyDispenser.enemyCount == 0){
				HideHand();
				txtTutorial.text 		= "outstanding!";
				DelayAndMoveToNextState(cPROCESS_STATE_WEAPON_SELECT, 1.0f);
			}
		break;
		} 
	} // END OF PROCESS_STATE_DASH_ZOMBIE_CROWD
	
	//WEAPON SELECT
	private void PROCESS_STATE_WEAPON_SELECT(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			PlayHandAnimation(cHAND_ANIM_SWIPE_DOWN);
			txtTutorial.text 		= "time to fight back,\nlet's pick a weapon!";
			// The first round uses the pistol set. The set switches to the mini gun only after the
			// first enemy batch has been cleared.
			weaponsAvailableSet 		= cWEAPONS_SET_PISTOL;
			subState ++;
			break;
		case 1:
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_DOWN){
				// Progress needs a successful Crouch from a downward swipe. The next step then
				// waits for the crouch to end before showing the fight prompt.
				if(jumper.Crouch()) {
					txtTutorial.text 		= string.Empty;
					HideHand();
					jumper.inputManager.ConsumeAction();
					subState ++;
				}
			}
			break;
		case 2:
			if(jumper.isCrouching == false){
				txtTutorial.text 		= "take out those zombies";
				subState ++;
			}
			break;	
		case 3:
			AllowPlayerMovementFreedom();
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				subState ++;
			}
			break;
		case 4:
			AllowPlayerMovementFreedom();
			// After the HUD is refreshed with the new set, the swipe, crouch and wait cycle
			// repeats from case 5 for a second batch.
			if(enemyDispenser.enemyCount == 0){
				weaponsAvailableSet 		= cWEAPONS_SET_MINI_GUN;
				PlayHandAnimation(cHAND_ANIM_SWIPE_DOWN);
				jumper.playerHud.TutorialUpdateWeaponSet();
				txtTutorial.text 		= "pick another weapon";
				subState ++;
			}
			break;
		case 5:
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_DOWN){
				if(jumper.Crouch()) {
					txtTutorial.text 		= string.Empty;
					HideHand();
					jumper.inputManager.ConsumeAction();
					subState ++;
				}
			}
			break;
		case 6:
			if(jumper.isCrouching == false){
				txtTutorial.text 		= "look more zombies!";
				subState ++;
			}
			break;	
		case 7:
			AllowPlayerMovementFreedom();
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				subState ++;
			}
			break;
		case 8:
			AllowPlayerMovementFreedom();
			if(enemyDispenser.enemyCount == 0){
				jumper.weapon.StopFiring();
				jumper.weapon.HideWeapon();									// otherwise the weapon might itch to shoot next level introel
				txtTutorial.text 		= "one more thing...";
				DelayAndMoveToNextState(cPROCESS_STATE_AIR_STRIKE, 1.5f);
			}
			break;			
		} 
	} // END OF PROCESS_STATE_WEAPON_SELECT
	
	//AIR_STRIKE
	private void PROCESS_STATE_AIR_STRIKE(){
		switch(subState){
		case 0:
			jumper.inputManager.ConsumeAction();
			PlayHandAnimation(cHAND_ANIM_SWIPE_DOWN);
			txtTutorial.text 		= "sometimes we can\ncall in some help";
			// The set switches to air strike and the HUD is refreshed together, before the player
			// is asked to swipe down.
			weaponsAvailableSet 		= cWEAPONS_SET_AIR_STRIKE;
			jumper.playerHud.TutorialUpdateWeaponSet();
			subState ++;
			break;
		case 1:
			AllowPlayerMovementFreedom();
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_DOWN){
				if(jumper.Crouch()) {
					txtTutorial.text 		= string.Empty;
					HideHand();
					jumper.inputManager.ConsumeAction();
					subState ++;
				}
			}
			break;
		case 2:
			if(jumper.isCrouching == false){
				jumper.weapon.StopFiring();
				jumper.weapon.HideWeapon();									// otherwise the weapon might itch to shoot next level introel
				txtTutorial.text 		= "oh yeah!";
				subState ++;
			}
			break;	
		case 3:
			AllowPlayerMovementFreedom();
			if(roadIsReadyForNewEnemyBatch){
				enemyDispenser.EvaluateNextPatternReadyToLoad();
				// elapsedTime serves as a local countdown here instead of cPROCESS_DELAY. The
				// handler keeps running, so the player can still change track during the wait, and
				// step 4 prompts again after 1 second.
				elapsedTime		= 1.0f;
				subState ++;
			}
			break;
		case 4:
			AllowPlayerMovementFreedom();
			elapsedTime -= Time.deltaTime;
			if(elapsedTime < 0.0f){
				txtTutorial.text 		= "do it again!";
				PlayHandAnimation(cHAND_ANIM_SWIPE_DOWN);
				subState ++;
			}
			break;
		case 5:
			AllowPlayerMovementFreedom();
			if(jumper.inputManager.action == clInputManager.eAction.SWIPE_DOWN){
				if(jumper.Crouch()) {
					txtTutorial.text 		= string.Empty;
					HideHand();
					jumper.inputManager.ConsumeAction();
					subState ++;
				}
			}
			break;
		case 6:
			if(jumper.isCrouching == false){
				jumper.weapon.StopFiring();
				jumper.weapon.HideWeapon();									// otherwise the weapon might itch to shoot next level introel
				subState ++;
			}
			break;
		case 7:
			AllowPlayerMovementFreedom();
			// Steps 7 to 9 chain three timed messages: 3 seconds, then 3 seconds, then a 2 second
			// delay before the end state. That is about 8 seconds after the last enemy is gone.
			if(enemyDispenser.enemyCount == 0){
				jumper.weapon.StopFiring();
				jumper.weapon.HideWeapon();									// otherwise the weapon might itch to shoot next level introel
				txtTutorial.text 		= "but remember:\nyou don't have to\nkill everything\nall the time";
				elapsedTime		= 3.0f;
				subState ++;
			}
			break;
		case 8:
			AllowPlayerMovementFreedom();
			elapsedTime -= Time.deltaTime;
			if(elapsedTime < 0.0f){
				txtTutorial.text 		= "sometimes it's best to\ndodge and push through";
				elapsedTime		= 3.0f;
				subState ++;
			}
			break;
		case 9:
			elapsedTime -= Time.deltaTime;
			if(elapsedTime < 0.0f){
				txtTutorial.text 		= "there is only one goal :\nto SURVIVE!";
				DelayAndMoveToNextState(cPROCESS_STATE_TUTORIAL_END, 2.0f);
			}
			break;
		} 
	} // END OF PROCESS_STATE_AIR_STRIKE
	
	//TUTORIAL END
	private void PROCESS_STATE_TUTORIAL_END(){
		switch(subState){
		case 0:
			// Step 0 reports the end once, and step 1 then idles, so mEventTutorialEnd is not
			// called again on later frames.
			txtTutorial.text 		= string.Empty;
			clGameRefs.pGameManager.mEventTutorialEnd();
			subState ++;
			break;
		case 1:
			break;
		} 
	} // END OF 	PROCESS_STATE_TUTORIAL_END

}
