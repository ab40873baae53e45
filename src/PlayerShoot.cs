/*
 * While the game is unpaused and a weapon is set, each frame aims the torso at one tracked touch,
 * or else the mouse, and fires from the spawn point. A shot needs CanShoot, an elapsed delay and
 * rounds left. Each shot raises Shoot, and emptying the clip plays the reload sound and raises
 * Reload. SetWeapon must run before any firing, as it sets the interval and the clip.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerShoot : MonoBehaviour
{
	public delegate void PlayerReloadEvent(PlayerShoot sender);
	public event PlayerReloadEvent Reload;

	public delegate void PlayerShootEvent(PlayerShoot sender, GameObject bullet);
	public event PlayerShootEvent Shoot;
	
	[SerializeField] private Transform _bulletSpawn;
	[SerializeField] private Transform _arm;
	[SerializeField] private Transform _torso;	
	[SerializeField] private AudioSource _reloadSound;
	
	[SerializeField] private float _minAngle = -50;
	[SerializeField] private float _maxAngle = 50;
	
	[SerializeField] private float _rotationOffset = 180;
	
	private PlayerWeapon _currentWeapon;

	private bool _canShoot;

	private float _shootInterval;
	private float _shootDelay;
	private int _clip;
	
	private float _currentAngle;
	private float _targetAngle;
	
	private int _currentFinger = -1;
	
	void Awake()
	{
		_currentAngle = _targetAngle = _torso.eulerAngles.z;
	}
	
	void Update()
	{
		if (GameManager.CURRENT.IsPaused || _currentWeapon == null)
		{
			return;
		}
		
		// True when no finger was tracked at the start of the frame, so the touch found below is a
		// new press.
		bool lastTrigger = _currentFinger == -1;
		Touch? current = null;
		Vector2? rotation = null;
		
		bool fire = false;
		
		if (_shootDelay > 0)
		{
			_shootDelay -= Time.deltaTime;
		}
		
		foreach (Touch t in Input.touches)
		{
			// The first finger not over UI is adopted and then kept by id, so taps on buttons
			// neither aim nor fire.
			if (_currentFinger == -1 && !EventSystem.current.IsPointerOverGameObject(t.fingerId))
			{
				_currentFinger = t.fingerId;
			}
			
			if (t.fingerId == _currentFinger)
			{
				current = t;
				break;
			}
		}
		
		if (current != null)
		{
			rotation = (Vector2)Camera.main.ScreenToWorldPoint(((Touch)current).position) - (Vector2)_arm.transform.position;
		
			// Automatic weapons fire from the second frame a finger is held; other weapons fire
			// only on the frame the finger is adopted.
			if (lastTrigger != _currentWeapon.IsAutomatic)
			{
				fire = true;
			}
		}
		else if (_currentFinger != -1)
		{
			_currentFinger = -1;
		}
		else if (Input.mousePresent && !EventSystem.current.IsPointerOverGameObject())
		{
			rotation = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - (Vector2)_arm.transform.position;
			if ((_currentWeapon.IsAutomatic && Input.GetMouseButton(0)) || (!_currentWeapon.IsAutomatic && Input.GetMouseButtonDown(0)))
			{
				fire = true;
			}
		}
		
		if (rotation != null)
		{
			// Points within 100 units of the arm leave the torso unchanged. With offset 180, a
			// target straight to the right gives Repeat(360, 360) - 180 = -180, clamped to a
			// minimum of -50.
			if (((Vector2)rotation).magnitude > 100)
			{
				// The angle is shifted by the weapon offset, wrapped to -180..180 and clamped, so
				// aims either side of the horizontal turn the torso either way.
				_torso.rotation = Quaternion.Euler(0, 0, Mathf.Clamp(Mathf.Repeat(Mathf.Atan2(((Vector2)rotation).y, ((Vector2)rotation).x) * Mathf.Rad2Deg + _rotationOffset + 180, 360) - 180, _minAngle, _maxAngle));
			}
		}
		
		if (_canShoot && fire && _shootDelay <= 0 && _clip > 0)
		{	
			_shootDelay = _shootInterval;
			_clip--;
			
			GameObject bullet = Instantiate(_currentWeapon.BulletPrefab);
			bullet.transform.position = _bulletSpawn.position;
			
			Vector3 angles = _bulletSpawn.eulerAngles;
			
			if (_currentWeapon.Weapon != Weapons.Shotgun)
			{
				// Spread for non-shotgun weapons is up to ±10 degrees scaled by inaccuracy, so
				// Accuracy 80 gives up to ±2 degrees and 100 gives none.
				angles.x = Mathf.Repeat(angles.x + Random.Range(-1f, 1f) * (1f - _currentWeapon.Accuracy / 100f) * 10f, 360);
			}
			
			bullet.transform.eulerAngles = angles;
			
			if (Shoot != null)
			{
				Shoot(this, bullet);	
			}
			
			if (_clip == 0 && Reload != null)
			{
				_reloadSound.Play();
				Reload(this);
			}
		}
	}

	public void SetWeapon(PlayerWeapon weapon)
	{
		_currentWeapon = weapon;
		
		_shootDelay = 0;
		// FireRate is shots per second: 4 gives 0.25 seconds between shots.
		_shootInterval = 1f / weapon.FireRate;
		_clip = weapon.ClipSize;
		
		_rotationOffset = weapon.AngleOffset;
	}
	
	public bool CanShoot
	{
		get { return _canShoot; }
		set { _canShoot = value; }
	}
}
