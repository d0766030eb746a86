/*
 * Walks the menus by posting the scene buttons' notifications and reads the results through
 * helpers that the billing tests also use: the active sub-menu index, the shop tokens, localized
 * strings and popup texts. The tests cover opening options and going back with several
 * notifications posted in one frame, a finished mission's reward paid through its popup before the
 * missions menu opens, and the store's product list with a token purchase that only goes through
 * once the wallet covers the price.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// 0 is the main menu; the tests show 1 for options, 5 for the store and 6 for missions.
    /// </summary>
    internal static int Index { get { return clGameRefs.pMenuManager.pScript.activeSubMenuIndex; } }

    internal static int Tokens { get { return clGameRefs.pProfileManager.mGetShopTokens(); } }

    /// <summary>
    /// A localized string is an array with one entry per language, indexed by the current language.
    /// </summary>
    internal static string Loc(string[] texts) { return texts[clGameData.pLocalization.pLanguageIdx]; }

    /// <summary>Presses the button that opens a menu; the menu it made.</summary>
    internal static T Open<T>(string name) where T : clSubMenu
    {
        Press(name);
        // Null if the press opened no menu of that type.
        return Object.FindObjectOfType<T>();
    }

    /// <summary>The store, with every block loaded (one a frame).</summary>
    internal static clSubStore OpenStore()
    {
        clSubStore store = Open<clSubStore>("NTF_BTN_SHOP");
        // Press already ran half a second; another half second lets each store block load, one a
        // frame, before the caller reads them.
        Seconds(0.5f);
        return store;
    }

    /// <summary>The texts on the popups showing, oldest first.</summary>
    internal static List<string> PopupTexts()
    {
        List<string> texts = new List<string>();
        // Each child of the popup manager is a popup, and each of its parts with a TextMesh adds
        // one text in child order, so one popup gives its title, message and button text.
        foreach (Transform popup in clGameRefs.pMenuManager.pScript.pPopupManager.transform)
            foreach (Transform part in popup)
                if (part.GetComponent<TextMesh>() != null) texts.Add(part.GetComponent<TextMesh>().text);
        return texts;
    }

    [Fact]
    public void OptionsOpensFromTheMainMenuAndBackReturnsWithTheOptionsObserversGone()
    {
        Boot();
        Press("NTF_BTN_OPTIONS");
        clSubOptions options = Object.FindObjectOfType<clSubOptions>();
        Assert.Equal(1, Index);
        Assert.NotNull(options);
        Assert.Null(Object.FindObjectOfType<clSubMain>());
        bool sound = clGameRefs.pSoundManager.mGetSoundCapabilities();
        Press("NTF_SOUND_BTN");
        Assert.NotEqual(sound, clGameRefs.pSoundManager.mGetSoundCapabilities());

        // Pressed again in the same frame, while the options menu is still there springing out.
        Post("NTF_BACK_BTN_PRESSED");
        // The second back press in the same frame must not make a second main menu. The sound
        // press after it is not taken, because the options menu's observers leave at once, so the
        // setting stays as the first press left it.
        Post("NTF_BACK_BTN_PRESSED");
        Post("NTF_SOUND_BTN");
        Assert.Single(Object.FindObjectsOfType<clSubMain>());
        Assert.NotEqual(sound, clGameRefs.pSoundManager.mGetSoundCapabilities());

        Seconds(0.5f);
        Assert.Equal(0, Index);
        // Unity's overloaded equality makes a destroyed menu compare equal to null.
        Assert.True(options == null);
        Assert.Single(Object.FindObjectsOfType<clSubMain>());
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void AnAccomplishedMissionsRewardIsPaidOnceByItsPopupAndTheMissionsMenuOpens()
    {
        Boot();
        // A weapon bought: the "unlock one weapon" mission is done.
        clMissionSystem.NotifyMissionEvent(clMissionDefs.MISSION_EVENT_BUY_WEAPON, 1);
        Frames(2);
        int tokens = Tokens;

        Press("NTF_BTN_MISSIONS");
        Assert.Equal(0, Index);
        // The reward popup comes first and the main menu stays active; only the popup's OK opens
        // the missions menu.
        Assert.Contains(Loc(clLocStrings.cLST_POPUP_MSG_YOU_EARNED) + " 200", PopupTexts());

        clSubMissions missions = Open<clSubMissions>("NTF_POPUP_OK_BTN");
        Assert.Equal(6, Index);
        Assert.Empty(PopupTexts());
        // The 200-token reward is paid once: reopening the missions menu later shows no popup and
        // adds nothing.
        Assert.Equal(tokens + 200, Tokens);
        Assert.Equal(clMissionDefs.MISSION_COUNT, missions.swipeControl.blocks.Count);
        Assert.Single(missions.swipeControl.blocks, b => ((clSWBMission)b).txtDone.text == Loc(clMissionLocStrings.cMSTR_MISSION_COMPLETED));
        // With one mission of MISSION_COUNT done, the gauge's x scale is that fraction.
        Assert.Equal(1f / clMissionDefs.MISSION_COUNT, missions.gaugeMissionsProgress.transform.localScale.x, 5);

        Press("NTF_BACK_BTN_PRESSED");
        Assert.Equal(0, Index);
        Open<clSubMissions>("NTF_BTN_MISSIONS");
        Assert.Equal(6, Index);
        Assert.Empty(PopupTexts());
        Assert.Equal(tokens + 200, Tokens);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void TheStoreListsTheProductsAndSellsForTokensOnlyWhatTheWalletCovers()
    {
        Boot();
        clSubStore store = OpenStore();
        Assert.Equal(5, Index);
        List<clSWBStoreProduct> blocks = store.swipeControl.blocks.Cast<clSWBStoreProduct>().ToList();
        Assert.Equal(new[] { "COINS", "POWER UP", "WEAPONS" }, blocks.Where(b => !b.isProduct).Select(b => b.txtSplitter.text));
        Assert.Equal(4 + 5 + 9, blocks.Count(b => b.isProduct));
        // Products paid in money show an empty price; the others show their token price formatted.
        foreach (clSWBStoreProduct b in blocks.Where(b => b.isProduct))
            Assert.Equal(clGameRefs.pShop.mGetProductMonetize(b.productCategory, b.productID) == clShopDefs.cSHOP_PRODUCT_MONETIZE_MONEY
                ? string.Empty : clAuxFunctions.mFormatValue(clGameRefs.pShop.mGetProductPrice(b.productCategory, b.productID)), b.txtPrice.text);

        int category = clShop._CAT_POWERS, id = clCategoryConsumablesDefs.cSHOP_PRODUCT_COIN_MAGNET;
        int price = clGameRefs.pShop.mGetProductPrice(category, id);
        int stock = clGameRefs.pShop.mGetProductStock(category, id);
        Press("NTF_STORE_PRODUCT_BUTTON_PRESSED", id.ToString(), category.ToString());
        // The wallet falls short, so a popup with an empty title appears and the stock is
        // unchanged.
        Assert.Equal(new[] { "", "not enough coins!", "OK" }, PopupTexts());
        Assert.Equal(stock, clGameRefs.pShop.mGetProductStock(category, id));
        Press("NTF_POPUP_OK_BTN");

        // The wallet gets price + 1 tokens, and the purchase takes the price, so 1 token is left:
        // a price of 500 gives 501, then 1.
        clGameRefs.pProfileManager.mAddShopTokens(price + 1);
        Press("NTF_STORE_PRODUCT_BUTTON_PRESSED", id.ToString(), category.ToString());
        Assert.Empty(PopupTexts());
        Assert.Equal(1, Tokens);
        Assert.Equal("1", store.txtCurrency.text);
        Assert.Equal(stock + 1, clGameRefs.pShop.mGetProductStock(category, id));
        // The product's own block updates its stock text to the new count, prefixed with x.
        Assert.Equal("x" + (stock + 1), blocks.Single(b => b.isProduct && b.productCategory == category && b.productID == id).txtStock.text);
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
