// The content the repository's assets would hold, built as the editor sets it: only the objects
// and values the scripts look up. Prefabs are registered with the stand-in's Resources (a
// registered prefab leaves the scene and holds only what is set here; only its clones run); the
// menus' inspector content is set on the MenuManager.
using UnityEngine;

public static class Prefabs
{
	// Factory type ids (clEnemyFactory.cBULLET..cENEMY_K) and the pool kept for each; two air
	// strikes, as the tutorial calls its second while the first still flies.
	static readonly int[] cCACHE = { 40, 30, 4, 12, 6, 6, 6, 4, 4, 2, 1, 6, 1, 0 };

	/// <summary>
	/// Builds the prefabs and registers them, gives the mission system its notice prefab and the
	/// MenuManager its menus' content; called as the boot scene loads, once the Loader has made the
	/// managers.
	/// </summary>
	public static void Register()
	{
		GameObject engineObject = Asset("Engine");
		clEngine engine = engineObject.AddComponent<clEngine>();
		engine.maestro = Child(engineObject, "Maestro").AddComponent<clMaestro>();
		engine.maestro.stepsPrefab = StepPrefab();
		engine.enemyDispenser = Child(engineObject, "EnemyDispenser").AddComponent<clEnemyDispenser>();
		engine.enemyFactory = Child(engineObject, "EnemyFactory").AddComponent<clEnemyFactory>();
		engine.enemyFactory.enemyTypeCacheCount = cCACHE;
		engine.enemyFactory.enemyPrefabs = EnemyPrefabs();
		engine.jumper = Player(engineObject);
		Tutorial(engineObject);
		Hud();
		clMissionSystem.GetInstance().feedbackPrefab = MissionFeedback();
		Menus(clMenuManager.GetInstance());
	}

	// ------------------------------------------------------------ the menus

	/// <summary>
	/// The store's product block (a splitter's text, or a product's icon, stock and price), the
	/// missions list's block (description, done), the missions gauge, and the results menu's texts:
	/// score and best with their descriptions, and the tokens.
	/// </summary>
	static void Menus(clMenuManager menus)
	{
		GameObject product = Asset("Prefabs/StoreProduct");
		clSWBStoreProduct productBlock = product.AddComponent<clSWBStoreProduct>();
		productBlock.txtSplitter = Child(product, "Splitter").AddComponent<TextMesh>();
		productBlock.txtStock = Child(product, "Stock").AddComponent<TextMesh>();
		productBlock.txtPrice = Child(product, "Price").AddComponent<TextMesh>();
		productBlock.productImage = Child(product, "Image").AddComponent<SpriteRenderer>();
		menus.StoreProductPrefab = product;

		GameObject mission = Asset("Prefabs/MissionBlock");
		clSWBMission missionBlock = mission.AddComponent<clSWBMission>();
		missionBlock.txtDescription = Child(mission, "Description").AddComponent<TextMesh>();
		missionBlock.txtDone = Child(mission, "Done").AddComponent<TextMesh>();
		menus.MissionBlockPrefab = mission;

		menus.MissionsGaugePrefab = Asset("Prefabs/MissionsGauge");
		menus.MissionsGaugePrefab.AddComponent<SpriteRenderer>();
		menus.MissionsGaugePrefab.AddComponent<clMenuGauge>();

		menus.GameOverDataDesc = new TextMesh[] { Text("ScoreDesc"), Text("BestDesc"), null };
		menus.GameOverDataValues = new TextMesh[] { Text("Score"), Text("Best"), Text("Tokens") };
	}

	static TextMesh Text(string name)
	{
		return Asset("Prefabs/GameOver" + name).AddComponent<TextMesh>();
	}

	/// <summary>The notice a mission completed in a run shows: its text and bar, each with its fader.</summary>
	static GameObject MissionFeedback()
	{
		GameObject notice = Asset("Prefabs/MissionFeedback");
		clMissionFeedback feedback = notice.AddComponent<clMissionFeedback>();
		GameObject text = Child(notice, "Text");
		feedback.text = text.AddComponent<TextMesh>();
		feedback.textFader = text.AddComponent<clMenuColorFader>();
		GameObject bar = Child(notice, "Bar");
		bar.AddComponent<SpriteRenderer>();
		feedback.baseFader = bar.AddComponent<clMenuColorFader>();
		return notice;
	}

	// ------------------------------------------------------------ the ladder

	/// <summary>A step: clStep with its 7 nodes across the road, node 2 on the left lane (x 3.5), 4 on the right (6.5).</summary>
	static GameObject StepPrefab()
	{
		GameObject step = Asset("Prefabs/Step");
		clStep script = step.AddComponent<clStep>();
		script.nodeArray = new clNode[clMaestro.NODES_PER_STEP];
		for (int i = 0; i < script.nodeArray.Length; i++)
			script.nodeArray[i] = Child(step, "Node " + i, new Vector3(0.5f + 1.5f * i, 0f, 0f)).AddComponent<clNode>();
		return step;
	}

