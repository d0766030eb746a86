using UnityEngine;
using Xunit;
using static RunFixture;

public class RunTests : GameTest
{
    static int HudScore()
    {
        string text = clGameRefs.pHUD.pScript.pScore.pValue.text;
        return text == string.Empty ? 0 : int.Parse(text.Replace(",", ""));
    }

    [Fact]
    public void ARunFromPlayScoresCollectsAndEndsOnAZombieInTheResultsAndTheSavedProfile()
    {
        Boot();
        Play();

        // The score counts up with the distance run.
        Seconds(1f);
        Assert.Equal(clEngine.STATE_IDLE, clGameRefs.pEngine.pScript.currentState);
        int score = HudScore();
        Assert.True(score > 0);
        Seconds(1f);
        Assert.True(HudScore() > score);

        // A swipe takes the player to the other lane, and back.
        RunFixture.Swipe(200f, 0f);
        Seconds(0.25f);
        Assert.Equal(6.5f, Jumper.pTransform.position.x);
        RunFixture.Swipe(-200f, 0f);
        Seconds(0.25f);
        Assert.Equal(3.5f, Jumper.pTransform.position.x);

        // A coin touched: one token.
        TouchACoin();
        Assert.Equal(1, clGameData.pProperties.pTokens);

        // A crate touched: its weapon, for a while.
        clPowerUp crate = null;
        Until(() => (crate = Ahead<clPowerUp>(20f, 100f)) != null, 30f, "crate");
        ToLaneOf(crate);
        Until(() => crate.willDie, 10f, "crate touched");
        Assert.True(Jumper.temporaryWeaponLoad);
        Assert.Equal(crate.powerupType, Jumper.weapon.currentWeaponIndex);

        // The weapon shoots the zombies down; when one comes through to the player's lane, the
        // player crouches (the weapon stops while the weapon choice is open) and it comes to eat.
        Until(() =>
        {
            clEnemy_A zombie = Ahead<clEnemy_A>(2f, 9.5f);
            if (zombie != null && LaneOf(zombie) == Jumper.playerTrack && Jumper.currentState == clJumper.ePlayerState.RUN && !Jumper.isChangingTrack)
                RunFixture.Swipe(0f, -200f);
            return Jumper.willDie;
        }, 120f, "death");
        Assert.Equal(clJumper.ePlayerState.DYING, Jumper.currentState);
        Assert.Contains(clGameRefs.pEngine.pScript.enemyFactory.enemyArray, e => e is clEnemy_A && e.currentState == clEnemy_A.STATE_EATING);

        // The results menu counts up this run's score, the new best and the tokens.
        clSubGameOver results = RunFixture.WaitForResults(5f);
        Assert.NotNull(results);
        score = clGameData.pProperties.pScore;
        int tokens = clGameData.pProperties.pTokens;
        Seconds(2f);
        Assert.Equal(2, clGameRefs.pMenuManager.pScript.activeSubMenuIndex);
        Assert.Equal(clAuxFunctions.mFormatValue(score), results.pDataValues[clSubGameOver.DV_LEVEL_SCORE].text);
        Assert.Equal(clAuxFunctions.mFormatValue(score), results.pDataValues[clSubGameOver.DV_TOTAL_SCORE].text);
        Assert.Equal(clAuxFunctions.mFormatValue(tokens) + " x", results.pDataValues[clSubGameOver.DV_TOTAL_STARS].text);
        Assert.Equal(0, StandIn.exceptionCount);

        // The profile on disk holds them: a new process reads them back.
        Restart();
        Boot();
        int previousBest = 0, current = 0, best = 0;
        bool newBest = false;
        clGameRefs.pProfileManager.mGetScore(ref previousBest, ref current, ref best, ref newBest);
        Assert.Equal(score, current);
        Assert.Equal(score, best);
        Assert.True(newBest);
        Assert.Equal(tokens, clGameRefs.pProfileManager.mGetShopTokens());
    }

    [Fact]
    public void CoinsX2BoughtAreSpentOnTheNextRunWhereACoinGivesTwoTokens()
    {
        Boot();
        int coinsX2 = clCategoryConsumablesDefs.cSHOP_PRODUCT_COINS_X2;
        clGameRefs.pShop.mBuyProduct(clShop._CAT_POWERS, coinsX2);
        int stock = clGameRefs.pShop.mGetProductStock(clShop._CAT_POWERS, coinsX2);
        Play();

        Assert.True(clEngine.MOD_CoinX2);
        Assert.Equal(stock - 1, clGameRefs.pShop.mGetProductStock(clShop._CAT_POWERS, coinsX2));
        TouchACoin();
        Assert.Equal(2, clGameData.pProperties.pTokens);
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
