/*
 * Abstract base for every pooled enemy and pickup. Start pulls the shared dispenser, maestro,
 * jumper and factory from the engine script and subscribes to the global pause and unpause
 * notifications, which forward to the abstract animation hooks; Finish unsubscribes. The factory
 * fills id, factoryType and the parking fields. Init takes a fresh GUID for each reuse and re-arms
 * Kill, and StartEnemy places the object. Kill reports to the dispenser and maestro, runs KillFX,
 * frees the pool slot and sets STATE_LIMBO, which the factory's Process skips.
 */
using UnityEngine;

public abstract class clEnemyBase : MonoBehaviour
{

    /// <summary>
    /// True means the pool slot can be handed out by GetEnemyOfTypeIndex; subclass Init sets it
    /// false and Kill sets it true again.
    /// </summary>
    public bool isAvailable = true;
    public bool isShootable = true;
    public bool isJumpable = true;

    public float defaultLife = 1;
    public float currentLife = 1;
    public float damage = 1;


    /// <summary>
    /// Index of this object in the factory's enemyArray, passed to the dispenser and maestro when
    /// it is killed.
    /// </summary>
    public int id;
    /// <summary>
    /// Renewed by Init on every reuse, so a value stored during an earlier life no longer matches.
    /// </summary>
    public int GUID;
    public int currentState;
    public int factoryType;
    /// <summary>
    /// When true, the dispenser neither counts this object on spawn nor subtracts it on kill.
    /// </summary>
    public bool bypassEnemyCount;
    public Vector3 defaultFactoryPosition;
    public Transform factoryParent;
    public Transform enemyRoot;
    public Transform aimZone;
    public bool willDie;
    private bool hasBeenKilled;
    public int enemyDifficultyLevel;

    public Transform pParticles;


    public clEnemyDispenser enemyDispenser;
    public clMaestro maestro;
    public clJumper jumper;
    public clEnemyFactory enemyFactory;


    /// <summary>
    /// The factory assigns this state on creation and Kill sets it again; the factory's Process
    /// does not tick objects in this state.
    /// </summary>
    public const int STATE_LIMBO = -333;

    protected clEnemyBase()
    {
    }

    public virtual void Start()
    {
        enemyDispenser = clGameRefs.pEngine.pScript.enemyDispenser;
        maestro = clGameRefs.pEngine.pScript.maestro;
        jumper = clGameRefs.pEngine.pScript.jumper;
        enemyFactory = clGameRefs.pEngine.pScript.enemyFactory;
        clNotificationCenter.AddObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
        clNotificationCenter.AddObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");
    }

    public virtual void Finish()
    {
        clNotificationCenter.RemoveObserver(this, "NTF_GLB_PAUSE_ANIMATIONS");
        clNotificationCenter.RemoveObserver(this, "NTF_GLB_UNPAUSE_ANIMATIONS");
    }

    public abstract void PauseAnimations();

    public abstract void UnPauseAnimations();

    public virtual void Init()
    {
        // The GUID comes from the factory's increasing counter, so each reuse of the same slot
        // gets a different one.
        GUID = clGameRefs.pEngine.pScript.enemyFactory.GetNewGUID();
        hasBeenKilled = false;
    }

    public abstract void StartEnemy(int maestroNode, int param);

    public abstract void StartEnemy(Vector3 startPos, int param);

    public abstract void ParentRoadIsGone();

    public virtual void Process()
    {
    }

    public virtual void GoUnder()
    {
    }

    public void Kill()
    {
        // A second Kill in the same life only logs, so the dispenser's enemyCount is not
        // decremented twice.
        if (hasBeenKilled == true)
        {
            Debug.Log("Attempt to kill the same enemy twice : " + gameObject.name);
            return;
        }
        hasBeenKilled = true;

        willDie = true;
        enemyDispenser.NotifyEnemyHasBeenKilled(id);
        maestro.NotifyEnemyHasBeenKilled(id);
        // The counts are updated first, then KillFX parks the object, and only after that is the
        // slot released for reuse.
        KillFX();
        isAvailable = true;
        currentState = STATE_LIMBO;
    }

    public virtual void Clear()
    {
    }

    public virtual void Lock()
    {
    }

    public abstract void KillFX();

    public virtual void NotifyTakeDamage(float damageVal, int damageSource, int damageSourceId)
    {
    }

    public bool IsAvailable()
    {
        return isAvailable;
    }

    public bool WillDie()
    {
        return willDie;
    }

    protected void mFireParticle(string aParticle, Vector3 aPosition, bool aLocal, bool followRoad = false)
    {
        const bool cLOCAL = true;

        // Loads "Particles/PAR_" plus the name from Resources. An empty name, a missing resource
        // or a non-GameObject instance returns silently.
        if(aParticle.Length == 0) 
        { 
            return; 
        }

        string pPath = "Particles/PAR_"+aParticle; 
        UnityEngine.Object pResource = UnityEngine.Resources.Load(pPath);
        if(pResource == null) 
        { 
            return; 
        }
        GameObject pFire = UnityEngine.Object.Instantiate(pResource) as GameObject;
        if(pFire == null) 
        { 
            return; 
        }

        pFire.name = aParticle;

        // Road-following effects go under the particles pivot of the block ahead of the player.
        // When that index is -1 the effect keeps no parent, and aPosition is then applied as world
        // or local coordinates.
        if (followRoad)
        {
            if (clRoadManager.roadIndexAheadOfPlayer != -1)
            {
                pFire.transform.parent = clRoadManager.GetInstance().roadBlocks[clRoadManager.roadIndexAheadOfPlayer].particlesPivot;
            }
            if (aLocal)
            {
                pFire.transform.localPosition = aPosition;
            }
            else
            {
                pFire.transform.position = aPosition;
            }
            return;
        }

        // Non-local effects are parented under the engine transform at a world position.
        if(!aLocal)
        {
            pFire.transform.parent = clGameRefs.pEngine.pTransform;
            pFire.transform.position = aPosition;
            return;
        }
        
        if(aLocal == cLOCAL)
        {
            // Local effects need pParticles; without it the message is logged and the instance
            // stays unparented at its prefab position.
            if(pParticles != null)
            {
                pFire.transform.parent = pParticles;
                pFire.transform.localPosition = aPosition;
                return;
            }
            else
            {
                Debug.Log("Wanted local particles but no particles folder available. cretate one for object:" + gameObject.name);
            }
        }
    }

    //--- Notifications
    public void NTF_GLB_PAUSE_ANIMATIONS()
    {
        // The handler names match the notification names registered in Start.
        PauseAnimations();
    }

    public void NTF_GLB_UNPAUSE_ANIMATIONS()
    {
        UnPauseAnimations();
    }

}