	// ------------------------------------------------------------ the player

	/// <summary>
	/// The jumper object carries its input manager and weapon (found with GetComponent in Awake) and
	/// the box that meets the road's objects; its body (thePlayer) holds the animator and the 12
	/// weapon models the pose tables index; the player HUD sits in the same prefab.
	/// </summary>
	static clJumper Player(GameObject engine)
	{
		GameObject jumperObject = Child(engine, "Jumper");
		jumperObject.AddComponent<clInputManager>();
		clWeapon weapon = jumperObject.AddComponent<clWeapon>();
		clJumper jumper = jumperObject.AddComponent<clJumper>();
		Box(jumperObject, new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f));
		jumper.thePlayer = Child(jumperObject, "Body");
		jumper.playerAnimator = jumper.thePlayer.AddComponent<Animator>();
		jumper.theShadow = Child(jumperObject, "Shadow").AddComponent<SpriteRenderer>();
		weapon.weaponModels = new GameObject[12];
		for (int i = 0; i < weapon.weaponModels.Length; i++)
			weapon.weaponModels[i] = Child(jumper.thePlayer, "Weapon " + i, new Vector3(0.3f, 1.2f, 0.4f));
		jumper.playerHud = PlayerHud(engine);
		return jumper;
	}

	/// <summary>
	/// Temporary weapon gauge, weapon choice (buttons 0-8 the weapons, 9 the air strike, posting
	/// NTF_HUD_WEAPON_SELECT with their id; a cancel button), air strike count, 4 power-up icons.
	/// </summary>
	static clPlayerHud PlayerHud(GameObject engine)
	{
		GameObject hudObject = Child(engine, "PlayerHud");
		clPlayerHud hud = hudObject.AddComponent<clPlayerHud>();
		hud.temporaryWeaponHudPivot = Child(hudObject, "TemporaryWeapon").AddComponent<clMenuPositionComponent>();
		GameObject gauge = Child(hud.temporaryWeaponHudPivot.gameObject, "Gauge");
		gauge.AddComponent<SpriteRenderer>();
		hud.temporaryWeaponGauge = gauge.AddComponent<clMenuGauge>();
		hud.weaponSelectHudPivot = Child(hudObject, "WeaponSelect").AddComponent<clMenuPositionComponent>();
		GameObject select = hud.weaponSelectHudPivot.gameObject;
		hud.cancelWeaponButton = Button(select, "Cancel", "NTF_HUD_CANCEL", "");
		hud.weaponSelectButtons = new clMenuTouchComponent[10];
		hud.weaponSelectSprites = new SpriteRenderer[10];
		for (int i = 0; i < hud.weaponSelectButtons.Length; i++)
		{
			hud.weaponSelectButtons[i] = Button(select, "Weapon " + i, "NTF_HUD_WEAPON_SELECT", i.ToString());
			hud.weaponSelectSprites[i] = hud.weaponSelectButtons[i].gameObject.AddComponent<SpriteRenderer>();
		}
		hud.txtAirstrikeCount = Child(select, "AirStrikeCount").AddComponent<TextMesh>();
		hud.powerupSprites = new SpriteRenderer[4];
		for (int i = 0; i < hud.powerupSprites.Length; i++)
			hud.powerupSprites[i] = Child(hudObject, "PowerUp " + i).AddComponent<SpriteRenderer>();
		return hud;
	}

	static clMenuTouchComponent Button(GameObject parent, string name, string notification, string str)
	{
		clMenuTouchComponent button = Child(parent, name).AddComponent<clMenuTouchComponent>();
		button.notificationName = notification;
		button.str = str;
		return button;
	}

	/// <summary>
	/// The tutorial's text, hand and skip button; outside the tutorial it switches itself off. It
	/// sits in the Engine, as the HUD switches itself off in the tutorial.
	/// </summary>
	static void Tutorial(GameObject engine)
	{
		GameObject tutorialObject = Child(engine, "Tutorial");
		clTutorial tutorial = tutorialObject.AddComponent<clTutorial>();
		tutorial.txtTutorial = Child(tutorialObject, "Text").AddComponent<TextMesh>();
		tutorial.hand = Child(tutorialObject, "Hand");
		tutorial.handAnimator = tutorial.hand.AddComponent<Animator>();
		tutorial.skipPivot = Child(tutorialObject, "Skip");
	}

	// ------------------------------------------------------------ the road's objects

	/// <summary>
	/// One prefab a factory type: 0 bullet, 1 coin, 2 crate, 3 zombie, 4 barrel, 5 red barrel,
	/// 6 mine, 7 big zombie, 8 spool, 9 air strike, 10 boss, 11 boss bomb, 12 tank, 13 (none kept).
	/// </summary>
	static clEnemyBase[] EnemyPrefabs()
	{
		clBullet bullet = Enemy<clBullet>("Bullet", Vector3.zero, new Vector3(0.3f, 0.3f, 0.3f));
		bullet.gameObject.AddComponent<TrailRenderer>();
		bullet.ammoMeshArray = Parts(bullet, "Ammo", 5);
		bullet.isShootable = bullet.isJumpable = false;
		bullet.bypassEnemyCount = true;

		clCoin coin = Enemy<clCoin>("Coin", new Vector3(0f, 0.5f, 0f), Vector3.one);
		coin.isShootable = false;

		clPowerUp crate = Enemy<clPowerUp>("Crate", new Vector3(0f, 0.5f, 0f), Vector3.one);
		crate.powerupMesh = Parts(crate, "Mesh", clPowerUp.cPOWERUP_TYPE_TANK + 1);
		crate.isShootable = false;

		clEnemy_F spool = Enemy<clEnemy_F>("Spool", new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f));
		spool.rotatingObj = Child(spool.gameObject, "Spin").transform;
		spool.defaultLife = 4f;

		clEnemy_G airStrike = Enemy<clEnemy_G>("AirStrike", Vector3.zero, Vector3.zero);
		airStrike.animator = Animated(airStrike.gameObject);
		airStrike.animator.runtimeAnimatorController.states["Enemy_G_AirStrike_Attack"] = Clip(8f,
			(1f, "FireMissiles"), (1f, "StartMachineGun"), (7.5f, "StopMachineGun"), (8f, "AnimationEnded"));
		airStrike.animatorEventReciever = airStrike.gameObject.AddComponent<clEnemy_G_EventReciever>();
		airStrike.machineGunPivot = Child(airStrike.gameObject, "MachineGun", new Vector3(5f, 6f, 0f)).transform;
		airStrike.missilePivots = new Transform[] { Child(airStrike.gameObject, "Missiles", new Vector3(5f, 6f, 0f)).transform };

		// The boss slides to z 0; its body stands 30 ahead, across both lanes, with the barrels it
		// throws (its bombs start from their z).
		clEnemy_H boss = Enemy<clEnemy_H>("Boss", new Vector3(0f, 2f, 30f), new Vector3(6f, 4f, 2f));
		boss.enemyRoot.localPosition = new Vector3(0f, 0f, 30f);
		// Its two attacks (pState 1 and 2): the barrel loaded, then thrown, within the shortest
		// gap between attacks (2 s).
		boss.animator = Animated(boss.gameObject);
		RuntimeAnimatorController attacks = boss.animator.runtimeAnimatorController;
		attacks.states["Attack1"] = Clip(1.5f, (0.5f, "LoadWeaponProp"), (1f, "FireWeapon"));
		attacks.states["Attack2"] = Clip(1.5f, (0.5f, "LoadDoubleWeaponProp"), (1f, "FireDoubleWeapon"));
		attacks.transitions[("pState", clEnemy_H.cANIM_STATE_ATTACK_1)] = "Attack1";
		attacks.transitions[("pState", clEnemy_H.cANIM_STATE_ATTACK_2)] = "Attack2";
		boss.eventReciever = boss.gameObject.AddComponent<clEnemy_H_EventReciever>();
		boss.gaugePivot = Child(boss.gameObject, "Gauge");
		boss.gaugePivot.AddComponent<SpriteRenderer>();
		boss.gauge = boss.gaugePivot.AddComponent<clMenuGauge>();
		boss.props_L = Parts(boss.enemyRoot, "PropL", 1);
		boss.props_R = Parts(boss.enemyRoot, "PropR", 1);
		boss.defaultLife = 200f;

		clEnemy_I bomb = Enemy<clEnemy_I>("BossBomb", new Vector3(0f, 0.5f, 0f), Vector3.one);
		bomb.rotatingObj = Child(bomb.gameObject, "Spin").transform;

		clEnemy_J tank = Enemy<clEnemy_J>("Tank", new Vector3(0f, 1f, 0f), new Vector3(3f, 2f, 3f));
		tank.animator = tank.gameObject.AddComponent<Animator>();
		tank.turretPivot = Child(tank.gameObject, "Turret").transform;
		tank.playerPivot = Child(tank.gameObject, "Seat", new Vector3(0f, 1.5f, 0f)).transform;
		tank.missilePivot = Child(tank.gameObject, "Missile", new Vector3(0f, 1.5f, 2f)).transform;
		tank.parSpeed = Child(tank.gameObject, "Speed");
		tank.parFire = Child(tank.gameObject, "Fire");

		return new clEnemyBase[] { bullet, coin, crate, Zombie("Zombie", 1f), Barrel<clEnemy_B>("Barrel"),
			Barrel<clEnemy_C>("RedBarrel"), Enemy<clEnemy_D>("Mine", new Vector3(0f, 0.25f, 0f), new Vector3(1f, 0.5f, 1f)),
			Zombie("BigZombie", 8f), spool, airStrike, boss, bomb, tank, null };
	}

	/// <summary>An animator with a controller, whose states the caller sets.</summary>
	static Animator Animated(GameObject owner)
	{
		Animator animator = owner.AddComponent<Animator>();
		animator.runtimeAnimatorController = new RuntimeAnimatorController();
		return animator;
	}

	/// <summary>A clip of this length with its events (time, function), in time order.</summary>
	static AnimationClip Clip(float length, params (float time, string function)[] events)
	{
		return new AnimationClip { length = length,
			events = System.Array.ConvertAll(events, e => new AnimationEvent { time = e.time, functionName = e.function }) };
	}

	static clEnemy_A Zombie(string name, float life)
	{
		clEnemy_A zombie = Enemy<clEnemy_A>(name, new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f));
		zombie.animController = zombie.enemyRoot.gameObject.AddComponent<Animator>();
		zombie.theShadow = Child(zombie.gameObject, "Shadow").AddComponent<SpriteRenderer>();
		zombie.theBloodPool = Child(zombie.gameObject, "BloodPool").AddComponent<SpriteRenderer>();
		zombie.defaultLife = life;
		return zombie;
	}

	static T Barrel<T>(string name) where T : clEnemyBase
	{
		return Enemy<T>(name, new Vector3(0f, 0.75f, 0f), new Vector3(1f, 1.5f, 1f));
	}

	/// <summary>
	/// A road object: its script and trigger box (none for a zero size: the air strike flies above
	/// everything) on the root, its body (enemyRoot) and aim point.
	/// </summary>
	static T Enemy<T>(string name, Vector3 center, Vector3 size) where T : clEnemyBase
	{
		GameObject root = Asset("Prefabs/" + name);
		T enemy = root.AddComponent<T>();
		if (size != Vector3.zero) Box(root, center, size);
		enemy.enemyRoot = Child(root, "Body").transform;
		enemy.aimZone = Child(enemy.enemyRoot.gameObject, "Aim", new Vector3(0f, center.y, 0f)).transform;
		return enemy;
	}

	static GameObject[] Parts(Component owner, string name, int count)
	{
		GameObject[] parts = new GameObject[count];
		for (int i = 0; i < count; i++) parts[i] = Child(owner.gameObject, name + " " + i);
		return parts;
	}

	// ------------------------------------------------------------ the HUD

	/// <summary>
	/// The score text (with its renderer, whose sorting order Start sets) and the pause button, a
	/// clButton reporting to the HUD's mBtnPause through the HUD's own camera; the HUD sits 100 units
	/// behind the road so its button's box meets nothing there. A touch at PauseButtonScreenPoint
	/// presses it.
	/// </summary>
	static void Hud()
	{
		GameObject hudObject = Asset("HUD");
		hudObject.transform.localPosition = new Vector3(0f, 0f, -100f);
		clHUD hud = hudObject.AddComponent<clHUD>();
		GameObject score = Child(hudObject, "Score");
		score.AddComponent<MeshRenderer>();
		hud.pScore.pTransform = score.transform;
		hud.pScore.pValue = score.AddComponent<TextMesh>();
		GameObject pause = Child(hudObject, "BtnPause", new Vector3(3.3f, 4.5f, 0f));
		Box(pause, Vector3.zero, Vector3.one);
		hud.pBtPause.pTransform = pause.transform;
		hud.pBtPause.pScript = pause.AddComponent<clButton>();
		hud.pBtPause.pScript.pCamera = Child(hudObject, "Camera").AddComponent<Camera>();
		hud.pBtPause.pScript.pReceiver = hudObject;
		hud.pBtPause.pScript.pMethod = "mBtnPause";
	}

	// ------------------------------------------------------------ building

	/// <summary>
	/// A prefab root, registered before anything is added, so nothing on it wakes and it holds only
	/// what is set here. The stand-in tells a prefab by its registration: the step's and road
	/// objects' paths are never loaded.
	/// </summary>
	static GameObject Asset(string path)
	{
		GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		Resources.Register(path, root);
		return root;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	static void Box(GameObject owner, Vector3 center, Vector3 size)
	{
		BoxCollider box = owner.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
	}
}
