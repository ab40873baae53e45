using UnityEngine;

/// <summary>
/// Every weapon of the game, and the locked one that the next chest can give.
/// </summary>
public class PlayerWeapons : MonoBehaviour
{
	#region Unitys Functions

	void Awake()
	{
		CURRENT = this;
		CalculateNextWeapon();
	}

	#endregion
	#region Public Functions

	public PlayerWeapon GetConnection(Weapons weapon)
	{
		foreach (PlayerWeapon w in _weapons)
		{
			if (w.Weapon == weapon)
				return w;
		}

		return null;
	}

	public void CalculateNextWeapon()
	{
		// The first locked weapon comes next; null once all are unlocked.
		_nextWeapon = null;
		foreach (PlayerWeapon w in _weapons)
		{
			if (!w.IsUnlocked)
			{
				_nextWeapon = w;
				break;
			}
		}
	}

	#endregion
	#region Public Variables

	public static PlayerWeapons CURRENT;

	public PlayerWeapon[] Weapons
	{
		get
		{
			return _weapons;
		}
	}

	public PlayerWeapon NextWeapon
	{
		get
		{
			return _nextWeapon;
		}
	}
	#endregion
	#region Private Variables

	[SerializeField]
	PlayerWeapon[] _weapons;

	PlayerWeapon _nextWeapon;

	#endregion
}

[System.Serializable]
public class PlayerWeapon
{
	public Weapons Weapon;
	public string Name;
	public Sprite Thumpnail;
	public GameObject BulletPrefab;
	public string AnimationName;
	public float PickupAnimationTime;
	public float ReloadAnimationTime;
	public bool IsAutomatic;
	public float FireRate;
	public int ClipSize;
	public float Accuracy;
	public float Recoil;
	public float AngleOffset = 180;
	public bool IsUnlocked;

	/// <summary>
	/// The damage of one of its bullets.
	/// </summary>
	public float Damage
	{
		get
		{
			return BulletPrefab.GetComponentsInChildren<HitDamage>()[0].Damage;
		}
	}
}

public enum Weapons
{
	Pistol,
	Shotgun,
	Rifle,
	Crossbow
}
