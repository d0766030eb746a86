/*
 * Drives the store's money-paid coin pack and the options menu's restore button through the
 * scene's notifications. Each test checks the popups that appear, the token count and the store's
 * currency text.
 */
using UnityEngine;
using Xunit;

public class BillingTests : GameTest
{
    [Fact]
    public void ACoinPackPaidInMoneyFailsUnpaidAndGivesItsTokensOnlyWhenThePurchaseAnswersPaid()
    {
        Boot();
        clSubStore store = MenuTests.OpenStore();
        string pack = clCategoryCoinsDefs.cSHOP_PRODUCT_COINS_A.ToString(), coins = clShop._CAT_COINS.ToString();

        Press("NTF_STORE_PRODUCT_BUTTON_PRESSED", pack, coins);
        Assert.Equal(new[] { "ERROR", "Transaction failed!", "OK" }, MenuTests.PopupTexts());
        Assert.Equal(0, MenuTests.Tokens);
        Press("NTF_POPUP_OK_BTN");

        // Post runs no frame, so the test pays the pending purchase before any frame runs. The
        // first press shows that a purchase left unpaid through half a second of frames ends in
        // the failure popup and gives no tokens.
        Post("NTF_STORE_PRODUCT_BUTTON_PRESSED", pack, coins);
        Object.FindObjectOfType<Sdkbox.IAP>().PayPendingPurchasesForTest();
        Seconds(0.5f);
        Assert.Empty(MenuTests.PopupTexts());
        Assert.Equal(clCategoryCoinsDefs.cSHOP_PRODUCT_COINS_A_DEF.pQuantity, MenuTests.Tokens);
        Assert.Equal(clAuxFunctions.mFormatValue(MenuTests.Tokens), store.txtCurrency.text);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void RestoreWantsAConnectionThenFails()
    {
        Boot();
        Press("NTF_BTN_OPTIONS");
        Press("NTF_RESTORE_PURCHASES_BTN");
        // With no connection the restore answers at once with a try-again message, which is the
        // popup's second text, between the title and the button.
        Assert.Equal(MenuTests.Loc(clLocStrings.cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER), MenuTests.PopupTexts()[1]);
        Press("NTF_POPUP_OK_BTN");

        // With a network reachable, the restore gets past its connection check and answers with
        // the transaction-failed popup in the current language.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Press("NTF_RESTORE_PURCHASES_BTN");
        Assert.Equal(new[] { MenuTests.Loc(clLocStrings.cLST_POPUP_TITLE_ERROR), MenuTests.Loc(clLocStrings.cLST_POPUP_MSG_TRANSACTION_FAILED),
            MenuTests.Loc(clLocStrings.cLST_POPUP_BTN_OK) }, MenuTests.PopupTexts());
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
