/*
 * Drives the player in scene 1 with mouse, touch and key commands and checks aiming, firing,
 * reloads, spread, hits and weapon switching. Turn reads the torso's z angle folded into -180 to
 * 180, so aiming above the arm gives a negative turn and below it a positive one. Ready makes a
 * weapon primary, keeps every object PlayerShoot.Shoot reports, and waits out the countdown with
 * the aim at 250, 440.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static float Turn()
	{
		float z = Program.Find("Torso").transform.eulerAngles.z;
		// For example, 350 becomes -10, while 10 stays 10.
		return z > 180f ? z - 360f : z;
	}

	[Fact]
	public void AimsJustAboveAndBelowTheArmTurnTheTorsoEitherWayWithinItsLimits()
	{
		Game.Start(1);
		// Mouse y 480 is just above the arm and 400 just below it. Aiming at 1080, far above,
		// stops the turn between -20 and -50 degrees.
		Game.Do("wait 4.2", "mouse 300 480", "wait 0.1");
		float above = Turn();
		Game.Do("mouse 300 400", "wait 0.1");
		float below = Turn();
		Game.Do("mouse 300 1080", "wait 0.1");
		Assert.InRange(above, -10f, -0.5f);
		Assert.InRange(below, 0.5f, 10f);
		Assert.InRange(Turn(), -50f, -20f);
	}

	// The game after the countdown, aiming along the horizontal, with its shots kept.
	static List<GameObject> Ready(Weapons weapon)
	{
		Game.Start(1);
		PlayerLoadout loadout = Game.Get<PlayerLoadout>("Player");
		loadout.PrimaryWeapon = PlayerWeapons.CURRENT.GetConnection(weapon);
		loadout.SelectWeapon(true);
		List<GameObject> shots = new List<GameObject>();
		Game.Get<PlayerShoot>("Player").Shoot += (sender, bullet) => shots.Add(bullet);
		Game.Do("wait 4.2", "mouse 250 440", "wait 0.1");
		return shots;
	}

	[Fact]
	public void APressFiresOneShotAndAnEmptyClipReloadsBeforeTheNext()
	{
		List<GameObject> shots = Ready(Weapons.Pistol);
		// One press fires one bullet from the muzzle at once, printed as the PistolShot sound, and
		// holding for a second fires nothing more.
		string said = Game.Do("press", "wait 0.01");
		Vector3 muzzle = Program.Find("BulletSpawn").transform.position;
		Assert.Equal(muzzle.x, shots[0].transform.position.x, 3);
		Assert.Equal("♪ PistolShot(Clone)", said.Trim());
		Assert.Equal("Pistol_Shoot", Game.Get<SkeletonAnimation>("Player").AnimationName);
		Game.Do("wait 1");
		Assert.Single(shots);
		// Seven more release-and-press cycles 0.3 s apart bring the total to 8, which empties the
		// clip and starts the reload sound and animation.
		for (int i = 0; i < 7; i++)
			said = Game.Do("release", "press", "wait 0.3");
		Assert.Equal(8, shots.Count);
		Assert.Contains("♪ ReloadSound", said);
		Assert.Equal("Pistol_Reload", Game.Get<SkeletonAnimation>("Player").AnimationName);
		// A press during the reload fires nothing, but 0.8 s later the ninth shot goes out.
		Game.Do("release", "press", "wait 0.3");
		Assert.Equal(8, shots.Count);
		Game.Do("wait 0.5", "release", "press", "wait 0.1");
		Assert.Equal(9, shots.Count);
	}

	[Fact]
	public void AnAutomaticWeaponFiresWhileHeldAtItsRate()
	{
		List<GameObject> shots = Ready(Weapons.Rifle);
		// Held for 1 s, the rifle fires 8 to 10 shots, and nothing after release.
		Game.Do("press", "wait 1");
		int held = shots.Count;
		Game.Do("release", "wait 1");
		Assert.InRange(held, 8, 10);
		Assert.Equal(held, shots.Count);
	}

	[Fact]
	public void AFingerAimsAndFiresOncePerTouchButNothingFiresWhilePaused()
	{
		List<GameObject> shots = Ready(Weapons.Pistol);
		// A touch aims and fires: at 300, 480 the torso turns up, and one shot goes out over 0.5
		// s, not one per frame.
		Game.Do("touch 0 300 480", "wait 0.5");
		Assert.True(Turn() < 0f);
		Assert.Single(shots);
		// Lifting and touching again fires the second shot. With the pause menu loaded, neither a
		// new touch nor a press fires.
		Game.Do("lift 0", "wait 0.1", "touch 0 300 400", "wait 0.1");
		Assert.True(Turn() > 0f);
		Assert.Equal(2, shots.Count);
		Game.Do("lift 0", "send Menus LoadMenu Pause", "touch 0 300 400", "press", "wait 0.5");
		Assert.Equal(2, shots.Count);
	}

	[Fact]
	public void SpreadFollowsAccuracyButTheShotgunsPelletsKeepTheirAim()
	{
		foreach (Weapons weapon in new[] { Weapons.Pistol, Weapons.Shotgun })
		{
			List<GameObject> shots = Ready(weapon);
			float aim = Program.Find("BulletSpawn").transform.eulerAngles.x;
			for (int i = 0; i < 4; i++)
			{
				// Counted 0.05 s after each press. The 1.05 s wait lets the earlier shots go, so
				// the count holds only the new one's bullets.
				Game.Do("release", "press", "wait 0.05");
				Assert.Equal(weapon == Weapons.Shotgun ? 5 : 1, Game.Count("Bullet"));
				Game.Do("wait 1.05");
			}
			// Each shot's angle is taken relative to BulletSpawn's and folded into -180 to 180;
			// for example, 359.5 - 0 + 180 = 539.5 repeats to 179.5, giving -0.5.
			float[] spread = shots.ConvertAll(s => Mathf.Repeat(s.transform.eulerAngles.x - aim + 180f, 360f) - 180f).ToArray();
			// Pistol shots stray by 0.01 to 2 degrees and are never exactly on aim, while every
			// shotgun pellet flies on the aim to three decimals.
			if (weapon == Weapons.Pistol)
				Assert.All(spread, d => Assert.InRange(System.Math.Abs(d), 0.01f, 2f));
			else
				Assert.All(spread, d => Assert.Equal(0f, d, 3));
		}
	}

	[Fact]
	public void ABulletHurtsTheFirstEnemyItEntersLeavesAHitEffectAndAMissLeavesTheView()
	{
		Ready(Weapons.Pistol);
		// The bullet stops in the nearer enemy at x 0, which drops from 30 to 20, while the one at
		// -300 keeps 30.
		Humanoid near = Game.Enemy(0f, -100f), far = Game.Enemy(-300f, -100f);
		Game.Do("press", "wait 0.5");
		Assert.Equal(20f, near.Health);
		Assert.Equal(30f, far.Health);
		Assert.Null(Program.Find("Bullet"));
		// The hit effect lies between the near enemy's x and 60 past it, and is gone once sent
		// DestroySelf.
		Transform effect = Program.Find("HitEffect(Clone)").transform;
		Assert.InRange(effect.position.x, near.transform.position.x, near.transform.position.x + 60f);
		Game.Do("send HitEffect(Clone) DestroySelf", "wait 0.02");
		Assert.Null(Program.Find("HitEffect(Clone)"));
		// Aimed up at 250, 1000, the bullet hits nothing, is still out after 0.1 s and has left
		// the view 1.2 s later.
		Game.Do("mouse 250 1000", "release", "press", "wait 0.1");
		Assert.NotNull(Program.Find("Bullet"));
		Game.Do("wait 1.2");
		Assert.Null(Program.Find("Bullet"));
	}

	[Fact]
	public void AStickingBoltStaysInTheEnemyItHits()
	{
		Ready(Weapons.Crossbow);
		// The bolt takes the enemy from 30 to 5. The Bolt object goes, and its BoltHead stays
		// parented to the enemy.
		Humanoid enemy = Game.Enemy(0f, -100f);
		Game.Do("press", "wait 0.5");
		Assert.Equal(5f, enemy.Health);
		Assert.Null(Program.Find("Bolt"));
		Assert.Same(enemy.transform, Program.Find("BoltHead").transform.parent);
	}

	[Fact]
	public void TheLoadoutPicksUpTheBeginWeaponAndSwitchesAtMostOnceASecondNeverToAnEmptySlotOrDuringAReload()
	{
		Game.Start(1);
		PlayerLoadout loadout = Game.Get<PlayerLoadout>("Player");
		PlayerShoot shoot = Game.Get<PlayerShoot>("Player");
		// At the start the pistol is being picked up, and shooting is blocked for under 0.5 s.
		Assert.Equal("Pistol_Pickup", Game.Get<SkeletonAnimation>("Player").AnimationName);
		Assert.False(shoot.CanShoot);
		Game.Do("wait 0.5");
		Assert.True(shoot.CanShoot);
		// Key A with an empty secondary slot keeps the pistol.
		Game.Do("key A", "wait 1.1");
		Assert.Equal(Weapons.Pistol, loadout.CurrentWeapon.Weapon);
		loadout.SecondaryWeapon = PlayerWeapons.CURRENT.GetConnection(Weapons.Crossbow);
		// With a crossbow as secondary the switch is immediate, and a key A 0.1 s later is ignored
		// because a second has not passed.
		Game.Do("key A", "wait 0.1");
		Assert.Equal(Weapons.Crossbow, loadout.CurrentWeapon.Weapon);
		Assert.Equal("Crossbow_Pickup", Game.Get<SkeletonAnimation>("Player").AnimationName);
		Game.Do("key A", "wait 0.1");
		Assert.Equal(Weapons.Crossbow, loadout.CurrentWeapon.Weapon);
		// One crossbow shot starts a reload. Key A 0.1 s after it is ignored, though the last
		// switch was over 4 s ago, and a key A 1.1 s after the shot switches back to the pistol.
		Game.Do("wait 4", "mouse 250 440", "press", "wait 0.1", "key A", "wait 0.5");
		Assert.Equal(Weapons.Crossbow, loadout.CurrentWeapon.Weapon);
		Game.Do("wait 0.5", "key A", "wait 0.1");
		Assert.Equal(Weapons.Pistol, loadout.CurrentWeapon.Weapon);
	}
}
