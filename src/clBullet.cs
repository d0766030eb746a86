/*
 * Runs one pooled player bullet from launch to removal. StartBullet places it, records the weapon,
 * spray and targeting mode, and picks the ammo mesh from the weapon's bulletType. Process then
 * moves it each frame while in STATE_FLYING and kills it when it leaves the play box, runs past
 * five scaled seconds, or, as a rocket, drops below y 0 and explodes. OnTriggerEnter damages any
 * non-bullet enemy it touches. The trail is set up once per flight and cleared whenever the bullet
 * is parked or destroyed.
 */
using UnityEngine;

//------------------------------------------------
public class clBullet : clEnemyBase 
{
    /// <summary>
    /// These values index ammoMeshArray in UpdateBulletMesh, so the array needs a mesh at every
    /// index a weapon's bulletType can hold.
    /// </summary>
    public const int cBULLET_REGULAR = 0;
    public const int cBULLET_EXPLOSIVE = 1;
    public const int cBULLET_ROCKETS = 2;
    public const int cBULLET_SHOTGUN = 3;
    public const int cBULLET_PIERCING = 4;

    public const int STATE_IDLE = 0;
    public const int STATE_FLYING = 1;
	public const int STATE_DIE = 333;
	public const int STATE_DEAD = 100;

    public bool hasAttacked;
    /// <summary>
    /// No bullet type equals -1, so after Init the next UpdateBulletType always swaps the mesh in.
    /// </summary>
    private int activeBulletType = -1;

    private int weaponIndex;
    private float elapsedTime;

    /// <summary>
    /// The far Z limit is extended per weapon by rangeModZ in Process, and cMAX_Z is also the
    /// divisor that turns untargeted spray into a per-frame side step.
    /// </summary>
    public const float cMAX_Z = 70.0f;
    public const float cMIN_Z = -5.0f;
    public const float cMIN_X = -15.0f;
    public const float cMAX_X = 15.0f;

    //Bullet Types War:
    // 0 - Regular (Comes out of the Pistol, Uzi, Machine Gun, Laser, Sub Machine Gun)
    // 1 - Explosive (comes out of the Explosive Launcher)
    // 2 - Rockets (comes out of the the RPG)
    // 3 - Shotgun Shell (Comes out of the Shotgun)
    // 4 - Piercing Bullets (Comes out of the Extra CR 4)
    // 5 - Plasma (Comes out of the Extra CR 16)

    public GameObject[] ammoMeshArray;

    //Mod Effects
    private Vector3 deviation;
    /// <summary>
    /// When set, deviation is a world-space direction scaled by speed; when clear, it is a small
    /// local side offset added to forward motion.
    /// </summary>
    public bool targeted;
    public bool toDestination;
    public TrailRenderer trail;
    /// <summary>
    /// Makes sure trail time and width are set only once per flight.
    /// </summary>
    private bool hasActivatedTrail;

    //------------------------
    public override void Start()
    {
        base.Start();
        // The trail fetched here is used by GoUnder, KillFX, NotifyTakeDamage, Process and
        // UpdateBulletMesh, so the prefab needs a TrailRenderer.
        trail = GetComponent<TrailRenderer>();
    }

    //------------------------
    public override void Finish()
    {
        base.Finish();
    }

    //------------------------
    public override void PauseAnimations()
    {
    }

    //------------------------
    public override void UnPauseAnimations()
    {
    }

    //------------------------
    public override void Init()
    {
        base.Init();
        isAvailable = false;
        currentState = STATE_IDLE;
        hasAttacked = false;

        //Forces Bullet Mesh Update
        activeBulletType = -1;
    }

    //------------------------
    public override void GoUnder()
    {
        base.GoUnder();
        // Zero trail time drops the visible streak so it does not stretch to where the parked
        // bullet goes.
        trail.time = 0;
    }

    //------------------------
    public override void StartEnemy(Vector3 startPos, int param)
    {
        // Bullets are launched only through StartBullet; this overload just logs and leaves the
        // bullet idle.
        Debug.Log("Invalid way to start enemy!");
    }

    //------------------------
    public override void StartEnemy(int maestroNode, int param)
    {
        Debug.Log("Invalid way to start enemy!");
    }

    //------------------------
    public void StartBullet(Vector3 startPos, int weaponIdx, Vector3 spray, bool autoTarget)
    {
        transform.position = startPos;
        weaponIndex = weaponIdx;
        deviation = spray;
        targeted = autoTarget;
        // Restarts the five second lifetime checked in Process.
        elapsedTime = 0;

        // Mesh and trail enable state are matched to the weapon before the first flying frame.
        UpdateBulletType();
        willDie = false;
        hasActivatedTrail = false;
        currentState = STATE_FLYING;
    }

    //------------------------
    public void StartBulletAtDestination()
    {
    }

