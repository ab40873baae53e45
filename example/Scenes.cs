// The two scenes, built in code as the Unity editor's scene files would hold them: scene 0 the
// menus, scene 1 the game. Art and sound are blank placeholders with a name and a size.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	static readonly Color Clear = new Color(1f, 1f, 1f, 0f);

	public static void Build(int level)
	{
		if (level == 0)
			Menus();
		else
			Game();
	}

	static void Menus()
	{
		Add<Camera>(Go("Main Camera", null), "orthographicSize", 540);
		Add<EventSystem>(Go("EventSystem", null));
		Transform menus = Go("Menus", null);
		RectTransform loading = Hide(Ui("Loading", menus)), intro = Hide(Ui("Intro", menus)), start = Hide(Ui("Start", menus));
		FadeMenu loadingMenu = Add<FadeMenu>(loading, "_images", new[] { Add<Image>(Ui("LoadingImage", loading, 0, 0, 1920, 1080)) });
		FadeMenu introMenu = Add<FadeMenu>(intro, "_images", new[] { Add<Image>(Ui("IntroImage", intro, 0, 0, 1920, 1080)) });
		RectTransform logo = Ui("Logo", intro, 0, 0, 400, 400);
		Add<LANVENORButton>(logo, "_text", Add<Text>(Ui("LogoText", logo, 0, -250), "text", "Studio", "color", Clear), "_logo", Add<Image>(Ui("LogoImage", logo), "color", Clear));
		RectTransform title = Ui("Title", start, 0, 300, 800, 200), buttons = Ui("Buttons", start, 0, -200, 400, 300);
		Add<Text>(title, "text", "Wave Defence");
		SlideMenu startMenu = Add<SlideMenu>(start, "_slides", new[] { Slide(title, 800), Slide(buttons, -800) });
		Add<StartMenu>(Label("Play", buttons, 0, 50, "Play"));
		Text tap = Label("TapText", buttons, 0, -100, "Tap to play");
		Add<FadingText>(tap, "_text", tap);
		Add<MenuController>(menus, "_menus", new List<Menu> { loadingMenu, introMenu, startMenu }, "_defaultMenuName", "");
		Add<MainMenuSelector>(menus);
	}

	// Layers: 2 (Ignore Raycast) for bullets, barricade and player, 9 for enemies; only 2 meets 9.
	static void Game()
	{
		Physics2D.IgnoreLayerCollision(2, 2);
		Physics2D.IgnoreLayerCollision(9, 9);
		Transform rig = Go("CameraRig", null, 500), cam = Go("Main Camera", rig);
		Add<CameraResolutionFix>(rig, "_camera", Add<Camera>(cam, "orthographicSize", 540));
		Add<ScreenShake>(cam);
		Add<EventSystem>(Go("EventSystem", null));

		// Prefabs stay inactive, as assets; their clones are active.
		Transform prefabs = Hide(Go("Prefabs", null)), hitEffect = Go("HitEffect", prefabs);
		Add<SpriteRenderer>(hitEffect, "sprite", Art("HitEffect", 32, 32));
		Add<SelfDestroy>(hitEffect, "_target", hitEffect.gameObject);
		GameObject zombie = Enemy("Zombie", prefabs, 30, 200, 20), brute = Enemy("Brute", prefabs, 80, 150, 40);
		RectTransform item = Ui("WeaponItem", prefabs, 0, 0, 150, 200);
		Add<WeaponSelectMenuItem>(item, "_nameIndicator", Label("Name", item, 0, 80), "_weaponHolder", Add<RawImage>(Ui("Thumbnail", item, 0, 20)),
			"_damageIndicator", Label("Damage", item, 0, -30), "_fireRateIndicator", Label("FireRate", item, 0, -50),
			"_recoilIndicator", Label("Recoil", item, 0, -70), "_accuracyIndicator", Label("Accuracy", item, 0, -90), "_weaponLock", Ui("Lock", item).gameObject);

		Add<PlayerWeapons>(Go("PlayerWeapons", null), "_weapons", new[] {
			Weapon(Weapons.Pistol, Shot("PistolShot", prefabs, hitEffect, 10, 1, false), false, 4, 8, 80, 10),
			Weapon(Weapons.Shotgun, Shot("ShotgunShot", prefabs, hitEffect, 8, 5, false), false, 1, 4, 50, 40),
			Weapon(Weapons.Rifle, Shot("RifleShot", prefabs, hitEffect, 6, 1, false), true, 10, 30, 60, 20),
			Weapon(Weapons.Crossbow, Shot("CrossbowShot", prefabs, hitEffect, 25, 1, true), false, 1, 1, 100, 5) });

		Transform backgrounds = Go("Backgrounds", null), spawner = Go("WaveSpawn", null);
		WaveSpawn spawn = Add<WaveSpawn>(spawner, "_minPos", Go("SpawnMin", spawner, -950, -250), "_maxPos", Go("SpawnMax", spawner, -850, -50), "_waves", new[] {
			new WaveSpawnWave { MinDelay = 1, MaxDelay = 2, MaxSimultSpawning = 2, TotalSpawns = 3, Enemies = new[] { new SpawnChance { Chance = 1, Prefab = zombie } } },
			new WaveSpawnWave { MinDelay = 1, MaxDelay = 2, MaxSimultSpawning = 3, TotalSpawns = 6, Enemies = new[] { new SpawnChance { Chance = 0.7f, Prefab = zombie }, new SpawnChance { Chance = 0.3f, Prefab = brute } } } });
		Add<Backgrounds>(backgrounds, "_waves", spawn, "_backgrounds", new[] {
			new BGWaveLink { Background = Add<SpriteRenderer>(Go("Background1", backgrounds), "sprite", Art("Background1", 1920, 1080)).gameObject, EndWaveNumber = 0 },
			new BGWaveLink { Background = Add<SpriteRenderer>(Go("Background2", backgrounds), "sprite", Art("Background2", 1920, 1080)).gameObject, EndWaveNumber = 1 } });

		Transform barricade = Go("Barricade", null, 450, -150, 2);
		Humanoid wall = Add<Humanoid>(barricade, "_maxHealth", 200, "_autoDestroyOnDeath", false);
		Add<Collider2D>(barricade, "size", new Vector2(60, 400));
		Add<HealthStates>(barricade, "_health", wall, "_renderer", Add<SpriteRenderer>(barricade), "_indications", new[] {
			new HealthSpriteIndication { Health = 200, SpriteIndication = Art("BarricadeWhole", 60, 400) },
			new HealthSpriteIndication { Health = 120, SpriteIndication = Art("BarricadeDamaged", 60, 400) },
			new HealthSpriteIndication { Health = 50, SpriteIndication = Art("BarricadeBroken", 60, 400) } });
		Add<DeathSound>(barricade, "_audio", Add<AudioSource>(barricade), "_health", wall);

		Transform player = Go("Player", null, 750, -150, 2), torso = Go("Torso", player, 0, 50), arm = Go("Arm", torso, -40, 0), muzzle = Go("BulletSpawn", arm, -100, 0);
		muzzle.localRotation = Quaternion.Euler(0, -90, 0);
		Humanoid hero = Add<Humanoid>(player, "_autoDestroyOnDeath", false);
		Add<Collider2D>(player, "size", new Vector2(100, 200));
		Add<SkeletonAnimation>(player);
		Add<PlayerShoot>(player, "_bulletSpawn", muzzle, "_arm", arm, "_torso", torso, "_reloadSound", Add<AudioSource>(Go("ReloadSound", player)));
		PlayerLoadout loadout = Add<PlayerLoadout>(player, "_beginWeapon", Weapons.Pistol);
		Add<PlayerController>(player);

		Add<GameManager>(Go("GameManager", null), "_player", hero, "_barricade", wall, "_enemySpawn", spawn);
		ScoreManager score = Add<ScoreManager>(Go("ScoreManager", null));

		// The menus come last, so the GUI opens on a scene that is awake.
		Transform menus = Go("Menus", null);
		RectTransform gui = Hide(Ui("GUI", menus)), shop = Hide(Ui("SoulSpend", menus)), select = Hide(Ui("WeaponSelect", menus)), pause = Hide(Ui("Pause", menus));
		GUIMenu guiMenu = Add<GUIMenu>(gui, "_centerIndictor", Label("Center", gui, 0, 200));
		Engine.Fill(spawn, "_indicator", Label("WaveText", gui, -800, 480));
		Text souls = Label("SoulsText", gui, 800, 480);
		Add<SoulsIndicator>(souls, "_score", score, "_indicator", souls);
		HealthBar bar = Bar("BarricadeBar", gui, -480);
		Add<TextHealthIndicator>(bar, "_humanoid", wall, "_indicator", bar);

		RectTransform panel = Ui("ShopPanel", shop, 0, 0, 1200, 800);
		SoulSpendMenu shopMenu = Add<SoulSpendMenu>(shop, "_slides", new[] { Slide(panel, 1200) }, "_soulsIndicator", Label("ShopSouls", panel, -400, 300),
			"_repairIndicator", Label("RepairCount", panel, 0, -200), "_rewardIndicator", Label("Reward", panel, 0, 300), "_healthIndicator", Bar("RepairBar", panel, -300),
			"_soulsSprite", Art("Souls", 64, 64), "_emptyChestSound", Add<AudioSource>(Go("EmptyChestSound", shop)), "_fullChestSound", Add<AudioSource>(Go("FullChestSound", shop)));
		ChestRewardConnection[] chests = new ChestRewardConnection[3];
		for (int i = 0; i < 3; i++)
		{
			RectTransform chest = Ui("Chest" + (i + 1), panel, (i - 1) * 300, 50, 200, 200);
			Add<ChestOpening>(chest, "_menu", shopMenu, "_chestIndex", i);
			chests[i] = new ChestRewardConnection { Anim = Add<Animator>(chest), RewardIconContainer = Add<RawImage>(Ui("RewardIcon", chest)) };
		}
		Engine.Fill(shopMenu, "_chests", chests);

		RectTransform content = Ui("Content", select, -700, 100, 0, 200);
		WeaponSelectMenu selectMenu = Add<WeaponSelectMenu>(select, "_slides", new[] { Slide(content, -1200) }, "_weaponSelectItemPrefab", item.gameObject, "_parent", content,
			"_currentLoadout", loadout, "_primaryImage", Add<RawImage>(Ui("PrimaryImage", select, -300, -300)), "_secondaryImage", Add<RawImage>(Ui("SecondaryImage", select, 300, -300)));
		Add<MenuController>(menus, "_menus", new List<Menu> { guiMenu, shopMenu, selectMenu, Add<PauseMenu>(pause) }, "_defaultMenuName", "GUI");
	}

	static GameObject Enemy(string name, Transform prefabs, float health, float speed, float damage)
	{
		Transform enemy = Go(name, prefabs, 0, 0, 9), head = Go("Head", enemy, 0, 115, 9);
		Humanoid humanoid = Add<Humanoid>(enemy, "_maxHealth", health, "_autoDestroyOnDeath", false);
		Add<Collider2D>(enemy, "size", new Vector2(80, 160));
		Add<Collider2D>(head, "size", new Vector2(60, 60));
		Add<DamageScalar>(head, "_target", humanoid, "_scale", 2);
		Add<EnemyMovement>(enemy, "_speed", speed);
		Add<EnemyController>(enemy, "_animation", Add<SkeletonAnimation>(enemy), "_health", humanoid, "_rigid", Add<Rigidbody2D>(enemy), "_speed", speed, "_damage", damage);
		return enemy.gameObject;
	}

	// A bullet holder with its shot sound; a sticking bullet's head sits under the flight it leaves.
	static GameObject Shot(string name, Transform prefabs, Transform hitEffect, float damage, int pellets, bool stick)
	{
		Transform holder = Go(name, prefabs);
		Add<AudioSource>(holder, "clip", new AudioClip { name = name, length = 0.5f }, "playOnAwake", true);
		Transform[] flights = new Transform[pellets];
		for (int i = 0; i < pellets; i++)
		{
			Transform flight = flights[i] = Go(stick ? "Bolt" : "Bullet", holder, 0, 0, 2), bullet = stick ? Go("BoltHead", flight, 0, 0, 2) : flight;
			flight.localRotation = Quaternion.Euler((i - (pellets - 1) / 2f) * 6f, 0, 0);
			Add<Animator>(flight, "flightSpeed", 1500);
			Add<Collider2D>(bullet, "size", new Vector2(10, 10));
			Add<SpriteRenderer>(bullet, "sprite", Art(bullet.name, 16, 4));
			Add<HitDamage>(bullet, "_removePart", flight.gameObject, "_stick", stick, "_hitEffect", hitEffect.gameObject, "_damage", damage);
		}
		Add<BulletController>(holder, "_bullets", flights);
		return holder.gameObject;
	}

	static PlayerWeapon Weapon(Weapons kind, GameObject bullet, bool automatic, float fireRate, int clipSize, float accuracy, float recoil)
	{
		return new PlayerWeapon { Weapon = kind, Name = kind.ToString(), AnimationName = kind.ToString(), Thumpnail = Art(kind.ToString(), 120, 60), BulletPrefab = bullet,
			IsAutomatic = automatic, FireRate = fireRate, ClipSize = clipSize, Accuracy = accuracy, Recoil = recoil, PickupAnimationTime = 0.5f, ReloadAnimationTime = 1f,
			IsUnlocked = kind == Weapons.Pistol };
	}

	static HealthBar Bar(string name, Transform parent, float y)
	{
		RectTransform bar = Ui(name, parent, 0, y, 300, 20);
		return Add<HealthBar>(bar, "_additionRect", Ui("Addition", bar, 0, 0, 300, 20), "_healthRect", Ui("Health", bar, 0, 0, 300, 20), "_baseSize", new Vector2(300, 20));
	}

	static SlideGroup Slide(RectTransform t, float distance)
	{
		Vector2 away = new Vector2(0, distance);
		return new SlideGroup { Object = t, StartPos = t.anchoredPosition + away, IdlePos = t.anchoredPosition, ExitPos = t.anchoredPosition - away };
	}

	static Transform Go(string name, Transform parent, float x = 0, float y = 0, int layer = 0)
	{
		GameObject g = new GameObject(name);
		g.layer = layer;
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y);
		return g.transform;
	}

	static RectTransform Ui(string name, Transform parent, float x = 0, float y = 0, float width = 100, float height = 50)
	{
		RectTransform t = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
		t.SetParent(parent, false);
		t.anchoredPosition = new Vector2(x, y);
		t.sizeDelta = new Vector2(width, height);
		return t;
	}

	static Text Label(string name, Transform parent, float x, float y, string text = "")
	{
		return Add<Text>(Ui(name, parent, x, y), "text", text);
	}

	static Sprite Art(string name, int width, int height)
	{
		return new Sprite { name = name, texture = new Texture { name = name, width = width, height = height } };
	}

	static T Add<T>(Component at, params object[] fields) where T : Component
	{
		return Engine.Fill(at.gameObject.AddComponent<T>(), fields);
	}

	static T Hide<T>(T t) where T : Component
	{
		t.gameObject.SetActive(false);
		return t;
	}
}
