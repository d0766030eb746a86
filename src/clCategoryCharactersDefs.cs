/// <summary>
/// Fixed table of the weapons in the shop's runners category, all paid in coins; a product's index
/// is its clWeapon.cWEAPON_ID_* and must equal its position in the products array. A weapon bought
/// is owned (stock 1) for good; the pistol is owned from the start.
/// </summary>
public class clCategoryCharactersDefs
{

    // ======================================
    // IMPORTANT: The products array is declared before the category, because static fields are
    // initialised in textual order and the category keeps the array reference it is given.
    // ======================================

    private const int cSHOP_CATEGORY_CHARACTERS = clShopDefs.cSHOP_CATEGORY_CHARACTERS;
    private const int cSHOP_PRODUCT_MONETIZE_COINS = clShopDefs.cSHOP_PRODUCT_MONETIZE_COINS;

    /// <summary>
    /// Product indices are the weapon ids, consecutive from 0 and matching the array order below.
    /// </summary>
    public const int cSHOP_PRODUCT_ASSAULT_RIFLE_1 = clWeapon.cWEAPON_ID_ASSAULT_RIFLE_1;
    public const int cSHOP_PRODUCT_ASSAULT_RIFLE_2 = clWeapon.cWEAPON_ID_ASSAULT_RIFLE_2;
    public const int cSHOP_PRODUCT_MINIGUN = clWeapon.cWEAPON_ID_MINIGUN;
    public const int cSHOP_PRODUCT_PISTOL = clWeapon.cWEAPON_ID_PISTOL;
    public const int cSHOP_PRODUCT_RIFLE = clWeapon.cWEAPON_ID_RIFLE;
    public const int cSHOP_PRODUCT_RPG = clWeapon.cWEAPON_ID_RPG;
    public const int cSHOP_PRODUCT_SHOTGUN = clWeapon.cWEAPON_ID_SHOTGUN;
    public const int cSHOP_PRODUCT_SNIPER = clWeapon.cWEAPON_ID_SNIPER;
    public const int cSHOP_PRODUCT_SMG = clWeapon.cWEAPON_ID_SMG;

    /// <summary>
    /// Paid in coins, so the SKU is never sent to the billing plug-in and stays empty. Prices rise
    /// in the order the store lists the weapons.
    /// </summary>
    public static clShopDefs.stProduct cSHOP_PRODUCT_ASSAULT_RIFLE_1_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_ASSAULT_RIFLE_1, "", "Assault Rifle", "Full auto,\nsteady punch", "",
                                                                                                        "MM_SH_AssaultRifle_1", 1, cSHOP_PRODUCT_MONETIZE_COINS, 10000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_ASSAULT_RIFLE_2_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_ASSAULT_RIFLE_2, "", "Carbine", "Full auto,\nfaster fire", "",
                                                                                                        "MM_SH_AssaultRifle_2", 1, cSHOP_PRODUCT_MONETIZE_COINS, 20000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_MINIGUN_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_MINIGUN, "", "Minigun", "A wall of lead", "",
                                                                                                        "MM_SH_Minigun", 1, cSHOP_PRODUCT_MONETIZE_COINS, 30000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_PISTOL_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_PISTOL, "", "Pistol", "Where every\nrun starts", "",
                                                                                                        "MM_SH_Pistol", 1, cSHOP_PRODUCT_MONETIZE_COINS, 0);
    public static clShopDefs.stProduct cSHOP_PRODUCT_RIFLE_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_RIFLE, "", "Rifle", "Hard hitting\nsingle shots", "",
                                                                                                        "MM_SH_Rifle", 1, cSHOP_PRODUCT_MONETIZE_COINS, 5000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_RPG_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_RPG, "", "RPG", "Blast them all", "",
                                                                                                        "MM_SH_RPG", 1, cSHOP_PRODUCT_MONETIZE_COINS, 50000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_SHOTGUN_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_SHOTGUN, "", "Shotgun", "Up close\nand personal", "",
                                                                                                        "MM_SH_Shotgun", 1, cSHOP_PRODUCT_MONETIZE_COINS, 7500);
    public static clShopDefs.stProduct cSHOP_PRODUCT_SNIPER_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_SNIPER, "", "Sniper", "One shot,\none kill", "",
                                                                                                        "MM_SH_Sniper", 1, cSHOP_PRODUCT_MONETIZE_COINS, 15000);
    public static clShopDefs.stProduct cSHOP_PRODUCT_SMG_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_CHARACTERS, cSHOP_PRODUCT_SMG, "", "SMG", "Small and fast", "",
                                                                                                        "MM_SH_SMG", 1, cSHOP_PRODUCT_MONETIZE_COINS, 2500);


    /// <summary>
    /// Order must follow the weapon ids so that entry i has product index i.
    /// </summary>
    public static clShopDefs.stProduct[] cSHOP_CATEGORY_CHARACTERS_PRODUCTS_DEF = new clShopDefs.stProduct[] { new clShopDefs.stProduct(ref cSHOP_PRODUCT_ASSAULT_RIFLE_1_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_ASSAULT_RIFLE_2_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_MINIGUN_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_PISTOL_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_RIFLE_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_RPG_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_SHOTGUN_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_SNIPER_DEF),
                                                                                                               new clShopDefs.stProduct(ref cSHOP_PRODUCT_SMG_DEF),
                                                                                                             };

    public static clShopDefs.stCategory cSHOP_CATEGORY_CHARACTERS_DEF = new clShopDefs.stCategory(cSHOP_CATEGORY_CHARACTERS, "Weapons", "", "", ref cSHOP_CATEGORY_CHARACTERS_PRODUCTS_DEF);

}
