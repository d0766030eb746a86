/// <summary>
/// Declares the shop's coin category as static data: four coin packs, each built from the category
/// id, its own product index, display strings, an amount and a constant shared by all four. They
/// are then gathered in index order into one product array, which the category definition wraps.
/// </summary>
public class clCategoryCoinsDefs
{

    // ======================================
    // IMPORTANT: The categories and products need to be specified in mming sure they are consecutive and ascendent (index 0 -> cnt)
    // Also, we need specify the category and product they belong to manually because the compiler's preprocessing makes it impossible for us to add more data down the chane
    // ======================================

    private const int cSHOP_CATEGORY_COINS = 2;
    /// <summary>
    /// Passed unchanged as the same argument to every coin pack below, so all four share it.
    /// </summary>
    private const int cSHOP_PRODUCT_MONETIZE_MONEY = 1;

    /// <summary>
    /// Each index equals the position of its definition in the products array below, A at 0 through
    /// D at 3.
    /// </summary>
    public const int cSHOP_PRODUCT_COINS_A = 0;
    public const int cSHOP_PRODUCT_COINS_B = 1;
    public const int cSHOP_PRODUCT_COINS_C = 2;
    public const int cSHOP_PRODUCT_COINS_D = 3;

    /// <summary>
    /// The number after the "MM_SH_Coins_A" string equals the count in the display text, 30000 for
    /// "30,000 Coins", so a change to one needs the same change to the other.
    /// </summary>
    public static clShopDefs.stProduct cSHOP_PRODUCT_COINS_A_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_COINS, cSHOP_PRODUCT_COINS_A, "Coins_A", "30,000 Coins", "Highscore chaser", "",
                                                                                                "MM_SH_Coins_A", 30000, cSHOP_PRODUCT_MONETIZE_MONEY, 0);
    public static clShopDefs.stProduct cSHOP_PRODUCT_COINS_B_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_COINS, cSHOP_PRODUCT_COINS_B, "Coins_B", "100,000 Coins", "I like weapons", "",
                                                                                                "MM_SH_Coins_B", 100000, cSHOP_PRODUCT_MONETIZE_MONEY, 0);
    public static clShopDefs.stProduct cSHOP_PRODUCT_COINS_C_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_COINS, cSHOP_PRODUCT_COINS_C, "Coins_C", "500,000 Coins", "No one can\nstop me now!", "",
                                                                                                "MM_SH_Coins_C", 500000, cSHOP_PRODUCT_MONETIZE_MONEY, 0);
    public static clShopDefs.stProduct cSHOP_PRODUCT_COINS_D_DEF = new clShopDefs.stProduct(cSHOP_CATEGORY_COINS, cSHOP_PRODUCT_COINS_D, "Coins_D", "1,500,000 Coins", "I want everything!!!", "",
                                                                                                "MM_SH_Coins_D", 1500000, cSHOP_PRODUCT_MONETIZE_MONEY, 0);


    /// <summary>
    /// Static initializers run in textual order, so this array must stay below the four definitions
    /// it reads and above the category that takes it by ref; moving it would read those fields
    /// before their initializers have run.
    /// </summary>
    public static clShopDefs.stProduct[] cSHOP_CATEGORY_COINS_PRODUCTS_DEF = new clShopDefs.stProduct[] { new clShopDefs.stProduct(ref cSHOP_PRODUCT_COINS_A_DEF),
                                                                                                          new clShopDefs.stProduct(ref cSHOP_PRODUCT_COINS_B_DEF),
                                                                                                          new clShopDefs.stProduct(ref cSHOP_PRODUCT_COINS_C_DEF),
                                                                                                          new clShopDefs.stProduct(ref cSHOP_PRODUCT_COINS_D_DEF),
                                                                                                        
                                                                                                      };
    public static clShopDefs.stCategory cSHOP_CATEGORY_COINS_DEF = new clShopDefs.stCategory(cSHOP_CATEGORY_COINS, "Coins", "", "", ref cSHOP_CATEGORY_COINS_PRODUCTS_DEF);
    
}
