/*
 * Keeps a primary and a secondary weapon and raises WeaponSelected when one becomes current. The
 * primary comes from PlayerWeapons.CURRENT in Awake and is selected in Start, so that singleton
 * must exist by then. Pressing A toggles slots at most once per second, and not while CanSwitch is
 * false.
 */
using UnityEngine;

public class PlayerLoadout : MonoBehaviour
{
	public delegate void PlayerLoadoutEvent(PlayerLoadout sender);
	public event PlayerLoadoutEvent WeaponSelected;

	[SerializeField] private Weapons _beginWeapon;
	
	private float _switchTimeout;
	
	private PlayerWeapon _primaryWeapon;
	private PlayerWeapon _secondaryWeapon;
	
	private PlayerWeapon _currentWeapon;
	
	private bool _primarySelected;
	
	private bool _canSwitch = true;

	void Awake()
	{
		_primaryWeapon = PlayerWeapons.CURRENT.GetConnection(_beginWeapon);
	}

	void Start()
	{
		SelectWeapon(true);
	}
	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.A))
		{
			NextWeapon();
		}
		
		
		if (_switchTimeout > 0)
		{
			_switchTimeout = Mathf.Max(0, _switchTimeout - Time.deltaTime);
		}
	}

	public void SelectWeapon(bool primary)
	{
		// A disabled loadout, as after death, ignores selection.
		if (!enabled) return;
		
		PlayerWeapon w = primary ? _primaryWeapon : _secondaryWeapon;
		
		// An empty slot changes nothing and raises no event, so toggling with no secondary keeps
		// the primary current while still starting the one-second wait.
		if (w == null) return;
		
		DeselectWeapon();
	
		_primarySelected = primary;
		_currentWeapon = w;
		
		if (WeaponSelected != null)
		{
			WeaponSelected(this);
		}
	}
	
	private void DeselectWeapon()
	{
		_currentWeapon = null;
	}

	public void NextWeapon()
	{
		if (!_canSwitch || _switchTimeout  > 0) return;
		
		_switchTimeout = 1;
		SelectWeapon(!_primarySelected);
	}

	public PlayerWeapon PrimaryWeapon
	{
		get { return _primaryWeapon; }
		set { _primaryWeapon = value; }
	}
	
	public PlayerWeapon SecondaryWeapon
	{
		get { return _secondaryWeapon; }
		set { _secondaryWeapon = value; }
	}

	public PlayerWeapon CurrentWeapon
	{
		get { return _currentWeapon; }
	}

	public bool CanSwitch
	{
		get { return _canSwitch; }
		set { _canSwitch = value; }
	}
}
