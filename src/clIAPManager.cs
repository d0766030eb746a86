/*
 * Runs in-app purchases and restores through a Sdkbox IAP component found in the scene, showing a
 * wait popup while a request is open and reporting the outcome to a callback supplied by the
 * caller. mPurchaseProduct, or the callback overload of mRestoreTransactions, records the callback
 * and sets the popup state to FadeIn. Update then opens the popup and waits in PopUp until an
 * event handler settles the transaction, after which FadeOut dismisses the popup. Purchases and
 * restores of the no-ads product are applied to the profile and saved. Prices come from the list
 * that onProductRequestSuccess fills.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class clIAPManager : MonoBehaviour {

   /// <summary>
   /// Product name compared ordinally in mApplyPurchase; it is the only product whose effect is
   /// applied here.
   /// </summary>
   public static readonly string cPRODUCT_NOADS = "noads";

   /// <summary>
   /// Result codes passed as the first argument to transaction callbacks.
   /// </summary>
   public const int cRESULT_OK      = 1;
   public const int cRESULT_FAILED  = 2;

   public enum enTransaction
   {
      None          = 0,
      Purchasing    = 1,
      Purchased     = 2,
      Failed        = 3,
      Restoring     = 4,
      Restored      = 5,
   }

   public enum enPrgCtrl
   {
      Null           = 0,
      FadeIn         = 1,
      PopUp          = 2,
      FadeOut        = 3,
   }

   public struct stTransaction
   {
      /// <summary>
      /// Invoked with the result code, then the category and ID of the product held in pProduct.
      /// </summary>
      public Action<int, int, int>  pCallback;
      public enTransaction          pStatus;
      public string                 pMsg;
   }

   public struct stProduct
   {
      public int        pCategory;   //used to group inapp products. For store builder categories outfit, item, skins
      public int        pID;         // => represent the class/script containging the item
      public string     pSKU;        // the id designation on each mobile platform OR NEWER implementations => amazon, google, apple
   }

   /// <summary>
   /// State of the wait popup, advanced one step per frame by Update.
   /// </summary>
   private enPrgCtrl           pPrgCtrl;
   //------------ transacion tracking related stuff => START ------------------
   private stTransaction       pTransaction;
   /// <summary>
   /// Set on every mPurchaseProduct call and kept afterwards, so restore callbacks report the
   /// category and ID of the last purchase attempt, or zeros if there was none.
   /// </summary>
   private stProduct           pProduct;            // product being processed in current transaction
   //------------ transacion tracking related stuff => END ------------------

   private int                 pPopUpID;

	//--------------------------- SDKBOX STUFF -----------------------------
	private Sdkbox.IAP _iap;
	/// <summary>
	/// Filled by onProductRequestSuccess and only ever appended to, so repeated product requests
	/// add duplicate entries and the price lookup uses the first match.
	/// </summary>
	private List<Sdkbox.Product> pProducts;
   /// <summary>
   /// Set when any product is restored; read and cleared by onRestoreComplete.
   /// </summary>
   private bool pRestore;

   /*------------------------------------------------------------------------------------*/
   private readonly string cSTATUS_MSG_PURCHASING     = "Product purchasing...";
   private readonly string cSTATUS_MSG_PURCHASED      = "Product purchased!";
   private readonly string cSTATUS_MSG_FAILED         = "Transaction failed!";
   private readonly string cSTATUS_MSG_RESTORE        = "Products restored!";

   /*------------------------------------------------------------------------------------*/
   private void mInitiate()
	{
		// The list is created before the IAP lookup, so price queries return an empty string even
		// when no IAP instance exists.
		pProducts = new List<Sdkbox.Product> ();
		// If none is found, every store call is skipped and Update fails any open transaction.
		_iap = UnityEngine.Object.FindObjectOfType<Sdkbox.IAP> ();

		if (_iap == null)
		{
			Debug.Log ("Failed to find IAP instance");
		}
	}

   /*------------------------------------------------------------------------------------*/
	public void mGetProducts()
	{
		if (_iap != null)
		{
			Debug.Log("About to getProducts, will trigger onProductRequestSuccess event");
			_iap.getProducts();
		}
	}

   /*------------------------------------------------------------------------------------*/
   public string mGetProductPrice( string aProductName  )
   {
      // Stays empty when the product list has not arrived or no entry matches.
      string price = String.Empty;
      for (int i = 0; i < pProducts.Count; ++i)
      {
         if ( String.CompareOrdinal( pProducts[i].name, aProductName ) == 0 )
         {
            price = pProducts[i].price;
            break;
         }
      }

      return price;
   }

   /*------------------------------------------------------------------------------------*/
   private void mSetProduct( string aSKU, int aCategory, int aProduct)
   {
      pProduct.pSKU      = aSKU;
      pProduct.pID       = aProduct;
      pProduct.pCategory = aCategory;
   }

   /*------------------------------------------------------------------------------------*/
   public void mPurchaseProduct( string aSKU, int aCategory, int aProduct, Action<int, int, int> aCallback )
   {
      mSetProduct( aSKU, aCategory, aProduct );
      // With an empty SKU only pProduct changes: there is no popup, no store call and no callback.
      if ( !String.IsNullOrEmpty( aSKU) )
      {
         mTransactionStart( aCallback );

         if (_iap != null)
         {
            Debug.Log("About to purchase " + aProduct);
            // The outcome is reported through onSuccess, onFailure or onCanceled, each of which
            // ends the transaction.
            _iap.purchase(aSKU);
         }
      }
   }

   /*------------------------------------------------------------------------------------*/
   public void mRestoreTransactions( Action<int, int, int> aCallback )
   {
      // Opens the wait popup. The result arrives through onRestoreComplete, or fails in Update
      // when no IAP instance was found.
      mTransactionStart( aCallback );
      if (_iap != null)
      {
         Debug.Log("About to restore");
         _iap.restore();
      }
   }

   /*------------------------------------------------------------------------------------*/
   public void mRestoreTransactions()
   {
      // Starts a restore with no popup and no callback; restored products are still applied in
      // onRestored.
      if (_iap != null)
      {
         Debug.Log("About to restore");
         _iap.restore();
      }
   }

   /*------------------------------------------------------------------------------------*/
   private void mApplyPurchase( string aProduct )
   {
      // Any other product name is ignored. The banner is hidden only if an ad manager is
      // registered.
      if ( string.CompareOrdinal( aProduct, cPRODUCT_NOADS ) == 0 )
      {
         if ( clGameRefs.pAdManager != null )
         {  clGameRefs.pAdManager.mHideBanner(); }
         clGameRefs.pProfileManager.mSetNoAds();
         clGameRefs.pProfileManager.mSaveData();
      }
   }

   /*------------------------------------------------------------------------------------*/
   private void mTransactionStart( Action<int, int, int> aCallback )
   {
      // Overwrites any callback still pending, so a second request made before the first ends
      // replaces the first request's callback.
      pTransaction.pCallback  = aCallback;
      pTransaction.pStatus    = enTransaction.Purchasing;
      pTransaction.pMsg       = cSTATUS_MSG_PURCHASING;
      pPrgCtrl                = enPrgCtrl.FadeIn;
   }

   /*------------------------------------------------------------------------------------*/
   private void mTransactionStatus( enTransaction aStatus, string aMsg )
   {
      pTransaction.pStatus    = aStatus;
      pTransaction.pMsg       = aMsg;
   }

   /*------------------------------------------------------------------------------------*/
   private void mTransactionEnd()
   {
      // Clearing the callback once it has been invoked means a later or repeated event cannot call
      // it a second time.
      pTransaction.pCallback   = null;
      pTransaction.pStatus     = enTransaction.None;
      pTransaction.pMsg        = String.Empty;
      // Moving to FadeOut makes the next Update dismiss the popup.
      pPrgCtrl                = enPrgCtrl.FadeOut;
   }

   /*------------------------------------------------------------------------------------*/
   private void mTransactionCallback( int aResult )
   {
      // Does nothing when no callback was given.
      if ( pTransaction.pCallback != null )
      {  pTransaction.pCallback.Invoke( aResult, pProduct.pCategory, pProduct.pID ); }
   }

   /*------------------------------------------------------------------------------------*/
	void Awake() 
   {
      // Registers itself in Awake so that other objects can reach it from their Start.
      clGameRefs.pIAPManager = this; 
	}

	void Start () 
   {
      mInitiate();
	}

   void Update()
   {
      switch( pPrgCtrl )
      {
      case enPrgCtrl.FadeIn:
         // Opens the popup once and keeps its ID so FadeOut can dismiss it.
         pPopUpID = clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupNoButtons( 5, clLocStrings.cLST_POPUP_TITLE_PLEASE_WAIT[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_MSG_CONNECTING_TO_THE_STORE[ clGameData.pLocalization.pLanguageIdx ], String.Empty, false, 0f );
         pPrgCtrl = enPrgCtrl.PopUp;
         break;
      
      case enPrgCtrl.PopUp:
         // With no IAP instance no answer comes: the transaction fails as on the plug-in's failure.
         if ( _iap == null )
         {
            mTransactionStatus( enTransaction.Failed, cSTATUS_MSG_FAILED );
            mTransactionCallback( cRESULT_FAILED );
            mTransactionEnd();
         }
         break;

      case enPrgCtrl.FadeOut:
         clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp( pPopUpID );
         // Returns to idle so the popup is dismissed only once.
         pPrgCtrl = enPrgCtrl.Null;
         break;
      }
   }
   #region Event handlers
   public void onInitialized( bool status )
   {
      Debug.Log("PurchaseHandler.onInitialized " + status);
   }

   public void onProductRequestSuccess( Sdkbox.Product[] products )
   {
      // Each product is appended; mGetProductPrice reads prices from this list.
      foreach (Sdkbox.Product p in products)
		{
			pProducts.Add(p);
			Debug.Log ("Product: " + p.name + " price: " + p.price);
		}
   }

   public void onProductRequestFailure( string message )
   {
      Debug.Log("IAPManager.onProductRequestFailure: " + message);
   }

   public void onSuccess( Sdkbox.Product product )
   {
      Debug.Log ("PurchaseHandler.onSuccess: " + product.name );
      // The purchase is applied before the callback runs, so the caller already sees the no-ads
      // state saved.
      mTransactionStatus( enTransaction.Purchased, cSTATUS_MSG_PURCHASED );
      mApplyPurchase( product.name );
      mTransactionCallback( cRESULT_OK );
      mTransactionEnd();
   }

   public void onFailure( Sdkbox.Product product, string message )
   {
      Debug.Log ("PurchaseHandler.onFailure " + message);
      mTransactionStatus( enTransaction.Failed, cSTATUS_MSG_FAILED );
      mTransactionCallback( cRESULT_FAILED );
      mTransactionEnd();
   }

   public void onCanceled( Sdkbox.Product product )
   {
      Debug.Log("IAPManager.onCanceled product: " + product.name);
      // A cancel is reported to the caller as a failure.
      mTransactionStatus( enTransaction.Failed, cSTATUS_MSG_FAILED );
      mTransactionCallback( cRESULT_FAILED );
      mTransactionEnd();
   }

   public void onRestored( Sdkbox.Product product )
   {
      // Runs once per restored product, and each product is applied immediately.
      pRestore = true;
      mApplyPurchase( product.name );
      Debug.Log("IAPManager.onRestored: " + product.name);
   }

   public void onRestoreComplete( string message )
   {
      Debug.Log("IAPManager.onRestoreComplete: " + message);
      // A restore that brought back no products is reported as failed.
      if ( pRestore )
      {
         mTransactionStatus( enTransaction.Restored, cSTATUS_MSG_RESTORE );
         mTransactionCallback( cRESULT_OK );
         mTransactionEnd();
      }
      else
      {
         mTransactionStatus( enTransaction.Failed, cSTATUS_MSG_FAILED );
         mTransactionCallback( cRESULT_FAILED );
         mTransactionEnd();
      }
      // Reset so the next restore starts with no products counted.
      pRestore = false;
   }
   #endregion
}
