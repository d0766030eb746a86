/*
 * Builds and owns one fixed pool of every enemy and pickup. Init creates enemyTypeCacheCount[t]
 * copies of each prefab t in one array, with one contiguous run per type whose start is kept in
 * enemyTypeStartingIndexes, and parks each copy at its own factory position. The type constants
 * index the prefab, count and start arrays alike. GetEnemyOfTypeIndex hands out the first free
 * slot of a type's run, Process ticks every entry not in limbo, GetNewGUID supplies per-life IDs,
 * and GetNearestZombieAhead_Z picks a target among three types.
 */
using UnityEngine;
using System;
using System.Linq;

public class clEnemyFactory : MonoBehaviour
{
    public const int cDAMAGE_SOURCE_PLAYER = 0;
    public const int cDAMAGE_SOURCE_PLAYER_BULLET = 1;
    public const int cDAMAGE_SOURCE_ENEMY = 2;

    public const int cBULLET = 0;
    public const int cCOIN = 1;
    public const int cPOWERUP = 2;
    public const int cENEMY_A = 3;
    public const int cENEMY_B = 4;
    public const int cENEMY_C = 5;
    public const int cENEMY_D = 6;
    public const int cENEMY_E = 7;
    public const int cENEMY_F = 8;
    public const int cENEMY_G = 9;
    public const int cENEMY_H = 10;
    public const int cENEMY_I = 11;
    public const int cENEMY_J = 12;
    public const int cENEMY_K = 13;

    public static readonly Vector3 cDEFAULT_ENEMY_POSITION = new Vector3(0, 0, -5000);
    public static readonly float cDEFAULT_ENEMY_TYPE_SPACING = 2;

    public clEnemyBase[] enemyPrefabs;
    public int[] enemyTypeCacheCount;
    public clEnemyBase[] enemyArray;
    private int ENEMY_COUNT;
    public int[] enemyTypeStartingIndexes;

    public int GUID_Generator;

    public void Init()
    {
        int enemyCount = 0;
        for (int eachType = 0; eachType < enemyTypeCacheCount.Count(); eachType++)
        {
            enemyCount += enemyTypeCacheCount[eachType];
        }

        enemyArray = new clEnemyBase[enemyCount];
        // Sized from the count array, but the loop below runs over the prefab array, so every
        // prefab needs a count entry.
        enemyTypeStartingIndexes = new int[enemyTypeCacheCount.Count()];

        int eachEnemyType;

        int index = 0;
        for (eachEnemyType = 0; eachEnemyType < enemyPrefabs.Count(); eachEnemyType++)
        {

            enemyTypeStartingIndexes[eachEnemyType] = index;

            for (int eachEnemyTypeCache = 0; eachEnemyTypeCache < enemyTypeCacheCount[eachEnemyType]; eachEnemyTypeCache++)
            {
                GameObject anEnemy = Instantiate(enemyPrefabs[eachEnemyType].gameObject);
                anEnemy.name = enemyPrefabs[eachEnemyType].name + eachEnemyTypeCache.ToString();
                anEnemy.transform.parent = transform;

                // Each copy gets its own parking spot: x grows 2 per array index and y grows 3 per
                // type, with z at -10000. Index 5 of type 1 parks at (10, 3, -10000).
                anEnemy.transform.localPosition = cDEFAULT_ENEMY_POSITION + new Vector3(index * cDEFAULT_ENEMY_TYPE_SPACING, 3 * eachEnemyType, -5000);

                clEnemyBase eachEnemy = anEnemy.GetComponent<clEnemyBase>();

                if (eachEnemy)
                {
                    enemyArray[index] = eachEnemy;
                    // id is the array index, which Kill uses to report back to the dispenser and
                    // maestro.
                    enemyArray[index].id = index;
                    // New entries start in limbo, so Process ignores them until a subclass Init or
                    // StartEnemy sets another state.
                    enemyArray[index].currentState = clEnemyBase.STATE_LIMBO;
                    enemyArray[index].factoryType = eachEnemyType;
                    // The parking spot is recorded so the enemy can return there when killed or
                    // when its road block is gone.
                    enemyArray[index].defaultFactoryPosition = anEnemy.transform.localPosition;
                    enemyArray[index].factoryParent = transform;

                    index++;
                }
                else
                {
                    Debug.Log("ERROR: Unable to create enemy Type with index: " + eachEnemyType);
                    // A prefab without clEnemyBase stops filling that type: its pool keeps only the
                    // instances made, and the array is cut to them below.
                    enemyTypeCacheCount[eachEnemyType] = eachEnemyTypeCache;
                    break;
                }
            }
        }

        // Trims the tail left by any type that stopped early. Later types start at the real
        // running index, so the runs stay contiguous.
        Array.Resize(ref enemyArray, index);
        ENEMY_COUNT = enemyArray.Length;
    }

