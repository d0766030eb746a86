/*
 * Checks that the profile's scores, tokens and tutorial flag and the shop's stock come back after
 * mSaveData and a new process, and that buying a weapon from the store screen charges it and
 * counts it once. OpenStore boots, adds coins and opens the store; Block finds a product's
 * on-screen block by id and category.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ProfileShopTests : GameTest
{
    static clProfileManager Profile { get { return clGameRefs.pProfileManager; } }

    /// <summary>Boots with these coins and opens the store from the main menu, every product listed.</summary>
    static clSubStore OpenStore(int coins)
    {
        Boot();
        // Coins are added before the store opens, so its currency text starts from them.
        Profile.mAddShopTokens(coins);
        return MenuTests.OpenStore();
    }

    static clSWBStoreProduct Block(clSubStore store, int category, int id)
    {
        // The store maps product id and category to an index among its swipe blocks; a product
        // block is cast to read its price and stock texts.
        return (clSWBStoreProduct)store.swipeControl.blocks[store.GetSwipeBlockIndexForProductID(id, category)];
    }

    [Fact]
    public void TheProfileSurvivesASaveAndANewProcess()
    {
        Boot();
        // A fresh profile has no saved data, wants the tutorial, and owns the pistol but not the
        // RPG.
        Assert.False(Profile.pDataExists);
        Assert.True(Profile.mGetTutorial());
        Assert.Equal(1, clGameRefs.pShop.mGetProductStock(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_PISTOL));
        Assert.Equal(0, clGameRefs.pShop.mGetProductStock(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_RPG));

        // Two runs end as clGameManager ends them; the first Play clears the tutorial; a weapon and an
        // air strike are granted.
        Profile.mSetScore(300);
        // Two scores in a row, 300 then 500, reload as previous 300, current 500, best 500 and a
        // new best.
        Profile.mSetScore(500);
        Profile.mAddShopTokens(1234);
        Profile.mSetTutorial(false);
        clGameRefs.pShop.mBuyProduct(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_RPG);
        clGameRefs.pShop.mBuyProduct(clShop._CAT_POWERS, clCategoryConsumablesDefs.cSHOP_PRODUCT_AIR_STRIKE);
        Profile.mSaveData();

        Restart();
        Boot();

        int previous = 0, current = 0, best = 0;
        bool newBest = false;
        Profile.mGetScore(ref previous, ref current, ref best, ref newBest);
        Assert.True(Profile.pDataExists);
        Assert.Equal(new object[] { 300, 500, 500, true }, new object[] { previous, current, best, newBest });
        Assert.Equal(500L, Profile.mGetScore());
        Assert.Equal(1234, Profile.mGetShopTokens());
        Assert.False(Profile.mGetTutorial());
        Assert.Equal(1, clGameRefs.pShop.mGetProductStock(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_RPG));
        // Buying the RPG leaves the pistol owned as well.
        Assert.Equal(1, clGameRefs.pShop.mGetProductStock(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_PISTOL));
        Assert.Equal(1, clGameRefs.pShop.mGetProductStock(clShop._CAT_POWERS, clCategoryConsumablesDefs.cSHOP_PRODUCT_AIR_STRIKE));
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void AWeaponBoughtWithCoinsIsOwnedOnceAndPaidAndCountedOnce()
    {
        int rifle = clWeapon.cWEAPON_ID_ASSAULT_RIFLE_1;
        clSubStore store = OpenStore(12000);
        // The rifle costs 10,000, so 12,000 coins leave 2,000 after the purchase.
        Assert.Equal("10,000", Block(store, clShop._CAT_RUNNERS, rifle).txtPrice.text);

        Press("NTF_STORE_PRODUCT_BUTTON_PRESSED", rifle.ToString(), clShop._CAT_RUNNERS.ToString());

        Assert.Equal(1, clGameRefs.pShop.mGetProductStock(clShop._CAT_RUNNERS, rifle));
        Assert.Equal("x1", Block(store, clShop._CAT_RUNNERS, rifle).txtStock.text);
        Assert.Equal(2000, Profile.mGetShopTokens());
        Assert.Equal("2,000", store.txtCurrency.text);
        // The three unlock missions (1, 3 and all weapons) have each counted one weapon.
        int[] unlockSlots = Enumerable.Range(0, clMissionDefs.MISSION_COUNT)
            .Where(i => clMissionDefs.missionDefinitions[i].missionEvent == clMissionDefs.MISSION_EVENT_BUY_WEAPON).ToArray();
        // Exactly three missions listen for a weapon purchase, and each counts this one buy once.
        Assert.Equal(3, unlockSlots.Length);
        Assert.All(unlockSlots, i => Assert.Equal(1, clMissionSystem.missionSlots[i].executedAmount));

        // Too few coins left for the next weapon: nothing is granted or taken.
        Press("NTF_STORE_PRODUCT_BUTTON_PRESSED", clWeapon.cWEAPON_ID_SNIPER.ToString(), clShop._CAT_RUNNERS.ToString());
        Assert.Equal(0, clGameRefs.pShop.mGetProductStock(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_SNIPER));
        Assert.Equal(2000, Profile.mGetShopTokens());
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