    //------------------------
    public override void ParentRoadIsGone()
    {
    }
    //------------------------
    public override void Process()
    {
		switch(currentState)
		{
		    case STATE_IDLE: // untill restarted do nothing
		        break;

		    case STATE_FLYING:

                // Scaled time drives both speed and lifetime. At 60 fps with scrollFactor 1,
                // deltaTime is about 0.0167, so finalSpeed is about 2 units per frame (120 per
                // second).
                float deltaTime = Time.deltaTime * clEngine.scrollFactor;
                float finalSpeed = 120.0f * deltaTime;
                elapsedTime += deltaTime;
            
                if (!targeted)
                {
                    // Side drift is not scaled by time: a spray x of 7 gives 7 / 70 = 0.1 units
                    // per frame, added in local space along with forward travel.
                    float speedX = deviation.x / cMAX_Z;
                    float speedY = deviation.y / cMAX_Z;

                    transform.Translate(speedX, speedY, finalSpeed);
                }
                else
                {
                    // A deviation of length 1 moves the bullet 120 units per scaled second in
                    // world space along that direction.
                    transform.Translate(deviation * finalSpeed, Space.World);
                }

                float z = transform.position.z;
                float x = transform.position.x;
                float y = transform.position.y;

                // With rangeModZ 10 the bullet survives until z passes 80 instead of 70.
                float rangeMod = clWeapon.cWeaponDefs[weaponIndex].rangeModZ;

                // The blast always uses the RPG's radius and damage, whichever weapon fired the
                // rocket.
                if(activeBulletType == cBULLET_ROCKETS && y < 0) //Explosive Mechanism
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + Random.Range(0, 3));
                    mFireParticle("Explosion_Big", transform.position, false, false);
                    clWeapon.GenerateRadialDamageBlast(transform.position, clWeapon.cWeaponDefs[clWeapon.cWEAPON_ID_RPG].blastRadius, clWeapon.cWeaponDefs[clWeapon.cWEAPON_ID_RPG].damage, clEnemyFactory.cDAMAGE_SOURCE_PLAYER_BULLET, this.id);
                    Kill();
                    clGameRefs.pMainCamera.pScript.Shake(0.5f);
                }
                else if (z > cMAX_Z + rangeMod || z < cMIN_Z || x < cMIN_X || x > cMAX_X) // out of bounds
                {
                    Kill();
                }
                else if (elapsedTime > 5.0f) // safety in case its stuck in limbo
                {
                    Kill();
                }

                // Only a bullet not marked to die gets its trail, on its first flying frame;
                // double damage widens it from 0.1 to 0.3, and the same number sets the trail
                // time.
                if(!willDie && !hasActivatedTrail)
                {
                    hasActivatedTrail = true;
                    float desiredWidth = clEngine.MOD_DoubleDamage ? 0.3f : 0.1f;
                    trail.time = desiredWidth;
                    trail.startWidth = desiredWidth;
                }

			    break;

            case STATE_DIE:
                // do nothing
            break;

            default:
            break;
		}
    }
    //------------------------
    public override void KillFX()
    {
        trail.time = 0;
        // Parks the bullet off-screen, offset by id along x and by 3 per factoryType along y, so
        // pooled objects do not overlap.
        transform.localPosition = clEnemyFactory.cDEFAULT_ENEMY_POSITION + new Vector3(this.id * clEnemyFactory.cDEFAULT_ENEMY_TYPE_SPACING, 3 * this.factoryType, 0);
    }

    //------------------------
    public override void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId)
    {
        // Later damage calls are ignored, so Kill runs at most once from this path.
        if (willDie)
            return;
            
        trail.time = 0;
        willDie = true;
        Kill();
    }

    //------------------------
    void OnTriggerEnter(Collider other)
    {
        // Colliders without a clEnemyBase are only logged.
        clEnemyBase enemyScript = other.GetComponent<clEnemyBase>();
        if (enemyScript) // colliding with enemy
        {
            // Other bullets and enemies already dying are passed through untouched.
            if (enemyScript.factoryType != clEnemyFactory.cBULLET && !enemyScript.WillDie())
            {
                // Double damage multiplies the weapon's damage by 2, so a damage of 10 becomes 20.
                enemyScript.NotifyTakeDamage(clWeapon.cWeaponDefs[weaponIndex].damage * (clEngine.MOD_DoubleDamage ? 2 : 1), clEnemyFactory.cDAMAGE_SOURCE_PLAYER_BULLET, this.id);

                //Bullet Special Mongo Mechanisms:
                if (activeBulletType == cBULLET_ROCKETS) //Explosive Mechanism
                {
                    // A rocket that touches an enemy also sets off the RPG area blast at its
                    // current position.
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_EXPLOSION_1 + Random.Range(0, 3));
                    mFireParticle("Explosion_Big", transform.position, false, false);
                    clWeapon.GenerateRadialDamageBlast(transform.position, clWeapon.cWeaponDefs[clWeapon.cWEAPON_ID_RPG].blastRadius, clWeapon.cWeaponDefs[clWeapon.cWEAPON_ID_RPG].damage, clEnemyFactory.cDAMAGE_SOURCE_PLAYER_BULLET, this.id);
                }

                // Piercing bullets keep flying after a hit; every other type is killed here unless
                // already marked to die.
                if(activeBulletType != cBULLET_PIERCING && !willDie)
                    Kill();
            }
        }
        else
        {
            Debug.Log("Unexpected collision! : " + other.gameObject.name);
        }
    }

    //------------------------
    private void UpdateBulletMesh(int bulletType)
    {
        //Disables all Bullet Meshes
        for (int j = 0; j < ammoMeshArray.Length; j++)
        {
            // Turning every mesh off first leaves exactly one visible.
            ammoMeshArray[j].SetActive(false);
        }

        //Enables Mesh
        ammoMeshArray[bulletType].SetActive(true);

        if(bulletType == cBULLET_ROCKETS) //Fire Rockets don't need a trail, the object itself is a streak of fire
        {
            trail.enabled = false;
        }
        else
        {
            trail.enabled = true;
        }
    }

    //------------------------
    public void UpdateBulletType()
    {
        // The mesh is only rebuilt when the weapon's bullet type differs from the one shown, so
        // repeat shots from one weapon skip the work.
        int nextBulletType = clWeapon.cWeaponDefs[weaponIndex].bulletType;
        if (activeBulletType != nextBulletType)
        {
            UpdateBulletMesh(nextBulletType);
            activeBulletType = nextBulletType;
        }
    }
}
