/*
 * Plays Spine animations on track 0 from player events, building clip names from the current
 * weapon's AnimationName with a Pickup, Shoot or Reload suffix. Selecting a weapon blocks
 * shooting, and reloading also blocks switching. Both locks last until an Invoke callback, after
 * the weapon's pickup or reload time, hands the weapon to PlayerShoot, which refills its clip, and
 * lifts them. Death disables loadout and shooting and plays Death.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
	private Spine.Unity.SkeletonAnimation _anim;
	
	private PlayerShoot _shoot;
	private PlayerLoadout _loadout;
	private Humanoid _health;
	
	void OnEnable()
	{
		_anim = GetComponent<Spine.Unity.SkeletonAnimation>();
		
		_shoot = GetComponent<PlayerShoot>();
		_loadout = GetComponent<PlayerLoadout>();
		_health = GetComponent<Humanoid>();
	
		// Subscribing here and unsubscribing in OnDisable keeps a disabled player from reacting;
		// all four components must sit on this object.
		_health.Death += Health_Death;
		_loadout.WeaponSelected += Loadout_WeaponSelected;
		_shoot.Shoot += Shoot_Shoot;
		_shoot.Reload += Shoot_Reload;
	}
	
	void OnDisable()
	{
		_health.Death -= Health_Death;
		_loadout.WeaponSelected -= Loadout_WeaponSelected;
		_shoot.Shoot -= Shoot_Shoot; 
		_shoot.Reload -= Shoot_Reload;
	}
	
	void Health_Death(Humanoid sender)
	{
		_loadout.enabled = _shoot.enabled = false;
		Die();
	}
	
	void Loadout_WeaponSelected(PlayerLoadout sender)
	{
		SelectWeapon();
	}
	
	void Shoot_Shoot(PlayerShoot sender, GameObject bullet)
	{
		ShootWeapon();
	}
	
	void Shoot_Reload(PlayerShoot sender)
	{
		ReloadWeapon();
	}

	private void SelectWeapon()
	{
		_shoot.CanShoot = false;
		_anim.state.SetAnimation(0, string.Format("{0}_Pickup", _loadout.CurrentWeapon.AnimationName), false);
		
		// Invoke looks the callback up by name, so renaming SelectedWeapon or ReloadedWeapon
		// breaks it silently.
		Invoke("SelectedWeapon", _loadout.CurrentWeapon.PickupAnimationTime);
	}

	void ShootWeapon()
	{
		_anim.state.SetAnimation(0, string.Format("{0}_Shoot", _loadout.CurrentWeapon.AnimationName), false);
	}
	
	void ReloadWeapon()
	{
		_loadout.CanSwitch = false;
		_shoot.CanShoot = false;
		
		_anim.state.SetAnimation(0, string.Format("{0}_Reload", _loadout.CurrentWeapon.AnimationName), false);
		
		Invoke("ReloadedWeapon", _loadout.CurrentWeapon.ReloadAnimationTime);
	}
	
	void Die()
	{
		_anim.state.SetAnimation(0, "Death", false);
	}
	
	void SelectedWeapon()
	{
		_shoot.SetWeapon(_loadout.CurrentWeapon);
		_shoot.CanShoot = true;
	}
	
	void ReloadedWeapon()
	{
		_shoot.SetWeapon(_loadout.CurrentWeapon);
		_loadout.CanSwitch = true;
		_shoot.CanShoot = true;
	}
}
