/*
 * Holds the shop's fixed catalogue data: integer codes for categories and payment kinds, a product
 * record, a category record that carries its product array, and a shop record that groups three
 * categories. The single shop definition is built once, when the class is first used, from
 * category definitions held in three other classes.
 */
using UnityEngine;

public class clShopDefs {

    // Category
    public const int cSHOP_CATEGORY_NULL                = -1;
    /// <summary>
    /// The codes start at 0; minus one marks the absence of a category.
    /// </summary>
    public const int cSHOP_CATEGORY_CONSUMABLES         =  0;   //category 1
    public const int cSHOP_CATEGORY_CHARACTERS          =  1;   //category 2
    public const int cSHOP_CATEGORY_COINS               =  2;   //category 3

    /// <summary>
    /// These are the values stored in a product's pMonetize field.
    /// </summary>
    public const int cSHOP_PRODUCT_MONETIZE_COINS       = 0;    //coins monetize
    public const int cSHOP_PRODUCT_MONETIZE_MONEY       = 1;    //money monetize

    //CATEGORY
    public struct stCategory {
        public int pID;
        public string pName;
        public string pDescription;
        public string pImage;
        /// <summary>
        /// The array is held by reference, so copies of a category share the same product array.
        /// </summary>
        public clShopDefs.stProduct[] pProducts;

        public stCategory(int aID, string aName, string aDescription, string aImage, ref clShopDefs.stProduct[] aProducts) {
            pID = aID;
            pName = aName;
            pDescription = aDescription;
            pImage = aImage;
            pProducts = aProducts;
        }
    }
    //PRODUCTS
    public struct stProduct {
        public int pCategory;
        public int pID;
        public string pSKU;
        public string pName;
        public string pFDescription;
        public string pSDescription;
        public string pImage;
        public int pQuantity;
        public int pMonetize;
        public int pPrice;

        public stProduct(int aCategory, int aID, string aSKU, string aName, string aFDescription, string aSDescription, string aImage, int aQuantity, int aMonetize, int aPrice) {
            pCategory = aCategory;
            pID = aID;
            pSKU = aSKU;
            pName = aName;
            pFDescription = aFDescription;
            pSDescription = aSDescription;
            pImage = aImage;
            pQuantity = aQuantity;
            pMonetize = aMonetize;
            pPrice = aPrice;
        }
        /// <summary>
        /// Copies every field of the given product in a single struct assignment.
        /// </summary>
        public stProduct(ref stProduct aProduct) {
            this = aProduct;
        }
    }

    public struct stShop {
        public stCategory pConsumables;
        public stCategory pCharacters;
        public stCategory pCoins;
        public stShop (ref stCategory aConsumables, ref stCategory aCharacters, ref stCategory aCoins) {
            pConsumables = aConsumables;
            pCharacters = aCharacters;
            pCoins = aCoins;
        }
    }

    /// <summary>
    /// The stShop holds copies of the category structs, so later reassigning those source fields
    /// does not change this definition, though edits to their shared product arrays still show
    /// here.
    /// </summary>
    public static stShop cSHOP_DEF = new  stShop(ref clCategoryConsumablesDefs.cSHOP_CATEGORY_CONSUMABLES_DEF, ref clCategoryCharactersDefs.cSHOP_CATEGORY_CHARACTERS_DEF, ref clCategoryCoinsDefs.cSHOP_CATEGORY_COINS_DEF);

}
