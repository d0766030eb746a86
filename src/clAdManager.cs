using UnityEngine;

/// <summary>
/// The game's ad manager. No ad network is here, so this stands in for one: no banner shows, no
/// interstitial or video ever loads, so a game over goes straight to the results, and a video request
/// answers NTF_INCENTIVISED_VIDEO_FAILED one frame later.
/// </summary>
public class clAdManager : MonoBehaviour {

   public struct stRequest
   {
      public bool pInterstitial;    // an interstitial is wanted at this game over; never, here
   }

   public stRequest   pRequest;
   public bool        pVideoRewardEnabled;   // no video reward is offered: none ever loads

   private bool       pVideoRequested;

   /*------------------------------------------------------------------------------------*/
   void Awake()
   {
      clGameRefs.pAdManager = this;
   }

   void Update()
   {
      // Answered in a later frame, after the caller has opened its wait popup.
      if ( pVideoRequested )
      {
         pVideoRequested = false;
         clNotificationCenter.PostNotification( this, "NTF_INCENTIVISED_VIDEO_FAILED" );
      }
   }

   /*------------------------------------------------------------------------------------*/
   public void mShowBanner() {}

   public void mHideBanner() {}

   public void mCtrlShow( bool aShow ) {}

   public void mAvaliate() {}

   public bool mIsInterstitialLoaded()
   {
      return false;
   }

   public void mShowInterstitial() {}

   public void mRequestVideoReward()
   {
      pVideoRequested = true;
   }

   public void mShowVideoReward() {}
}
