using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static RunFixture;

/// <summary>The road's objects: which one the factory names nearest, and how they meet each other.</summary>
public class EnemyTests : GameTest
{
    /// <summary>
    /// The weapon's auto-aim asks the factory for the nearest idle zombie ahead, zombies in the
    /// player's half of the road counting 10 nearer: of two on the player's lane, the nearer wins,
    /// whichever the pool holds first.
    /// </summary>
    [Fact]
    public void OfTwoZombiesOnThePlayersLaneTheFactoryNamesTheNearerOneNearest()
    {
        clEnemyFactory factory = new GameObject("EnemyFactory").AddComponent<clEnemyFactory>();
        factory.enemyTypeCacheCount = new int[clEnemyFactory.cENEMY_K + 1];
        factory.enemyTypeCacheCount[clEnemyFactory.cENEMY_A] = 2;
        factory.enemyPrefabs = new clEnemyBase[clEnemyFactory.cENEMY_K + 1];
        factory.enemyPrefabs[clEnemyFactory.cENEMY_A] = new GameObject("Zombie").AddComponent<clEnemy_A>();
        factory.Init();
        clEnemyBase first = factory.enemyArray[0], second = factory.enemyArray[1];
        first.currentState = second.currentState = clEnemy_A.STATE_IDLE;
        first.transform.position = new Vector3(3.5f, 0f, 20f);
        second.transform.position = new Vector3(3.5f, 0f, 25f);

        Assert.Equal(first.id, factory.GetNearestZombieAhead_Z(0f, clJumper.cTRACK_LEFT));
    }

    /// <summary>One row of a pattern: this type on the right lane's node (4), none for -1.</summary>
    static clPatternDefs.stStepperPattern RightLane(int type)
    {
        return new clPatternDefs.stStepperPattern(-1, new int[] { -1, -1, -1, -1, type == -1 ? -1 : 0, -1, -1 },
            new int[] { 0, 0, 0, 0, type == -1 ? 0 : type, 0, 0 }, new int[7]);
    }

    static List<Transform> Particles(string name)
    {
        List<Transform> found = new List<Transform>();
        foreach (Transform t in clGameRefs.pEngine.pTransform)
            if (t.name == name) found.Add(t);
        return found;
    }

    /// <summary>
    /// A spool destroys a barrel it rolls into even when its damage leaves the barrel life (the
    /// host's barrels have one life, the spool's damage, so these are made sturdier): the explosion
    /// goes off where the barrel stood.
    /// </summary>
    [Theory]
    [InlineData(clEnemyFactory.cENEMY_B)]
    [InlineData(clEnemyFactory.cENEMY_C)]
    public void ASpoolRollingIntoASturdyBarrelBlowsItUpWhereItStands(int barrelType)
    {
        Boot();
        Play();
        clEnemyFactory factory = clGameRefs.pEngine.pScript.enemyFactory;
        clEnemyDispenser dispenser = clGameRefs.pEngine.pScript.enemyDispenser;
        Until(() => dispenser.mode == clEnemyDispenser.MODE_PATTERN && factory.GUID_Generator > 0, 5f, "first pattern");
        foreach (clEnemyBase e in factory.enemyArray.Where(e => e.factoryType == barrelType))
            e.defaultLife = 100f;
        // The next pattern: a spool three steps behind a barrel on the right lane (the player runs
        // on the left one).
        dispenser.patternPointer = new[] { RightLane(clEnemyFactory.cENEMY_F), RightLane(-1), RightLane(-1), RightLane(barrelType) };
        dispenser.patternCursor = dispenser.patternPointer.Length;

        clEnemyBase barrel = null;
        Until(() => (barrel = factory.enemyArray.FirstOrDefault(e => e.factoryType == barrelType && !e.isAvailable)) != null, 10f, "barrel");
        Vector3 stood = Vector3.zero;
        List<Transform> before = null;
        Until(() =>
        {
            if (barrel.willDie) return true;
            stood = barrel.aimZone.position;
            before = Particles("Explosion_Medium");
            return false;
        }, 5f, "barrel blown up");
        List<Transform> explosions = Particles("Explosion_Medium").Except(before).ToList();
        Assert.Single(explosions);
        Assert.True(Vector3.Distance(stood, explosions[0].position) < 1f, "explosion at " + explosions[0].position + ", the barrel stood at " + stood);
        Assert.Equal(0, StandIn.exceptionCount);
    }
}
