using UnityEngine;

/************************************************************************************/
public class clInputManager : MonoBehaviour
{
   public Vector2       touchDownPos;
   public Vector2       touchUpPos;
   public Vector2       inputPos;
   public Vector2       touchDelta;

   public float         touchDownTimeStamp;
   public float         touchUpTimeStamp;
   public float         touchDurationDelta;

   public bool          hadInputLastFrame;
   public bool          hasInput;
   // Set while a finger stays down after a confirmed swipe; the gesture it begins ends in no tap.
   public bool          heldAfterSwipe;

   public enum        eAction
   { 
      NONE,
      TAP,
      SWIPE_UP,
      SWIPE_DOWN,
      SWIPE_LEFT,
      SWIPE_RIGHT
   };
   /// <summary>
   /// Held for DEFAULT_ACTION_TTL seconds unless ConsumeAction clears it sooner.
   /// </summary>
   public eAction       action;

   public float         actionTimeToLive;

   public const float   DEFAULT_ACTION_TTL      = 0.25f;
   public const float   TAP_MOVEMENT_THRESHOLD   = 20f;

   /*********************************************************************************/
   public void Init()
   {
      touchDelta        = inputPos = touchDownPos = touchUpPos = Vector2.zero;
      hadInputLastFrame = false;
      hasInput          = false;
      heldAfterSwipe    = false;
      touchDownTimeStamp= touchUpTimeStamp = touchDurationDelta = 0f;
      action            = eAction.NONE;
      actionTimeToLive  = 0f;
   }

   /****************************************************************************************/
	public void Process()
   {
      hasInput = false;
      Vector2 tempPos   = Vector2.zero;
      bool validInput   = false;

      // Cross platform input detect
      if (Input.touchCount > 0)
      {
         // Only the first touch is read.
         tempPos  = Input.touches[0].position;
         validInput = true;
      }

      // ONLY ON PC !!!
      if (SystemInfo.deviceType == DeviceType.Desktop)
      {
         // Are we trying to press mouse button?
         if (Input.GetButton("Fire1"))
         {
            // On desktop a held mouse button overrides a touch in the same frame.
            tempPos  = Input.mousePosition;
            validInput = true;
         }
      }

      if (validInput)
      {
         hasInput = true;
         inputPos = tempPos;
      }

      //------------------------------------------------------
      if (!hadInputLastFrame)
      {
         // no input during the last frame
         if (hasInput)
         {
            // input detected, this is interpreted as a "mouse down" or "touch down" event
            touchDownPos = touchUpPos = tempPos;
            // Down and up start equal, so a release on the next frame gives a zero delta and reads
            // as a tap.
            touchDownTimeStamp = touchUpTimeStamp = Time.time;
            hadInputLastFrame = true;
         }
         else
         {
            // No input during this frame: a finger held after a swipe has been lifted
            heldAfterSwipe = false;
         }
      }
      else
      {
         bool inputFrameFinished = false;
         // we have had continued input for quite some time now, keep updating the endpos
         if (hasInput)
         {
            touchUpPos = tempPos;
            touchUpTimeStamp = Time.time;
            hadInputLastFrame = true;
            touchDelta = touchUpPos - touchDownPos;
            
            // A downward-dominant drag must pass 100 px before it ends the gesture early; other
            // drags need 20. EvaluateAction still uses 20, so a 60 px downward drag becomes
            // SWIPE_DOWN on release.
            float _tapMoveThreshold = Mathf.Abs(touchDelta.y) > Mathf.Abs(touchDelta.x) && touchDelta.y < 0f ? 100f : TAP_MOVEMENT_THRESHOLD;
            if (touchDelta.magnitude > _tapMoveThreshold)
            {
               // Swipe motion confirmed
               inputFrameFinished = true;
            }
         }
         else
         {
            // no input during this frame
            inputFrameFinished = true;
         }

         // We need to evaluate input collection and finish our input frame
         if (inputFrameFinished)
         {
            touchDurationDelta = touchUpTimeStamp - touchDownTimeStamp;
            touchDelta = touchUpPos - touchDownPos;
            // Reset so the next frame with input starts a new gesture. A finger still held after a
            // confirmed swipe begins a fresh one from its current position; lifted with little
            // movement, that one is no tap.
            hadInputLastFrame = false;

            // Compute action
            EvaluateAction();
            heldAfterSwipe = hasInput;
         }
      }

      // Decrement action TTL
      if (actionTimeToLive > 0f)
      {
         actionTimeToLive -= Time.deltaTime;
      }

      // The action clears once the TTL reaches zero.
      if (actionTimeToLive <= 0f)
      {
         actionTimeToLive = 0f;
         action = eAction.NONE;
      }

	}

   /****************************************************************************************/
   private void EvaluateAction()
   {
      // Evaluate the driver's action from the input data
      if (touchDelta.magnitude > TAP_MOVEMENT_THRESHOLD)
      {
         // we have swiped
         if (Mathf.Abs(touchDelta.x) > Mathf.Abs(touchDelta.y))
         {
            // Horizontal Swipe
            if (touchDelta.x > 0f)
            {
               // Swipe Right
               action = eAction.SWIPE_RIGHT;
            }
            else
            {
               // Swipe Left
               action = eAction.SWIPE_LEFT;
            }
         }
         else
         {
            // Vertical Swipe
            if (touchDelta.y > 0f)
            {
               // Swipe Up
               action = eAction.SWIPE_UP;
            }
            else
            {
               // Swipe Down
               action = eAction.SWIPE_DOWN;
            }
         }
         actionTimeToLive = DEFAULT_ACTION_TTL;
      }
      else if (!heldAfterSwipe)
      {
         action = eAction.TAP;
         actionTimeToLive = DEFAULT_ACTION_TTL;
      }
   }

   /*********************************************************************************/
   public void ConsumeAction()
   {
      // Call after handling an action so one gesture is not acted on across several frames.
      action = eAction.NONE;
      actionTimeToLive = 0f;
   }
}