    public void Process()
    {
        for (int index = 0; index < ENEMY_COUNT; index++)
        {
            if (enemyArray[index].currentState != clEnemyBase.STATE_LIMBO)
            {
                enemyArray[index].Process();
            }
        }
    }

    public int GetEnemyOfTypeIndex(int typeIndex)
    {
        for (int eachEnemywithType = enemyTypeStartingIndexes[typeIndex]; eachEnemywithType < enemyTypeStartingIndexes[typeIndex] + enemyTypeCacheCount[typeIndex]; eachEnemywithType++)
        {
            if (enemyArray[eachEnemywithType].isAvailable)
            {
                return eachEnemywithType;
            }
        }
        Debug.Log("WARNING: Out of enemy cache for enemy index type " + typeIndex);
        return -1;
    }

    public int GetNewGUID()
    {
        // Pre-increments, so each GUID handed out is greater than the counter's starting value and
        // none repeats within a run.
        GUID_Generator++;
        return GUID_Generator;
    }

    public void Finish()
    {
        for (int e = 0; e < enemyArray.Length; e++)
        {
            enemyArray[e].Finish();
        }
    }




    public int GetNearestZombieAhead_Z(float playerZ, int playerTrack)
    {
        // Tie-breaking between types follows this order, because the final pick below replaces
        // only on a strictly smaller distance.
        int[] zombieTypes = new int[] { cENEMY_A, cENEMY_E, cENEMY_K };

        float[] nearestTypeZombieDistance = new float[]
		{
			999999,
			999999,
			999999
		};
        int[] nearestTypeZombieDistanceIndex = new int[]
		{
			-1,
			-1,
			-1
		};

        for (int e = 0; e < zombieTypes.Length; e++)
        {
            // Scans from the type's start until an entry of a different type or the array end,
            // which covers that type's run.
            for (int z = enemyTypeStartingIndexes[zombieTypes[e]]; z < enemyArray.Length; z++)
            {
                if (enemyArray[z].factoryType != zombieTypes[e])
                {
                    break;
                }

                // Only entries in state 0 are considered, and any at a z behind the player are
                // skipped.
                if (enemyArray[z].currentState == 0)
                {
                    float upZ = enemyArray[z].transform.position.z;
                    float theLane = enemyArray[z].transform.position.x;

                    // Exclude zombies behind player
                    if (upZ >= playerZ)
                    {
                        if (nearestTypeZombieDistanceIndex[e] == -1)
                        {
                            nearestTypeZombieDistanceIndex[e] = z;
                            nearestTypeZombieDistance[e] = upZ - playerZ;
                            // The first candidate gets the same half-of-road bias as the others.
                            if ((playerTrack == 0) ? (theLane < 5) : (theLane > 5))
                            {
                                nearestTypeZombieDistance[e] -= 10.0f;
                            }
                        }
                        else
                        {
                            float evaluatedZombieDistance = upZ - playerZ;
                            // Zombies in the player's half of the road (x below 5 for track 0,
                            // above 5 otherwise) are treated as 10 units closer.
                            if (playerTrack == 0)
                            {
                                if (theLane < 5)
                                {
                                    evaluatedZombieDistance -= 10.0f;
                                }
                            }
                            else if (theLane > 5)
                            {
                                evaluatedZombieDistance -= 10.0f;
                            }

                            // Example with player z 100 and track 0: a zombie at z 120, x 8 scores
                            // 20, while one at z 125, x 2 scores 15 and wins. At x exactly 5 there
                            // is no bias for either track.
                            if (evaluatedZombieDistance < nearestTypeZombieDistance[e])
                            {
                                nearestTypeZombieDistance[e] = evaluatedZombieDistance;
                                nearestTypeZombieDistanceIndex[e] = z;
                            }
                        }
                    }
                }
            }
        }

        int theNearestZombieAhead = -1;
        float theNearestValue = 999999;

        // Picks the smallest per-type score; -1 is returned when no type found a zombie ahead.
        for (int indexIndex = 0; indexIndex < zombieTypes.Length; indexIndex++)
        {
            if (nearestTypeZombieDistanceIndex[indexIndex] == -1)
            {
                continue;
            }
            if (theNearestZombieAhead == -1)
            {
                theNearestZombieAhead = nearestTypeZombieDistanceIndex[indexIndex];
                theNearestValue = nearestTypeZombieDistance[indexIndex];
            }
            else if (nearestTypeZombieDistance[indexIndex] < theNearestValue)
            {
                theNearestZombieAhead = nearestTypeZombieDistanceIndex[indexIndex];
                theNearestValue = nearestTypeZombieDistance[indexIndex];
            }
        }

        return theNearestZombieAhead;
    }
}
