/// <summary>
/// The store's products (clShopDefs tables) and what buying and using them does. The stock is kept
/// and saved by the profile: a consumable's count, or 1 for an owned weapon.
/// </summary>
public class clShop
{
    // Category ids as clShopDefs numbers them.
    public const int _CAT_POWERS = clShopDefs.cSHOP_CATEGORY_CONSUMABLES;
    public const int _CAT_RUNNERS = clShopDefs.cSHOP_CATEGORY_CHARACTERS;
    public const int _CAT_COINS = clShopDefs.cSHOP_CATEGORY_COINS;

    /// <summary>
    /// The categories the HUD reads stock from: the mods (consumables) and the weapons, whose
    /// product ids are the weapon ids.
    /// </summary>
    public const int cSHOP_INDEX_MODS = clShopDefs.cSHOP_CATEGORY_CONSUMABLES;
    public const int cSHOP_INDEX_TEMPORARY_WEAPONS = clShopDefs.cSHOP_CATEGORY_CHARACTERS;

    //----------------------------------
    private clShopDefs.stProduct mGetProduct(int aCategory, int aID)
    {
        switch (aCategory)
        {
            case _CAT_POWERS:
                return clShopDefs.cSHOP_DEF.pConsumables.pProducts[aID];
            case _CAT_RUNNERS:
                return clShopDefs.cSHOP_DEF.pCharacters.pProducts[aID];
            default:
                return clShopDefs.cSHOP_DEF.pCoins.pProducts[aID];
        }
    }

    //----------------------------------
    public int mGetProductStock(int aCategory, int aID)
    {
        return clGameRefs.pProfileManager.mGetProductStock(aCategory, aID);
    }

    //----------------------------------
    public void mDecProductStock(int aCategory, int aID)
    {
        clGameRefs.pProfileManager.mSetProductStock(aCategory, aID, mGetProductStock(aCategory, aID) - 1);
        clGameRefs.pProfileManager.mSaveData();
    }

    //----------------------------------
    public string mGetProductImage(int aCategory, int aID)
    {
        return mGetProduct(aCategory, aID).pImage;
    }

    //----------------------------------
    public int mGetProductMonetize(int aCategory, int aID)
    {
        return mGetProduct(aCategory, aID).pMonetize;
    }

    //----------------------------------
    public int mGetProductPrice(int aCategory, int aID)
    {
        return mGetProduct(aCategory, aID).pPrice;
    }

    //----------------------------------
    public string mGetProductSKU(int aCategory, int aID)
    {
        return mGetProduct(aCategory, aID).pSKU;
    }

    //----------------------------------
    /// <summary>
    /// Grants the product; paying for it is the caller's part. A coin pack adds its pQuantity
    /// tokens, a consumable adds pQuantity to its stock, a weapon becomes owned.
    /// </summary>
    public void mBuyProduct(int aCategory, int aID)
    {
        switch (aCategory)
        {
            case _CAT_COINS:
                clGameRefs.pProfileManager.mAddShopTokens(mGetProduct(aCategory, aID).pQuantity);
                break;

            case _CAT_POWERS:
                clGameRefs.pProfileManager.mSetProductStock(aCategory, aID, mGetProductStock(aCategory, aID) + mGetProduct(aCategory, aID).pQuantity);
                break;

            case _CAT_RUNNERS:
                // The store calls this twice for a weapon bought with coins, so owning is set, not
                // added, and the unlock missions count the weapon only when it becomes owned.
                if (mGetProductStock(aCategory, aID) != 1)
                {
                    clGameRefs.pProfileManager.mSetProductStock(aCategory, aID, 1);
                    clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BUY_WEAPON, 1, null);
                }
                break;
        }

        clGameRefs.pProfileManager.mSaveData();
    }

    //----------------------------------
    /// <summary>
    /// True when the consumable is in stock, which then spends one on the run starting.
    /// </summary>
    private bool mUseConsumable(int aID)
    {
        bool lInStock = mGetProductStock(_CAT_POWERS, aID) > 0;
        if (lInStock)
            mDecProductStock(_CAT_POWERS, aID);
        return lInStock;
    }

    //----------------------------------
    // The mApply calls run when a normal run starts: each sets its mod on or off for the run.
    public void mApplyCoinMagnet()
    {
        clEngine.MOD_Magnet = mUseConsumable(clCategoryConsumablesDefs.cSHOP_PRODUCT_COIN_MAGNET);
    }

    //----------------------------------
    public void mApplyCoinsX2()
    {
        clEngine.MOD_CoinX2 = mUseConsumable(clCategoryConsumablesDefs.cSHOP_PRODUCT_COINS_X2);
    }

    //----------------------------------
    public void mApplyDoubleDamage()
    {
        clEngine.MOD_DoubleDamage = mUseConsumable(clCategoryConsumablesDefs.cSHOP_PRODUCT_DOUBLE_DAMAGE);
    }

    //----------------------------------
    public void mApplyAmmoCrate()
    {
        clEngine.MOD_AmmoCrate = mUseConsumable(clCategoryConsumablesDefs.cSHOP_PRODUCT_AMMO_CRATE);
    }
}
