/*
 * Plays scene 1 through Game's text commands and checks the game's rules by what shows up: wave
 * spawning, an enemy's attack on the barricade and the player, health events, souls, the chest and
 * repair shop, weapon selection, pausing and the camera shake. Each test starts over with
 * Game.Start(1) and moves time only with "wait" commands, so every timing below counts from that
 * start. KillAll and Shop are shared steps: Shop plays the first wave out and returns the open
 * shop.
 */
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Hits each living wave enemy with 1000, well over the 30 health a Prefab(0) zombie has in
	/// these tests.
	/// </summary>
	static void KillAll()
	{
		foreach (Humanoid enemy in Game.Enemies())
			enemy.Damage(1000f);
	}

	[Fact]
	public void TheCountdownUnpausesTheFirstWaveWhichSpawnsInCappedBatchesUntilItsTotal()
	{
		Game.Start(1);
		// Center counts down while the game is paused: "Get ready...", then 3, 2 and 1 at
		// one-second steps, and empty after the fourth second, when play resumes.
		Text center = Game.Get<Text>("Center");
		Assert.Equal("Get ready...", center.text);
		Assert.True(GameManager.CURRENT.IsPaused);
		foreach (string count in new[] { "3", "2", "1" })
		{
			Game.Do("wait 1");
			Assert.Equal(count, center.text);
		}
		Game.Do("wait 1");
		Assert.Equal("", center.text);
		Assert.False(GameManager.CURRENT.IsPaused);
		Assert.Equal("1", Game.Get<Text>("WaveText").text);
		// Two are out at 4.1 s and a third by 9.1 s, so the wave releases its enemies over time
		// rather than all at once.
		Assert.Equal(2, Game.Count("Zombie(Clone)"));
		Assert.All(Game.Enemies(), e => Assert.InRange(e.transform.position.y, -250f, -50f));
		Game.Do("wait 5");
		Assert.Equal(3, Game.Count("Zombie(Clone)"));
	}

	[Fact]
	public void BatchesNeverPassTheTotalAndChanceBandsAddUp()
	{
		Game.Start(1);
		// The single wave given to _waves through Engine.Fill has one-second delays, at most 3
		// enemies at a time, 8 in total, and two prefabs at a chance of 0.5 each.
		Engine.Fill(Game.Get<WaveSpawn>("WaveSpawn"), "_waves", new[] { new WaveSpawnWave { MinDelay = 1, MaxDelay = 1, MaxSimultSpawning = 3, TotalSpawns = 8,
			Enemies = new[] { new SpawnChance { Chance = 0.5f, Prefab = Game.Prefab(0) }, new SpawnChance { Chance = 0.5f, Prefab = Game.Prefab(1) } } } });
		List<int> batches = new List<int>();
		for (int i = 0; i < 4; i++)
		{
			Game.Do(i == 0 ? "wait 4.1" : "wait 1");
			batches.Add(Game.Enemies().Length);
		}
		// Traced: 3 once the countdown ends, 6 a second later, then 8 because only 2 of the total
		// remain under the cap of 3, and 8 again once the total is reached.
		Assert.Equal(new[] { 3, 6, 8, 8 }, batches);
		// Between 1 and 7 of the 8 are named Zombie(Clone), so neither prefab took all the draws
		// under seed 7.
		Assert.InRange(Game.Count("Zombie(Clone)"), 1, 7);
	}

	[Fact]
	public void AnEnemyAttacksTheBarricadeThenThePlayerAndFadesOutOnceKilled()
	{
		Game.Start(1);
		Humanoid wall = Game.Get<Humanoid>("Barricade"), player = Game.Get<Humanoid>("Player");
		wall.SetHealth(30f);
		player.SetHealth(20f);
		Humanoid enemy = Game.Enemy(300f, -150f);
		SkeletonAnimation anim = enemy.GetComponent<SkeletonAnimation>();
		Game.Do("wait 0.1");
		Assert.Equal("walk", anim.AnimationName);
		Game.Do("wait 0.4");
		Assert.Equal("attack", anim.AnimationName);
		Game.Do("wait 0.9");
		// No hit has landed by 1.4 s. By 1.8 s one has taken 20, leaving 10, and a second hit by
		// 3.3 s breaks the barricade, after which the enemy walks on.
		Assert.Equal(30f, wall.Health);
		Game.Do("wait 0.4");
		Assert.Equal(10f, wall.Health);
		Game.Do("wait 1.5");
		Assert.False(wall.IsAlive);
		Assert.Equal("walk", anim.AnimationName);
		// Within 3 more seconds the enemy kills the 20-health player, whose death also disables
		// its shooting and loadout.
		Game.Do("wait 3");
		Assert.False(player.IsAlive);
		Assert.Equal("Death", Game.Get<SkeletonAnimation>("Player").AnimationName);
		Assert.False(Game.Get<PlayerShoot>("Player").enabled);
		Assert.False(Game.Get<PlayerLoadout>("Player").enabled);
		// A 100 hit kills the 30-health enemy, which then plays "death" and loses its Rigidbody2D
		// and every Collider2D under it.
		enemy.Damage(100f);
		Game.Do("wait 0.1");
		Assert.Equal("death", anim.AnimationName);
		Assert.True(enemy.GetComponent<Rigidbody2D>() == null);
		Assert.Empty(enemy.GetComponentsInChildren<Collider2D>());
		Game.Do("wait 2");
		Assert.Equal(0f, anim.Skeleton.GetColor().grayscale);
		Game.Do("wait 2.5");
		// The body stays for a while: it is black (grayscale 0) 2 s after the kill and gone 4.5 s
		// after it, which == null detects through the stub's destroyed flag.
		Assert.True(enemy == null);
	}

	[Fact]
	public void HealthClampsDiesOnceRevivesAndStepsTheBarricadeThroughItsStages()
	{
		Game.Start(1);
		Humanoid wall = Game.Get<Humanoid>("Barricade");
		SpriteRenderer sprite = Game.Get<SpriteRenderer>("Barricade");
		RectTransform bar = (RectTransform)Program.Find("Health").transform;
		List<string> events = new List<string>();
		wall.Changed += h => events.Add("changed " + h.Health);
		wall.Death += h => events.Add("death");
		wall.Revived += h => events.Add("revived");
		Assert.Equal("BarricadeWhole", sprite.sprite.name);
		// The barricade starts at 200, so 90 damage gives "changed 110" and the health bar shrinks
		// to 110 / 200 × 300 = 165.
		wall.Damage(90f);
		Assert.Equal("BarricadeDamaged", sprite.sprite.name);
		Assert.Equal(165f, bar.sizeDelta.x);
		// 500 more clamps health to 0 rather than going negative, prints the Barricade sound as a
		// ♪ line and fires death. The 10 after it adds no event, so death comes once.
		Assert.Equal("♪ Barricade", Game.Output(() => wall.Damage(500f)).Trim());
		wall.Damage(10f);
		Assert.Equal("BarricadeBroken", sprite.sprite.name);
		// Healing from 0 revives it, with "changed 100" before "revived", and a later 500 stops at
		// 200.
		wall.Heal(100f);
		Assert.Equal("BarricadeDamaged", sprite.sprite.name);
		wall.Heal(500f);
		Assert.Equal(new[] { "changed 110", "changed 0", "death", "changed 100", "revived", "changed 200" }, events);
		Humanoid enemy = Game.Enemy(-500f, 0f);
		// The enemy starts at 30, and the first DamageScalar under it turns a hit of 10 into 20.
		enemy.GetComponentsInChildren<DamageScalar>()[0].Damage(10f);
		Assert.Equal(10f, enemy.Health);
	}

	[Fact]
	public void KillsAddSoulsAndTheLastDeathOfAWaveOpensTheShopThenTheNextBackground()
	{
		Game.Start(1);
		Game.Do("wait 4.2");
		// At 4.2 s the first batch of two is out, and each kill adds one soul.
		Game.Enemies()[0].Damage(100f);
		Assert.Equal("1", Game.Get<Text>("SoulsText").text);
		Game.Do("wait 2.5");
		// By 6.7 s the third enemy has come, so two are left. The shop opens only after both are
		// dead, with the GUI gone and the game paused.
		Humanoid[] left = Game.Enemies();
		left[0].Damage(100f);
		Game.Do("wait 0.1");
		Assert.Null(Program.Find("SoulSpend"));
		left[1].Damage(100f);
		Assert.Equal(3, ScoreManager.CURRENT.Souls);
		Game.Do("wait 0.1");
		Assert.NotNull(Program.Find("SoulSpend"));
		Assert.Null(Program.Find("GUI"));
		Assert.True(GameManager.CURRENT.IsPaused);
		// Background1 is still there 4.8 s later and replaced by Background2 by 5.0 s.
		Game.Do("wait 4.8");
		Assert.NotNull(Program.Find("Background1"));
		Game.Do("wait 0.2");
		Assert.Null(Program.Find("Background1"));
		Assert.NotNull(Program.Find("Background2"));
		// Waves 2 and 3 pass the last background's EndWaveNumber: it stays.
		for (int wave = 2; wave <= 3; wave++)
		{
			Game.Do("send Menus LoadMenu GUI", "wait 1.1");
			// Up to 20 one-second rounds of killing everything, until the wave ends and the shop
			// opens.
			for (int i = 0; i < 20 && Program.Find("SoulSpend") == null; i++)
			{
				Game.Do("wait 1");
				KillAll();
			}
			Assert.NotNull(Program.Find("SoulSpend"));
			Game.Do("wait 5.1");
			Assert.NotNull(Program.Find("Background2"));
		}
	}

	/// <summary>
	/// At 6.5 s all three enemies of the first wave are out. Killing them ends the wave, so 1.1 s
	/// later the shop is open with souls plus 3 from those kills and with the barricade at the
	/// health given.
	/// </summary>
	static SoulSpendMenu Shop(int souls, float wallHealth)
	{
		Game.Start(1);
		Game.Do("wait 6.5");
		ScoreManager.CURRENT.Souls = souls;
		Game.Get<Humanoid>("Barricade").SetHealth(wallHealth);
		KillAll();
		Game.Do("wait 1.1");
		return Game.Get<SoulSpendMenu>("SoulSpend");
	}

	[Fact]
	public void ChestsHoldOneRewardEachAndOpenWhileTheSoulsCoverThePrice()
	{
		// 27 given plus 3 kills shows 30, and at 15 a chest every chest can be opened.
		SoulSpendMenu shop = Shop(27, 200f);
		ChestRewardConnection[] chests = Game.Field<ChestRewardConnection[]>(shop, "_chests");
		Assert.Equal(new[] { ChestRewards.Nothing, ChestRewards.Weapon, ChestRewards.Souls }, chests.Select(c => c.Reward).OrderBy(r => r));
		Assert.Equal("30", Game.Get<Text>("ShopSouls").text);
		Assert.Equal("Pay 15 souls for one chest", Game.Get<Text>("Reward").text);
		Assert.All(chests, c => Assert.True(c.Anim.bools["CanOpen"]));
		string Open(ChestRewards reward)
		{
			// Chests are addressed as Chest1 to Chest3 in _chests order, so the index of the
			// wanted reward picks the name.
			return Game.Do("send Chest" + (System.Array.FindIndex(chests, c => c.Reward == reward) + 1) + " OpenChest").Trim();
		}
		Assert.Equal("♪ FullChestSound", Open(ChestRewards.Souls));
		// The second word of the Reward text is the number of souls found, 5 to 9, so the balance
		// becomes 30 - 15 + found.
		int found = int.Parse(Game.Get<Text>("Reward").text.Split(' ')[1]);
		Assert.InRange(found, 5, 9);
		Assert.Equal((15 + found).ToString(), Game.Get<Text>("ShopSouls").text);
		PlayerWeapon shotgun = PlayerWeapons.CURRENT.GetConnection(Weapons.Shotgun);
		Assert.Equal("Shotgun", chests.First(c => c.Reward == ChestRewards.Weapon).RewardIconContainer.texture.name);
		Open(ChestRewards.Weapon);
		Assert.Equal("Found Shotgun", Game.Get<Text>("Reward").text);
		Assert.True(shotgun.IsUnlocked);
		// Unlocking the shotgun moves NextWeapon on to the rifle, and what is left no longer lets
		// any chest open.
		Assert.Equal(Weapons.Rifle, PlayerWeapons.CURRENT.NextWeapon.Weapon);
		Assert.All(chests, c => Assert.False(c.Anim.bools["CanOpen"]));
		Assert.Equal("♪ EmptyChestSound", Open(ChestRewards.Nothing));
		Assert.Equal("Unlucky chest...", Game.Get<Text>("Reward").text);
		Assert.Equal((found - 20).ToString(), Game.Get<Text>("ShopSouls").text);
	}

	[Fact]
	public void RepairSoulsStopAtFullHealthAndHealTheBarricadeWhenTheShopCloses()
	{
		// Souls start at 10 (7 + 3 kills). Each hour costs a soul and heals 6, so 12 clicks stop
		// at 9 hours, the first count to reach full health from 150 (150 + 9 × 6 = 204), leaving 1
		// soul.
		SoulSpendMenu shop = Shop(7, 150f);
		for (int i = 0; i < 12; i++)
			Game.Do("send SoulSpend Repair_AddHour");
		Assert.Equal("9", Game.Get<Text>("RepairCount").text);
		Assert.Equal("1", Game.Get<Text>("ShopSouls").text);
		// Taking an hour back refunds its soul: 8 hours and 2 souls, and the preview shows 150 + 8
		// × 6 = 198 of 200 on the 300-wide bar, which is 297.
		Game.Do("send SoulSpend Repair_RemoveHour");
		Assert.Equal("2", Game.Get<Text>("ShopSouls").text);
		Assert.Equal(297f, ((RectTransform)Program.Find("Addition").transform).sizeDelta.x, 3);
		Assert.True(Game.Count("Zombie(Clone)") > 0);
		// The repair is applied on leaving the shop, and the wave's leftover enemies, still in the
		// scene until then, are cleared.
		Game.Do("send Menus LoadMenu GUI", "wait 0.1");
		Assert.Equal(198f, Game.Get<Humanoid>("Barricade").Health, 3);
		Assert.Equal(2, ScoreManager.CURRENT.Souls);
		Assert.Equal(0, Game.Count("Zombie(Clone)"));
	}

	[Fact]
	public void WeaponSelectShowsEveryWeaponAndFillsOneSlotAWeaponRefusingLockedOnes()
	{
		Game.Start(1);
		PlayerLoadout loadout = Game.Get<PlayerLoadout>("Player");
		PlayerWeapon rifle = PlayerWeapons.CURRENT.GetConnection(Weapons.Rifle);
		rifle.IsUnlocked = true;
		// The rifle is unlocked first. Its four items are laid out from x 50 in steps of 200.
		Game.Do("wait 4.2", "send Menus LoadMenu WeaponSelect", "wait 1.1");
		Assert.Equal(new[] { 50f, 250f, 450f, 650f }, Enumerable.Range(1, 4).Select(i => ((RectTransform)Program.Find("WeaponItem(Clone)#" + i).transform).anchoredPosition.x));
		Assert.Equal(new[] { "Shotgun", "8", "1", "40%", "50%" }, new[] { "Name", "Damage", "FireRate", "Recoil", "Accuracy" }.Select(n => Game.Get<Text>(n + "#2").text));
		Assert.Equal("Shotgun", Game.Get<RawImage>("Thumbnail#2").texture.name);
		// Items 2 and 4 show a Lock; the rifle at item 3, unlocked above, shows none.
		Assert.Equal(new[] { 2, 4 }, Enumerable.Range(1, 4).Where(i => Program.Find("WeaponItem(Clone)#" + i).GetComponentsInChildren<Transform>().Any(t => t.name == "Lock" && t.gameObject.activeInHierarchy)));
		Assert.Equal("Pistol", Game.Get<RawImage>("PrimaryImage").texture.name);
		// The locked item 2 is refused as primary, which stays the pistol, while the rifle becomes
		// secondary.
		Game.Do("send WeaponItem(Clone)#2 SetAsPrimary", "send WeaponItem(Clone)#3 SetAsSecondary");
		Assert.Equal("Pistol", Game.Get<RawImage>("PrimaryImage").texture.name);
		Assert.Equal("Rifle", Game.Get<RawImage>("SecondaryImage").texture.name);
		// Making the rifle primary as well takes it out of the secondary slot, which then has no
		// image, since a weapon fills one slot at most.
		Game.Do("send WeaponItem(Clone)#3 SetAsPrimary");
		Assert.Null(Program.Find("SecondaryImage"));
		// The choice takes effect on closing the menu: the rifle is primary, there is no
		// secondary, and the player plays the rifle's pickup.
		Game.Do("send Menus LoadMenu GUI", "wait 0.1");
		Assert.Same(rifle, loadout.PrimaryWeapon);
		Assert.Null(loadout.SecondaryWeapon);
		Assert.Equal("Rifle_Pickup", Game.Get<SkeletonAnimation>("Player").AnimationName);
		// Moving the rifle to secondary leaves the primary empty while the rifle stays current.
		Game.Do("wait 1", "send Menus LoadMenu WeaponSelect", "wait 1.1", "send WeaponItem(Clone)#3 SetAsSecondary", "send Menus LoadMenu GUI", "wait 0.1");
		Assert.Null(loadout.PrimaryWeapon);
		Assert.Same(rifle, loadout.CurrentWeapon);
	}

	[Fact]
	public void LeavingTheShopStartsTheNextWaveWithoutCountdownAndTheLastWaveRepeats()
	{
		Shop(0, 200f);
		// Leaving the shop starts wave 2 at once, with no countdown text, unpaused and with
		// enemies out within 2 s.
		Game.Do("send Menus LoadMenu GUI", "wait 1.1");
		Assert.Equal("2", Game.Get<Text>("WaveText").text);
		Assert.Equal("", Game.Get<Text>("Center").text);
		Assert.False(GameManager.CURRENT.IsPaused);
		Game.Do("wait 2");
		Assert.NotEmpty(Game.Enemies());
		WaveSpawn spawn = Game.Get<WaveSpawn>("WaveSpawn");
		// With _totalSpawned at 6, NextWave leaves CurrentWave at 1 and the text at 2, so the wave
		// shown as 2 repeats.
		Engine.Fill(spawn, "_totalSpawned", 6);
		spawn.NextWave();
		Assert.Equal(1, spawn.CurrentWave);
		Assert.Equal("2", Game.Get<Text>("WaveText").text);
	}

	[Fact]
	public void PauseStopsTheWaveAndResumesTheSameOne()
	{
		Game.Start(1);
		// Paused 0.5 s after the countdown: over 3 s the time scale stays 0, the first enemy keeps
		// its x and no enemy comes or goes.
		Game.Do("wait 4.5", "send Menus LoadMenu Pause", "wait 0.1");
		Humanoid[] enemies = Game.Enemies();
		float x = enemies[0].transform.position.x;
		Game.Do("wait 3");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameManager.CURRENT.IsPaused);
		Assert.Equal(x, enemies[0].transform.position.x);
		Assert.Equal(enemies.Length, Game.Enemies().Length);
		// Back at the GUI, time scale 1 returns and the same enemy moves on within 0.5 s, still in
		// wave 1.
		Game.Do("send Menus LoadMenu GUI", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(GameManager.CURRENT.IsPaused);
		Assert.True(enemies[0].transform.position.x > x);
		Assert.Equal("1", Game.Get<Text>("WaveText").text);
	}

	[Fact]
	public void TheCameraIsPlacedForTheScreenAndAHitShakesItBriefly()
	{
		Game.Start(1);
		Assert.Equal(0f, Program.Find("CameraRig").transform.position.x);
		Transform cam = Program.Find("Main Camera").transform;
		// An enemy at x 370 soon lands a hit. The camera's local offset is sampled every 0.02 s
		// for 2.4 s, and its largest length is kept.
		Game.Enemy(370f, -150f);
		float shake = 0f;
		for (int i = 0; i < 120; i++)
		{
			Game.Do("wait 0.02");
			shake = Mathf.Max(shake, cam.localPosition.magnitude);
		}
		Assert.InRange(shake, 0.1f, 3f);
		// After the shake the offset is back to exactly zero.
		Assert.Equal(0f, cam.localPosition.magnitude);
	}
}
