/*
 * Keeps health between 0 and the maximum, starting full in Awake, and raises Changed after each
 * update. Dropping to zero raises Death and, if set, destroys the object. Rising above zero while
 * dead raises Revived. Damage is ignored while dead, but Heal and SetHealth still apply, and that
 * is the only way back to life.
 */
using UnityEngine;

public class Humanoid : MonoBehaviour, IDamageble
{
	#region Unitys Functions
	
	void Awake()
	{
		_health = _maxHealth;
	}
	
	#endregion
	#region Public Functions

	public void Damage(float amount)
	{
		if (_isDeath)
			return;

		SetHealth(_health - amount);
	}

	public void Heal(float amount)
	{
		SetHealth(_health + amount);
	}

	public void SetHealth(float health)
	{
		// The check runs before clamping. Heal(10) at 100 of 100 asks for 110, passes the check,
		// clamps back to 100, and still raises Changed.
		if (health == _health)
			return;

		_health = Mathf.Clamp(health, 0f, _maxHealth);
		OnHealthChange();
	}
	#endregion
	#region Functions

	void OnHealthChange()
	{
		if (Changed != null)
			Changed(this);
		
		if (_isDeath && _health > 0f)
		{
			_isDeath = false;
			if (Revived != null)
				Revived(this);
		}
		else if (!_isDeath && _health <= 0f)
		{
			_isDeath = true;
			if (Death != null)
				Death(this);
			
			if (_autoDestroyOnDeath)
				Destroy(gameObject);
		}
	}
	#endregion
	#region Public Variables

	public float Health
	{
		get
		{
			return _health;
		}
	}

	public float MaxHealth
	{
		get
		{
			return _maxHealth;
		}
	}

	public float HealthNormal
	{
		get
		{
			return _health / _maxHealth;
		}
	}

	public bool IsAlive
	{
		get
		{
			return !_isDeath;
		}
	}
	#endregion

	#region Events
	public event HumanoidEvent Changed;
	public event HumanoidEvent Death;
	public event HumanoidEvent Revived;

	public delegate void HumanoidEvent(Humanoid sender);
	#endregion
	#region Private Variables

	[SerializeField]
	float _health;

	[SerializeField]
	float _maxHealth = 100f;

	bool _isDeath;

	[SerializeField]
	bool _autoDestroyOnDeath = true;

	#endregion
}
