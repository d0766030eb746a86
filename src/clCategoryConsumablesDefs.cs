/// <summary>
/// Fixed table of the consumables in the shop's power-up category, all paid in coins; each
/// product's index must equal its position in the products array. One purchase adds pQuantity to
/// the stock, and a run that uses the product spends one.
/// </summary>
public class clCategoryConsumablesDefs
{

    // ======================================
    // IMPORTANT: The products array is declared before the category, because static fields are
    // initialised in textual order and the category keeps the array reference it is given.
    // ======================================

    private const int cSHOP_CATEGORY_CONSUMABLES = clShopDefs.cSHOP_CATEGORY_CONSUMABLES;
    private const int cSHOP_PRODUCT_MONETIZE_COINS = clShopDefs.cSHOP_PRODUCT_MONETIZE_COINS;

    /// <summary>
    /// Product indices, consecutive from 0 and matching the array order below (the order the HUD
    /// and the air strike use).
    /// </summary>
    public const int cSHOP_PRODUCT_COIN_MAGNET = 0;
    public const int cSHOP_PRODUCT_COINS_X2 = 1;
    public const int cSHOP_PRODUCT_AIR_STRIKE = 2;
    public const int cSHOP_PRODUCT_DOUBLE_DAMAGE = 3;
    public const int cSHOP_PRODUCT_AMMO_CRATE = 4;

    /// <summary>
    /// Paid in coins, so the SKU is never sent to the billing plug-in and stays empty.
    /// </summary>
    public static clShopDefs.stProduct cSHOP_PRODUCT_COIN_MAGNET_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CONSUMABLES, cSHOP_PRODUCT_COIN_MAGNET, "", "Coin Magnet", "Coins fly to you\nfor a whole run", "",
                                                                                                    "MM_SH_Magnet", 1, cSHOP_PRODUCT_MONETIZE_COINS, 1000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_COINS_X2_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CONSUMABLES, cSHOP_PRODUCT_COINS_X2, "", "Coins x2", "Every coin counts\ntwice for a run", "",
                                                                                                    "MM_SH_CoinsX2", 1, cSHOP_PRODUCT_MONETIZE_COINS, 1000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_AIR_STRIKE_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CONSUMABLES, cSHOP_PRODUCT_AIR_STRIKE, "", "Air Strike", "Clear the road\nwith one call", "",
                                                                                                    "MM_SH_AirStrike", 1, cSHOP_PRODUCT_MONETIZE_COINS, 500);
    public static clShopDefs.stProduct cSHOP_PRODUCT_DOUBLE_DAMAGE_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CONSUMABLES, cSHOP_PRODUCT_DOUBLE_DAMAGE, "", "Double Damage", "Every shot hits\ntwice as hard", "",
                                                                                                    "MM_SH_DoubleDamage", 1, cSHOP_PRODUCT_MONETIZE_COINS, 1500);
    public static clShopDefs.stProduct cSHOP_PRODUCT_AMMO_CRATE_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CONSUMABLES, cSHOP_PRODUCT_AMMO_CRATE, "", "Ammo Crate", "Every weapon is\nyours for a run", "",
                                                                                                    "MM_SH_AmmoCrate", 1, cSHOP_PRODUCT_MONETIZE_COINS, 2000);


    /// <summary>
    /// Order must stay magnet, coins x2, air strike, double damage, ammo crate so that entry i has
    /// product index i.
    /// </summary>
    public static clShopDefs.stProduct[] cSHOP_CATEGORY_CONSUMABLES_PRODUCTS_DEF = new clShopDefs.stProduct[] { new clShopDefs.stProduct(ref cSHOP_PRODUCT_COIN_MAGNET_DEF),
                                                                                                                new clShopDefs.stProduct(ref cSHOP_PRODUCT_COINS_X2_DEF),
                                                                                                                new clShopDefs.stProduct(ref cSHOP_PRODUCT_AIR_STRIKE_DEF),
                                                                                                                new clShopDefs.stProduct(ref cSHOP_PRODUCT_DOUBLE_DAMAGE_DEF),
                                                                                                                new clShopDefs.stProduct(ref cSHOP_PRODUCT_AMMO_CRATE_DEF),
                                                                                                              };

    public static clShopDefs.stCategory cSHOP_CATEGORY_CONSUMABLES_DEF = new clShopDefs.stCategory(cSHOP_CATEGORY_CONSUMABLES, "Power ups", "", "", ref cSHOP_CATEGORY_CONSUMABLES_PRODUCTS_DEF);

}
