/*
 * Runs the store screen. A categories panel and a products panel are swapped by pivots, and a
 * swipe control holds splitter and product blocks built from one prefab. Blocks are normally added
 * one per frame in Update by walking a block ID counter through a fixed table. A category press or
 * a pending display request finishes loading at once, so lookups find their blocks. Purchases go
 * either through in-app purchase or through the player's tokens, and both paths end in
 * mBuyProductCallback, which refreshes the block and the wallet.
 */
using UnityEngine;

public class clSubStore : clSubMenu
{
    /// <summary>
    /// Request filled by RequestStoreProductDisplayOnEnter and read by the next Start. productID
    /// holds a splitter ID when productType is TYPE_STORE_SPLITTER.
    /// </summary>
    public struct stProductRequest
    {
        public const int TYPE_STORE_PRODUCT = 0;
        public const int TYPE_STORE_SPLITTER = 1;
        public const int TYPE_CUSTOM_PACK = 2;

        public bool requestProductOnEnter;
        public int productType;
        public int productCategory;
        public int productID;
    }

    public clMenuPositionComponent pMainPivot;
    public clMenuPositionComponent pCategoriesPivot;
    public clMenuPositionComponent pProductsPivot;
    public clSwipeControl swipeControl;

    [Header("Blocks management")]
    public GameObject productPrefab;

    public TextMesh txtCurrency;

    /// <summary>
    /// Static, so a request made while no store exists is kept until the next instance's Start
    /// reads and clears the flag.
    /// </summary>
    private static stProductRequest requestProductOnEnter;

    /// <summary>
    /// Set to ZONE_NONE in Start so that the first ShowCategories or ShowProducts call is not
    /// skipped by their early return.
    /// </summary>
    public int pStoreActiveZone; //0:categories 1:products

    public const int ZONE_NONE = -0x01;
    public const int ZONE_CATEGORIES = 0x00;
    public const int ZONE_PRODUCTS = 0x01;

    /// <summary>
    /// Splitter IDs are stored as productID on splitter blocks and matched by
    /// GetSwipeIndexForSplitterID.
    /// </summary>
    public const int SPLITTER_ID_COINS = 0x00;
    public const int SPLITTER_ID_POWERUPS = 0x01;
    public const int SPLITTER_ID_RUNNERS = 0x02;

