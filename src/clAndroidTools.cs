using UnityEngine;

/************************************************************************************/
public class clAndroidTools
{
   /*********************************************************************************/
   public static bool mIsConnected()
   {
      return Application.internetReachability != NetworkReachability.NotReachable;
   }

   /*********************************************************************************/
   public static void mCallFacebook()
   {
      Application.OpenURL( clGameDefs.cCALVORA_FACEBOOK );
   }

   /*********************************************************************************/
   /// <summary>
   /// The phone's share sheet is a device the engine stand-in lacks, so this prints what would be
   /// shared.
   /// </summary>
   public static void ShareScreenshot( Texture2D aImage, string aText, string aSubject )
   {
      Debug.Log( "ShareScreenshot: " + aSubject + " | " + aText + " | " + aImage );
   }
}
