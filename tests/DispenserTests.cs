using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static RunFixture;

/// <summary>
/// The dispenser as a run drives it: every other road block that the road recycles, clMaestro asks
/// clEnemyDispenser for a batch, which places the loaded pattern through the factory and loads the
/// next one.
/// </summary>
public class DispenserTests : GameTest
{
    /// <summary>
    /// The objects placed are what the pattern's rows name: row r of n lands on step n-1-r of the
    /// ladder (the last row nearest the player), the type nodeParamA at each node with instruction
    /// 0. They stand where those nodes are, all on one road block that has moved on since by one
    /// distance; but a spool rolls on by itself, and an object that a blast from the player's
    /// weapon killed in the frame it was placed is back in the factory.
    /// </summary>
    static void AssertPlaced(clPatternDefs.stStepperPattern[] pattern, List<clEnemyBase> placed)
    {
        clMaestro maestro = clGameRefs.pEngine.pScript.maestro;
        List<(int type, Vector3 at)> named = new List<(int, Vector3)>();
        for (int row = 0; row < pattern.Length; row++)
            for (int node = 0; node < clMaestro.NODES_PER_STEP; node++)
                if (pattern[row].nodeInstruction[node] == 0)
                    named.Add((pattern[row].nodeParamA[node], maestro.stepsArray[pattern.Length - 1 - row].nodeArray[node].transform.position));
        Assert.Equal(named.Select(n => n.type).OrderBy(t => t), placed.Select(e => e.factoryType).OrderBy(t => t));
        List<clEnemyBase> standing = placed.FindAll(e => !e.willDie && e.factoryType != clEnemyFactory.cENEMY_F);
        bool MovedBy(float z) => standing.TrueForAll(e => named.Exists(n => n.type == e.factoryType
            && Vector3.Distance(n.at + new Vector3(0f, 0f, z), e.transform.position) < 0.01f));
        Assert.True(standing.Count == 0 || named.Exists(n => MovedBy(standing[0].transform.position.z - n.at.z)),
            "off their nodes: " + string.Join(", ", standing.Select(e => e.factoryType + " at " + e.transform.position)));
    }

    [Fact]
    public void ARunsDispenserPlacesEachPatternAsItsRowsNameAndMovesFromEasyToMediumToHard()
    {
        // Double damage from the store: the weapon clears the zombies on the way to hard.
        Boot();
        clGameRefs.pShop.mBuyProduct(clShop._CAT_POWERS, clCategoryConsumablesDefs.cSHOP_PRODUCT_DOUBLE_DAMAGE);
        Play();
        clEnemyDispenser dispenser = clGameRefs.pEngine.pScript.enemyDispenser;
        clEnemyFactory factory = clGameRefs.pEngine.pScript.enemyFactory;
        float speed = clEngine.scrollFactor;

        // Each look: the coins, crates, zombies, barrels, mines and spools given out since the last
        // one (a new GUID) are the pattern the dispenser held then. A run opens on easy pattern 0,
        // which Play's frames may have placed already.
        clPatternDefs.stStepperPattern[] pattern = clPatternDefs.pPatternData.pAllPatterns[0].pPattern[0];
        clPatternDefs.ePatternType type = clPatternDefs.ePatternType.EASY;
        int lastGUID = 0;
        string placedTypes = "";
        Until(() =>
        {
            List<clEnemyBase> placed = factory.enemyArray.Where(e => e.GUID > lastGUID
                && e.factoryType >= clEnemyFactory.cCOIN && e.factoryType <= clEnemyFactory.cENEMY_F).ToList();
            if (placed.Count > 0)
            {
                AssertPlaced(pattern, placed);
                placedTypes += type.ToString()[0];
            }
            lastGUID = factory.GUID_Generator;
            pattern = dispenser.patternPointer;
            type = dispenser.patternType;
            return placedTypes.EndsWith("H");
        }, 60f, "hard pattern");

        // 4 easy patterns (the opening one, then 3 more), 9 medium, then hard; a coin pattern after
        // every 4; each move up speeds the road up by 0.1.
        Assert.Equal("EEEECMMMCMMMCMMMCH", placedTypes);
        Assert.Equal(speed + 0.2f, clEngine.scrollFactor, 3);
        Assert.Equal(0, StandIn.exceptionCount);
    }

    /// <summary>
    /// The player jumps a zombie that comes near on their lane, as Until jumps the other hazards
    /// (the double damage does not clear them all on the way to the boss); always true.
    /// </summary>
    static bool JumpZombies()
    {
        clEnemy_A zombie = Ahead<clEnemy_A>(3f, 6f);
        if (zombie != null && LaneOf(zombie) == Jumper.playerTrack && Jumper.currentState == clJumper.ePlayerState.RUN)
            Swipe(0f, 200f);
        return true;
    }

    [Fact]
    public void AfterThirtyPatternsTheBossComesThrowsBombsOntoALaneDiesToThePlayersFireAndPatternsGoOn()
    {
        Boot();
        clGameRefs.pShop.mBuyProduct(clShop._CAT_POWERS, clCategoryConsumablesDefs.cSHOP_PRODUCT_DOUBLE_DAMAGE);
        Play();
        clEnemyDispenser dispenser = clGameRefs.pEngine.pScript.enemyDispenser;
        clEnemyFactory factory = clGameRefs.pEngine.pScript.enemyFactory;
        Until(() => JumpZombies() && dispenser.currentState == clEnemyDispenser.STATE_ACTIVE_BOSS, 120f, "boss");
        clEnemy_H boss = (clEnemy_H)factory.enemyArray.First(e => e is clEnemy_H && !e.isAvailable);

        // Its bombs come down a lane, from its barrels; the player takes the other lane.
        HashSet<clEnemy_I> bombs = new HashSet<clEnemy_I>();
        Until(() =>
        {
            foreach (clEnemy_I bomb in factory.enemyArray.OfType<clEnemy_I>().Where(e => !e.isAvailable && bombs.Add(e)))
                Assert.Contains(bomb.transform.position.x, new[] { 3.5f, 6.5f });
            foreach (clEnemy_I bomb in bombs)
                if (!bomb.isAvailable && bomb.transform.position.z > 1f && LaneOf(bomb) == Jumper.playerTrack && !Jumper.isChangingTrack)
                    Swipe(Jumper.playerTrack == clJumper.cTRACK_LEFT ? 200f : -200f, 0f);
            return boss.willDie;
        }, 60f, "boss killed");
        Assert.NotEmpty(bombs);

        // The boss slides out; coins, then patterns again.
        Until(() => dispenser.currentState == clEnemyDispenser.STATE_ACTIVE && dispenser.mode == clEnemyDispenser.MODE_PATTERN, 30f, "patterns after the boss");
        Assert.True(boss.isAvailable);
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