    /// <summary>
    /// Reads the product's monetize mode, price and SKU from the shop. Mode 0x01 hands the SKU to
    /// the IAP manager together with mBuyProductCallback. Mode 0x00 spends tokens: with at least
    /// the price in tokens (100 tokens for a price of 100 is enough), it buys, deducts, saves,
    /// posts a wallet update and calls the callback directly with cRESULT_OK. Otherwise it shows a
    /// not-enough-coins popup. Any other mode does nothing.
    /// </summary>
    private void mBuyProduct(int aCategory, int aID)
    {
        int pm = clGameRefs.pShop.mGetProductMonetize(aCategory, aID);
        int pr = clGameRefs.pShop.mGetProductPrice(aCategory, aID);
        string sku = clGameRefs.pShop.mGetProductSKU(aCategory, aID);

        switch (pm)
        {
            case 0x01:
                clGameRefs.pIAPManager.mPurchaseProduct(sku, aCategory, aID, mBuyProductCallback);
                break;
            case 0x00:
                if (clGameRefs.pProfileManager.mGetShopTokens() >= pr)
                {
                    clGameRefs.pShop.mBuyProduct(aCategory, aID);
                    clGameRefs.pProfileManager.mDecShopTokens(pr);
                    clGameRefs.pProfileManager.mSaveData();

                    clNotificationCenter.PostNotification(this, "NTF_UPDATE_PLAYER_WALLET");
                    mBuyProductCallback(clIAPManager.cRESULT_OK, aCategory, aID);
                }
                else
                {
                    clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK, string.Empty, "not enough coins!", "OK", string.Empty, true);
                }
                break;
        }
    }

    /// <summary>
    /// On cRESULT_OK, the product's block is found by ID and category and refreshed. Coins products
    /// then go through the shop purchase and a wallet notification; runners products go through the
    /// shop purchase, a save and a second refresh. Other categories get only the first refresh.
    /// cRESULT_FAILED shows an error popup, and other codes are only logged.
    /// </summary>
    private void mBuyProductCallback(int aResult, int aCategory, int aProduct)
    {
        Debug.Log("Callback from IAP");

        switch (aResult)
        {
            case clIAPManager.cRESULT_OK:
                int gridIndex = GetSwipeBlockIndexForProductID(aProduct, aCategory);

                clSWBStoreProduct target = swipeControl.blocks[gridIndex] as clSWBStoreProduct;

                target.UpdateAllProductData();

                Debug.Log("Callback Result: OK");

                switch (aCategory)
                {
                    case clShop._CAT_COINS:

                        Debug.Log("Player wallet notification");
                        clGameRefs.pShop.mBuyProduct(aCategory, aProduct);
                        clNotificationCenter.PostNotification(this, "NTF_UPDATE_PLAYER_WALLET");
                        break;

                    case clShop._CAT_RUNNERS:

                        clGameRefs.pShop.mBuyProduct(aCategory, aProduct);
                        clGameRefs.pProfileManager.mSaveData();

                        target.UpdateAllProductData();

                        break;
                }
                break;
            case clIAPManager.cRESULT_FAILED:
                clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(clAppGlobals._POPUP_OK, "ERROR", "Transaction failed!", "OK", string.Empty, true);
                break;
        }

        Debug.Log("Callback Result: " + aResult + " cat " + aCategory + " prod " + aProduct);
    }

    /// <summary>
    /// Next block ID for Update to load, or STORE_LOAD_STATE_DONE once all blocks exist.
    /// </summary>
    public int storeLoadState;

    /// <summary>
    /// Lies above every block ID in the table, so counting up during loading never reaches it.
    /// </summary>
    private const int STORE_LOAD_STATE_DONE = 333; //STORE BYPASS UNLOCKED ITEMS

    /// <summary>
    /// Adds the blocks whose IDs fall in a range: atOnce covers 0 to 47, doRemaining covers blockID
    /// to 47, and otherwise only blockID. IDs without a case add nothing, so the gaps (5 to 19, 22
    /// to 24, 27, 30 to 33) each use up a frame when stepping. Returns true when ID 43, the last
    /// product, is added, which also ends the loop early; otherwise returns false.
    /// </summary>
    private bool StepLoadBlocks(int blockID, bool atOnce, bool doRemaining)
    {
        int startID = 0;
        int lastID = 0;

        if (atOnce)
        {
            startID = 0;
            lastID = 47;
        }
        else if(doRemaining)
        {
            startID = blockID;
            lastID = 47;
        }
        else
        {
            startID = blockID;
            lastID = blockID;
        }

        for (int bID = startID; bID <= lastID; bID++)
        {
            
            // Table order is display order. Each group starts with its splitter, followed by
            // products whose shop IDs need not be in numeric order; the runners, for example, go
            // 3, 8, 4, 6, 0, 7, 1, 2, 5.
            switch (bID)
            {
                //COINS
                case 0:
                    AddProduct(true, 0x00, SPLITTER_ID_COINS, "COINS", false);
                    break;
                case 1:
                    AddProduct(false, clShop._CAT_COINS, 0x00, string.Empty, false);
                    break;
                case 2:
                    AddProduct(false, clShop._CAT_COINS, 0x01, string.Empty, false);
                    break;
                case 3:
                    AddProduct(false, clShop._CAT_COINS, 0x02, string.Empty, false);
                    break;
                case 4:
                    AddProduct(false, clShop._CAT_COINS, 0x03, string.Empty, false);
                    break;
                //POWERS
                case 20:
                    AddProduct(true, 0x00, SPLITTER_ID_POWERUPS, "POWER UP", false);
                    break;
                case 21:
                    AddProduct(false, clShop._CAT_POWERS, 0x02, string.Empty, false);
                    break;
                case 25:
                    AddProduct(false, clShop._CAT_POWERS, 0x00, string.Empty, false);
                    break;
                case 26:
                    AddProduct(false, clShop._CAT_POWERS, 0x01, string.Empty, false);
                    break;
                case 28:
                    AddProduct(false, clShop._CAT_POWERS, 0x03, string.Empty, false);
                    break;
                case 29:
                    AddProduct(false, clShop._CAT_POWERS, 0x04, string.Empty, false);
                    break;
                //RUNNERS
                case 34:
                    AddProduct(true, 0x00, SPLITTER_ID_RUNNERS, "WEAPONS", false);
                    break;
                case 35:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x03, string.Empty, false);
                    break;
                case 36:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x08, string.Empty, false);
                    break;
                case 37:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x04, string.Empty, false);
                    break;
                case 38:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x06, string.Empty, false);
                    break;
                case 39:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x00, string.Empty, false);
                    break;
                case 40:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x07, string.Empty, false);
                    break;
                case 41:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x01, string.Empty, false);
                    break;
                case 42:
                    AddProduct(false, clShop._CAT_RUNNERS, 0x02, string.Empty, false);
                    break;
                case 43:
                    // The only block flagged as the last product; returning here ends loading.
                    AddProduct(false, clShop._CAT_RUNNERS, 0x05, string.Empty, true);
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Adds every block from the current counter onward in one call, then marks loading done.
    /// Blocks below the counter were already added by Update, so none is added twice, and a second
    /// call returns at once.
    /// </summary>
    private void ValidateStepLoadState()
    {
        if (storeLoadState == STORE_LOAD_STATE_DONE) return;

        StepLoadBlocks(storeLoadState, false, true);

        storeLoadState = STORE_LOAD_STATE_DONE;
    }

    // Use this for initialization
    void Start()
    {
        //BYPASS STORE LOADING
        if (requestProductOnEnter.requestProductOnEnter)
        {
            // A pending request needs its target block right away, so the whole table is loaded
            // now and stepped loading is skipped.
            storeLoadState = STORE_LOAD_STATE_DONE;
            StepLoadBlocks(0, true, false);
        }
        else
        {
            storeLoadState = 0x00;
        }
        //BYPASS STORE LOADING

        pStoreActiveZone = ZONE_NONE;

        if (!requestProductOnEnter.requestProductOnEnter)
        {
            ShowCategories(true);
        }
        else
        {
            // The flag is cleared before use, so the request applies to this entry only.
            requestProductOnEnter.requestProductOnEnter = false;
            ShowProducts(true);

            switch(requestProductOnEnter.productType)
            {
                case stProductRequest.TYPE_STORE_PRODUCT:
                    int productIndex = GetSwipeBlockIndexForProductID(requestProductOnEnter.productID, requestProductOnEnter.productCategory);
                    swipeControl.SnapToBlockIndex(productIndex);
                    break;
                case stProductRequest.TYPE_STORE_SPLITTER:
                    int splitterIndex = GetSwipeIndexForSplitterID(requestProductOnEnter.productID);
                    swipeControl.SnapToBlockIndex(splitterIndex);
                    break;
                case stProductRequest.TYPE_CUSTOM_PACK:
                    Debug.Log("Request type not yet implemented!");
                    break;
            }
        }

        // Shows the current token balance on entry.
        NTF_UPDATE_PLAYER_WALLET();
    }

    //BYPASS STORE LOADING

    void Update()
    {
        // Loads one block ID per frame. For example, with the counter at 20 the powerups splitter
        // is added and the counter becomes 21. When ID 43 reports done, the counter jumps to the
        // sentinel.
        if (storeLoadState != STORE_LOAD_STATE_DONE)
        {
            bool isDone = StepLoadBlocks(storeLoadState, false, false);
            storeLoadState++;

            if (isDone)
            {
                storeLoadState = STORE_LOAD_STATE_DONE;
            }
        }
    }

    /// <summary>
    /// Hides the ad banner while the store is shown; SpringOutComponents shows it again.
    /// </summary>
    public override void SpringInComponents()
    {
        clGameRefs.pAdManager.mHideBanner();

        pMainPivot.SpringToShowingPosition(0.0f);
        AttachShadow();
    }

    public override void SpringOutComponents()
    {
        clGameRefs.pAdManager.mShowBanner();
        pMainPivot.SpringToHiddenPosition();
        RemoveShadow();
    }

    public override void RegisterObservers()
    {
        base.RegisterObservers();
        clNotificationCenter.AddObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_CAT_COINS_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_CAT_POWER_PRESSED");
        clNotificationCenter.AddObserver(this, "NTF_CAT_RUNNERS_PRESSED");

        clNotificationCenter.AddObserver(this, "NTF_STORE_PRODUCT_BUTTON_PRESSED");

        clNotificationCenter.AddObserver(this, "NTF_UPDATE_PLAYER_WALLET");
    }

    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();
        clNotificationCenter.RemoveObserver(this, "NTF_BACK_BTN_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_CAT_COINS_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_CAT_POWER_PRESSED");
        clNotificationCenter.RemoveObserver(this, "NTF_CAT_RUNNERS_PRESSED");

        clNotificationCenter.RemoveObserver(this, "NTF_STORE_PRODUCT_BUTTON_PRESSED");

        clNotificationCenter.RemoveObserver(this, "NTF_UPDATE_PLAYER_WALLET");
    }

    /// <summary>
    /// Returns the swipe index of the first non-product block whose productID equals the splitter
    /// ID, or logs and returns -1. Blocks that are not clSWBStoreProduct are skipped.
    /// </summary>
    private int GetSwipeIndexForSplitterID(int splitterID)
    {
        foreach(clSwipeControlBlock block in swipeControl.blocks)
        {
            clSWBStoreProduct productBlock = block as clSWBStoreProduct;

            if (productBlock != null && !productBlock.isProduct && productBlock.productID == splitterID) return block.index;
        }

        Debug.Log("Something went wrong while searching for the splitter ID in the store products swipe control.");

        return -1;
    }

    /// <summary>
    /// Refreshes the price tag of every product block, skipping splitters and other block types.
    /// </summary>
    private void ForceUpdateAllProductsPriceTag()
    {
        Debug.Log("Forcing all products price tag update!");

        foreach (clSwipeControlBlock block in swipeControl.blocks)
        {
            clSWBStoreProduct productBlock = block as clSWBStoreProduct;

            if (productBlock != null && productBlock.isProduct)
            {
                productBlock.UpdateProductPriceTag();
            }
        }
    }

    //GLOBAL FUNCTIONS ------------------------------------------

    public static void RequestStoreProductDisplayOnEnter(int productType, int productCategory, int productID)
    {
        // Only stores the request. It takes effect when the store's Start next runs, which loads
        // all blocks, opens the products panel and snaps to the target.
        requestProductOnEnter.requestProductOnEnter = true;
        requestProductOnEnter.productType = productType;
        requestProductOnEnter.productCategory = productCategory;
        requestProductOnEnter.productID = productID;
    }

    /// <summary>
    /// Does nothing when categories are already the active zone. When snap is true the pivots jump
    /// into place, as on entry; when false they spring.
    /// </summary>
    public void ShowCategories(bool snap = false)
    {
        if (pStoreActiveZone == ZONE_CATEGORIES) return;

        if (!snap)
        {
            pProductsPivot.SpringToHiddenPosition();
            pCategoriesPivot.SpringToShowingPosition();
        }
        else
        {
            pProductsPivot.SnapToHiddenPosition();
            pCategoriesPivot.SnapToShowingPosition();
        }

        pStoreActiveZone = ZONE_CATEGORIES;
    }

    /// <summary>
    /// Mirror of ShowCategories for the products panel.
    /// </summary>
    public void ShowProducts(bool snap = false)
    {
        if (pStoreActiveZone == ZONE_PRODUCTS) return;

        if (!snap)
        {
            pCategoriesPivot.SpringToHiddenPosition();
            pProductsPivot.SpringToShowingPosition();
        }
        else
        {
            pCategoriesPivot.SnapToHiddenPosition();
            pProductsPivot.SnapToShowingPosition();
        }

        pStoreActiveZone = ZONE_PRODUCTS;
    }

    /// <summary>
    /// Instantiates the product prefab, appends it to the swipe control and sets it up as a
    /// splitter or a product. It logs and returns null when the prefab is unset, when the instance
    /// has no clSwipeControlBlock, or when the block is not a clSWBStoreProduct.
    /// </summary>
    public clSwipeControlBlock AddProduct(bool isSplitter, int productCategory, int productID, string splitterDesc, bool isLastProduct)
    {
        if (productPrefab == null)
        {
            Debug.Log("ERROR: product model prefab is null! maybe its not assigned.");
            return null;
        }

        GameObject realProduct = Instantiate(productPrefab) as GameObject;

        clSwipeControlBlock swipeBlock = realProduct.GetComponent<clSwipeControlBlock>();

        if (swipeBlock == null)
        {
            Debug.Log("ERROR: Unable to get swipe control block script from provided product prefab");
            return null;
        }

        swipeControl.AppendCustomBlock(realProduct);

        clSWBStoreProduct productBlock = swipeBlock as clSWBStoreProduct;

        if (productBlock == null)
        {
            Debug.Log("ERROR: unable to typecast swipe control block to store product block");
            return null;
        }

        productBlock.SetParameters(isSplitter, productCategory, productID, splitterDesc, isLastProduct);

        return swipeBlock;
    }

    /// <summary>
    /// Matches on both product ID and category because IDs repeat across categories; coins, powers
    /// and runners all use 0x00. Splitters are skipped. The foreach cast expects every block to be
    /// a clSWBStoreProduct.
    /// </summary>
    public int GetSwipeBlockIndexForProductID(int productID, int productCategory)
    {
        foreach(clSWBStoreProduct block in swipeControl.blocks)
        {
            if (!block.isProduct) continue;

            if(block.productID == productID && block.productCategory == productCategory)
            {
                return block.index;
            }
        }

        Debug.Log("ERROR: Requested product with ID:" + productID + " and Category: " + productCategory + " was not found in the swipe control!");
        return -1;
    }

    //NOTIFICATION HANDLING ------------------------------------------

    public void NTF_BACK_BTN_PRESSED()
    {
        // From the categories panel, back leaves the store. From the products panel, it only
        // returns to categories.
        if(pStoreActiveZone == ZONE_CATEGORIES)
        {
            clGameRefs.pMenuManager.pScript.RequestMenuIndex(clAppGlobals._MENU_INTRO);
        }
        else
        {
            ShowCategories();
        }
    }

    public void NTF_CAT_COINS_PRESSED()
    {
        // Finishes loading first, so the coins splitter exists before it is looked up.
        ValidateStepLoadState(); //BYPASS STORE LOADING

        int gridIndex = GetSwipeIndexForSplitterID(SPLITTER_ID_COINS);

        swipeControl.SnapToBlockIndex(gridIndex);
        ShowProducts();
    }

    public void NTF_CAT_POWER_PRESSED()
    {
        // Loading is finished first so the powerups splitter can be found.
        ValidateStepLoadState(); //BYPASS STORE LOADING

        int gridIndex = GetSwipeIndexForSplitterID(SPLITTER_ID_POWERUPS);

        swipeControl.SnapToBlockIndex(gridIndex);
        ShowProducts();
    }

    public void NTF_CAT_RUNNERS_PRESSED()
    {
        // Loading is finished first so the runners splitter can be found.
        ValidateStepLoadState(); //BYPASS STORE LOADING

        int gridIndex = GetSwipeIndexForSplitterID(SPLITTER_ID_RUNNERS);

        swipeControl.SnapToBlockIndex(gridIndex);
        ShowProducts();
    }

    public void NTF_STORE_PRODUCT_BUTTON_PRESSED(clNotification n)
    {
        // Both IDs arrive as strings in the notification's hashtable. int.Parse throws if either
        // is missing or not numeric.
        int aID = int.Parse((string)n.pData[clMenuTouchComponent.HASHTABLE_STR]);
        int aCategory = int.Parse((string)n.pData[clMenuTouchComponent.HASHTABLE_STR2]);

        mBuyProduct(aCategory, aID);

        Debug.Log("Product buy button was pressed with product id: " + aID);
    }

    public void NTF_UPDATE_PLAYER_WALLET()
    {
        // Formats the profile's token count through clAuxFunctions.mFormatValue.
        txtCurrency.text = clAuxFunctions.mFormatValue(clGameRefs.pProfileManager.mGetShopTokens());
    }
}
