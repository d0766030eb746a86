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
        // The road block under the player is the one before the block ahead of them.
        int blocks = clRoadManager.ROAD_BLOCK_COUNT;
        Assert.Equal((clRoadManager.roadIndexAheadOfPlayer + blocks - 1) % blocks, clRoadManager.currentRoad);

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

    static bool Shooting { get { return Jumper.playerAnimator.GetBool("Shoot_b"); } }

    [Fact]
    public void AFullAutoWeaponPickedInTheWeaponChoiceShootsWithItsAnimationAgainAfterACancelledChoice()
    {
        Boot();
        clGameRefs.pShop.mBuyProduct(clShop._CAT_RUNNERS, clWeapon.cWEAPON_ID_ASSAULT_RIFLE_1);
        Play();
        Seconds(1f);

        // Crouched, the choice opens and the weapon stops; the rifle picked, the player runs on
        // shooting it.
        RunFixture.Swipe(0f, -200f);
        Seconds(1f);
        Press("NTF_HUD_WEAPON_SELECT", clWeapon.cWEAPON_ID_ASSAULT_RIFLE_1.ToString());
        Seconds(1f);
        Assert.Equal(clJumper.ePlayerState.RUN, Jumper.currentState);
        Assert.True(Jumper.weapon.isFiring);
        Assert.True(Shooting);

        // The choice opened again and cancelled: the same rifle shoots again, animation and all.
        RunFixture.Swipe(0f, -200f);
        Seconds(1f);
        Assert.False(Shooting);
        Press("NTF_HUD_CANCEL");
        Seconds(1f);
        Assert.Equal(clJumper.ePlayerState.RUN, Jumper.currentState);
        Assert.Equal(clWeapon.cWEAPON_ID_ASSAULT_RIFLE_1, Jumper.weapon.currentWeaponIndex);
        Assert.True(Jumper.weapon.isFiring);
        Assert.True(Shooting);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    [Fact]
    public void APlayerWhoTouchesAZombieAndABarrelAtOnceDiesAndTheResultsCome()
    {
        Boot();
        Play();
        clEnemy_A zombie = null;
        clEnemyBase barrel = null;
        Until(() => (zombie = Ahead<clEnemy_A>(10f, 100f)) != null
            && (barrel = (clEnemyBase)Ahead<clEnemy_B>(10f, 100f) ?? Ahead<clEnemy_C>(10f, 100f)) != null, 30f, "zombie and barrel");

        // Both reach the player in one frame: the zombie bites, then the barrel is bumped.
        zombie.transform.position = barrel.transform.position = Jumper.pTransform.position;
        StandIn.Frame(cFRAME);
        Assert.True(Jumper.willDie);
        Assert.Equal(clJumper.ePlayerState.DYING, Jumper.currentState);
        Assert.NotNull(RunFixture.WaitForResults(5f));
        Assert.Equal(clJumper.ePlayerState.DEAD, Jumper.currentState);
        Assert.Equal(0, StandIn.exceptionCount);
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
