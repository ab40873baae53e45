/*
 * Weapon picker: opening copies the loadout's slots, builds one item per PlayerWeapons weapon the
 * first time and refreshes the items. Closing writes the slots back and selects the primary, or
 * the secondary if no primary is set. Items reach the menu through the static CURRENT; a weapon
 * fills at most one slot, and locked weapons are refused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WeaponSelectMenu : SlideMenu
{
	public static WeaponSelectMenu CURRENT;
	
	[SerializeField] private GameObject _weaponSelectItemPrefab;
	[SerializeField] private RectTransform _parent;
	
	[SerializeField] private PlayerLoadout _currentLoadout;
	
	[SerializeField] private RawImage _primaryImage;
	[SerializeField] private RawImage _secondaryImage;
	
	[SerializeField] private float _itemSpacing = 50;
	
	private PlayerWeapon _primaryWeapon;
	private PlayerWeapon _secondaryWeapon;
	
	private WeaponSelectMenuItem[] _weaponItems;

	private void Awake()
	{
		CURRENT = this;
	}

	private void CreateWeaponItems()
	{
		_weaponItems = new WeaponSelectMenuItem[PlayerWeapons.CURRENT.Weapons.Length];
		
		for (int i = 0; i < _weaponItems.Length; i++)
		{
			GameObject g = GameObject.Instantiate(_weaponSelectItemPrefab);
			g.transform.SetParent(_parent, false);
			
			RectTransform t = g.GetComponent<RectTransform>();
			
			// With spacing 50 and item width 200, item i sits at x = 50 + 250i, and the parent
			// gets a width of 50 + count × 250, leaving a final gap.
			t.anchoredPosition = new Vector2(_itemSpacing + i * (t.sizeDelta.x + _itemSpacing), t.anchoredPosition.y);
			
			WeaponSelectMenuItem w = g.GetComponent<WeaponSelectMenuItem>();
			w.LoadWeapon(PlayerWeapons.CURRENT.Weapons[i]);
			
			_weaponItems[i] = w;
		}
		
		_parent.sizeDelta = new Vector2(_itemSpacing + _weaponItems.Length * (_weaponSelectItemPrefab.GetComponent<RectTransform>().sizeDelta.x + _itemSpacing), _parent.sizeDelta.y);
	}

	public override IEnumerator Open(MenuController sender)
	{
		// These overrides have no yield, so their setup runs when Open or Close is called, and the
		// caller waits only on the base slide.
		SetPrimary(_currentLoadout.PrimaryWeapon);
		SetSecondary(_currentLoadout.SecondaryWeapon);
		
		if (_weaponItems == null) CreateWeaponItems();
		
		foreach (WeaponSelectMenuItem w in _weaponItems)
		{
			// Reload re-reads each weapon, so a lock lifted since the last open, such as by a
			// chest, shows.
			w.Reload();
		}
		
		return base.Open(sender);
	}

	public override IEnumerator Close(MenuController sender)
	{
		_currentLoadout.PrimaryWeapon = _primaryWeapon;
		_currentLoadout.SecondaryWeapon = _secondaryWeapon;
		_currentLoadout.SelectWeapon(_currentLoadout.PrimaryWeapon != null);
		
		return base.Close(sender);
	}
	
	public void SetPrimary(PlayerWeapon weapon)
	{
		// A weapon already in the other slot is cleared there first, so it moves instead of
		// filling both. The null passed cannot recurse back.
		if (weapon != null && weapon == _secondaryWeapon)
		{
			SetSecondary(null);
		}
		
		if (weapon != null && !weapon.IsUnlocked)
		{
			return;
		}
			
		_primaryWeapon = weapon;
		
		if (_primaryWeapon != null)
		{
			_primaryImage.gameObject.SetActive(true);
			_primaryImage.texture = _primaryWeapon.Thumpnail.texture;
			_primaryImage.SetNativeSize();
		}
		else
		{
			// A null weapon empties the slot and hides its image.
			_primaryImage.gameObject.SetActive(false);
			_primaryImage.texture = null;
		}
	}
	
	public void SetSecondary(PlayerWeapon weapon)
	{
		if (weapon != null && weapon == _primaryWeapon)
		{
			SetPrimary(null);
		}
		
		if (weapon != null && !weapon.IsUnlocked)
		{
			return;
		}
		
		_secondaryWeapon = weapon;
		
		if (_secondaryWeapon != null)
		{
			_secondaryImage.gameObject.SetActive(true);
			_secondaryImage.texture = _secondaryWeapon.Thumpnail.texture;
			_secondaryImage.SetNativeSize();
		}
		else
		{
			_secondaryImage.gameObject.SetActive(false);
			_secondaryImage.texture = null;
		}
	}
}

public class WeaponSelectMenuItem : MonoBehaviour
{
	[SerializeField] private Text _nameIndicator;
	[SerializeField] private RawImage _weaponHolder;
	[SerializeField] private Text _damageIndicator;
	[SerializeField] private Text _fireRateIndicator;
	[SerializeField] private Text _recoilIndicator;
	[SerializeField] private Text _accuracyIndicator;
	[SerializeField] private GameObject _weaponLock;
	
	private PlayerWeapon _weapon; 

	public void LoadWeapon(PlayerWeapon weapon)
	{
		_weapon = weapon;
		
		// The lock overlay follows IsUnlocked, while the stats show either way.
		_weaponLock.SetActive(!_weapon.IsUnlocked);
		
		_nameIndicator.text = _weapon.Name;
		_weaponHolder.texture = _weapon.Thumpnail.texture;
		_weaponHolder.SetNativeSize();
		
		_damageIndicator.text = _weapon.Damage.ToString();
		_fireRateIndicator.text = _weapon.FireRate.ToString();
		_recoilIndicator.text = _weapon.Recoil.ToString() + "%";
		_accuracyIndicator.text = _weapon.Accuracy.ToString() + "%";
	}

	/// <summary>
	/// Needs LoadWeapon to have run first, since it reuses the stored weapon.
	/// </summary>
	public void Reload()
	{
		LoadWeapon(_weapon);
	}

	
	/// <summary>
	/// Slot buttons go through WeaponSelectMenu.CURRENT, which is set in that menu's Awake.
	/// </summary>
	public void SetAsPrimary()
	{
		WeaponSelectMenu.CURRENT.SetPrimary(_weapon);
	}
	
	public void SetAsSecondary()
	{
		WeaponSelectMenu.CURRENT.SetSecondary(_weapon);
	}
}
