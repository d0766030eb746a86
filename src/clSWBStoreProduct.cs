using UnityEngine;

/// <summary>
/// Block of the store list (clSubStore.productPrefab): a splitter heading a group (productID is then
/// the splitter ID) or a product with its icon, stock and price tag, as clShop gives them.
/// The buy button is prefab content: a clMenuTouchComponent posting
/// NTF_STORE_PRODUCT_BUTTON_PRESSED with HASHTABLE_STR = productID and HASHTABLE_STR2 =
/// productCategory, as strings (clSubStore parses them back); a host presses it by posting that
/// notification with those two strings.
/// </summary>
public class clSWBStoreProduct : clSwipeControlBlock
{
	public bool isProduct;
	public int productID;
	public int productCategory;

	public TextMesh txtSplitter;
	public TextMesh txtStock;
	public TextMesh txtPrice;
	public SpriteRenderer productImage;

	/// <summary>
	/// A splitter shows only its description. isLast changes nothing here.
	/// </summary>
	public void SetParameters(bool isSplitter, int category, int id, string splitterDesc, bool isLast)
	{
		isProduct = !isSplitter;
		productCategory = category;
		productID = id;

		if (isSplitter)
		{
			txtSplitter.text = splitterDesc;
		}
		else
		{
			UpdateAllProductData();
		}
	}

	/// <summary>
	/// Called again by the store after a purchase, so the stock shown follows the shop. Coin packs have
	/// no stock to show.
	/// </summary>
	public void UpdateAllProductData()
	{
		productImage.sprite = Resources.Load<Sprite>("Menus/StoreIcons/" + clGameRefs.pShop.mGetProductImage(productCategory, productID));

		if (productCategory == clShopDefs.cSHOP_CATEGORY_COINS)
		{
			txtStock.text = string.Empty;
		}
		else
		{
			txtStock.text = "x" + clGameRefs.pShop.mGetProductStock(productCategory, productID);
		}

		UpdateProductPriceTag();
	}

	/// <summary>
	/// Money products show the store's price for their SKU (empty until the products have arrived);
	/// coin products show their price in coins.
	/// </summary>
	public void UpdateProductPriceTag()
	{
		if (clGameRefs.pShop.mGetProductMonetize(productCategory, productID) == clShopDefs.cSHOP_PRODUCT_MONETIZE_MONEY)
		{
			txtPrice.text = clGameRefs.pIAPManager.mGetProductPrice(clGameRefs.pShop.mGetProductSKU(productCategory, productID));
		}
		else
		{
			txtPrice.text = clAuxFunctions.mFormatValue(clGameRefs.pShop.mGetProductPrice(productCategory, productID));
		}
	}
}
