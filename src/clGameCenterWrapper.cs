/*
 * Wraps Google Play Games sign-in, score posting and leaderboard display behind a lazily created
 * single instance, and does nothing on platforms other than Android. mInitialize activates the
 * Play Games platform and starts sign-in. The authentication callback stores the result in
 * isGooglePlaySignedIn, which gates both score reports and the leaderboard UI. If the leaderboard
 * is requested while signed out, the request is remembered, a sign-in is started, and the
 * leaderboard opens from the callback once sign-in succeeds. Other sign-in results notify the
 * loader instead.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

/************************************************************************************/
public class clGameCenterWrapper
{
   private static clGameCenterWrapper  instance;

   private static string googleLeaderboardPayID   = "YOUR_LEADERBOARD_ID";
   private static string googleLeaderboardFreeID  = "YOUR_LEADERBOARD_ID";

   private const bool cENABLED = true;
   /// <summary>
   /// Static, so the sign-in result is shared; it stays false until an authentication callback
   /// reports success.
   /// </summary>
   private static bool isGooglePlaySignedIn;

   private const int GOOGLE_ACTION_NONE                  = -1;
   private const int GOOGLE_ACTION_LEADERBOARD_SHOW      = 0;
   private const int GOOGLE_ACTION_LEADERBOARD_POST_SCORE= 1;
   /// <summary>
   /// The action to resume once a sign-in started for it completes; it is reset to none when any
   /// sign-in callback finishes.
   /// </summary>
   private int googlePlayActionRequestType               = GOOGLE_ACTION_NONE;

   /**********************************************************************************/
   public static clGameCenterWrapper  pInstance
   {
      get
      {
         // Created on first access and kept from then on.
         if ( instance == null )
         {
            instance = new clGameCenterWrapper();
         }
         return instance;
      }
   }

   /**********************************************************************************/
   public void mInitialize()
   {
      if (Application.platform == RuntimePlatform.Android)
      {
         GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
         
         GooglePlayGames.PlayGamesPlatform.Activate();
         GooglePlaySignIn();
      }
   }

   /**********************************************************************************/
   public bool mIsUserAuthenticated()
   {
      bool userAuthenticated = false;
      if (Application.platform == RuntimePlatform.Android)
      {
         userAuthenticated = isGooglePlaySignedIn;
      }
      return userAuthenticated;
   }

   /**********************************************************************************/
   public void mShowLeaderboard()
   {
      if (Application.platform == RuntimePlatform.Android)
      {
         GoogleShowLeaderboard();
      }
   }

   /**********************************************************************************/
   public void mReportScore(long aScore, string aLeaderBoardName)
   {
      if (Application.platform == RuntimePlatform.Android)
      {
         // While signed out the score is dropped silently, and the result of the report is
         // ignored. The score goes to googleLeaderboardFreeID.
         if (isGooglePlaySignedIn)
         {
            Social.ReportScore(aScore, googleLeaderboardFreeID, (bool success) => {});
         }
      }
   }

   /**********************************************************************************/
   private void GooglePlaySignIn()
   {
      if (Application.platform == RuntimePlatform.Android)
      {
         Social.localUser.Authenticate((bool success) => {
            isGooglePlaySignedIn = success;
            // On success, a pending show request opens the leaderboard. When there is no such
            // request, and on every failure, the loader's callback runs if a loader exists.
            if (success)
            {
               if (googlePlayActionRequestType == GOOGLE_ACTION_LEADERBOARD_SHOW)
               {
                  GoogleShowLeaderboard();
               }
               else if (clGameRefs.pLoader != null)
               {
                  clGameRefs.pLoader.mGameCenterAuthenticateCallback();
               }
            }
            else if (clGameRefs.pLoader != null)
            {
               clGameRefs.pLoader.mGameCenterAuthenticateCallback();
            }
            
            // Cleared after the branch above, so a failed sign-in drops a pending show request
            // instead of retrying it.
            googlePlayActionRequestType = GOOGLE_ACTION_NONE;
         });
      }
   }

   /**********************************************************************************/
   private void GoogleShowLeaderboard()
   {
      if (Application.platform == RuntimePlatform.Android)
      {
         if (isGooglePlaySignedIn == false)
         {
            // The request is recorded before signing in so that the callback can open the
            // leaderboard once authenticated.
            googlePlayActionRequestType = GOOGLE_ACTION_LEADERBOARD_SHOW;
            GooglePlaySignIn();
         }
         else {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(googleLeaderboardFreeID);
         }
      }
   }
}
