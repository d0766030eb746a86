/*
 * Static device helpers whose bodies return fixed defaults and make no platform calls. The network
 * is always reported available, text queries return empty strings, and free memory returns 0. The
 * notification, Facebook and sharing methods do nothing, so callers get the same results on every
 * device.
 */
using System;
using UnityEngine;

/************************************************************************************/
public class clIOSTools
{
   /*********************************************************************************/
   public static bool mGetNetworkAvailability()
   {
      // Always true, so callers never see the network as unavailable.
      return true;
   }

   /*********************************************************************************/
   public static string mGetCountryCode()
   {
      return String.Empty;
   }

   /*********************************************************************************/
   public static string mGetLanguageCode()
   {
      return String.Empty;
   }

   /*********************************************************************************/
   public static int mGetFreeMemory()
   {
      return 0;
   }

   /*********************************************************************************/
   public static void mGetProductSKU( string aProduct, ref string aSKU )
   {
   }

   /*********************************************************************************/
   public static string mGetProductSKU( string aProduct )
   {
      // Empty for whatever product is asked for.
      string sku = String.Empty;
      return sku;
   }

   /*********************************************************************************/
   public static string mGetGameCenterID( string aID )
   {
      return String.Empty;
   }

   /*********************************************************************************/
   /// <summary>
   /// Calls the facebook.
   /// </summary>
   /*********************************************************************************/
   public static void mCallFacebook()
   {
   }

   /*********************************************************************************/
   public static void mAddNotification( string aTitle, string aBody, string aCancelLabel, string aFirstLabel, string aSecondLabel)
   {
   }

   /*********************************************************************************/
   public static void mShareMedia(string text, string theUrl)
   {
      // Forwards with a null texture to the three-argument overload, which does nothing.
      mShareMedia(text, theUrl, null);
   }

   /*********************************************************************************/
   public static void mShareMedia(string text, string theUrl, Texture2D texture)
   {
   }
}
