/*
 * Swaps a sprite as a Humanoid's health falls past the thresholds in _indications, which are read
 * in order and so should descend. _currentIndex points at the next threshold to pass. Changed
 * moves it forward, and Revived moves it back while health is above that threshold.
 */
using UnityEngine;

public class HealthStates : MonoBehaviour
{
	#region Unitys Functions
	private void OnEnable()
	{
		_health.Revived += Health_Revived;
		_health.Changed += Health_Changed;
	}

	private void OnDisable()
	{
		_health.Revived -= Health_Revived;
		_health.Changed -= Health_Changed;
	}
	void Start()
	{
		if (_indications.Length > 0)
			_currentIndex = 0;

		// Runs once at start so the sprite matches the starting health.
		Health_Changed(_health);
	}
	
	#endregion
	#region Events
	void Health_Revived(Humanoid sender)
	{
		while (_currentIndex > 0)
		{
			if (sender.Health > _indications[_currentIndex].Health)
				_currentIndex--;
			else
				break;
		}

		_renderer.sprite = _indications[_currentIndex].SpriteIndication;
	}

	void Health_Changed(Humanoid sender)
	{
		if (sender.Health <= _indications[_currentIndex].Health)
		{
			_renderer.sprite = _indications[_currentIndex].SpriteIndication;
			// Once the last threshold is reached, it stays current.
			if (_currentIndex < _indications.Length - 1)
				_currentIndex++;
		}
	}
	#endregion
	#region Private Variables

	[SerializeField]
	Humanoid _health;

	[SerializeField]
	SpriteRenderer _renderer;

	[SerializeField]
	HealthSpriteIndication[] _indications;

	int _currentIndex = -1;
	
	#endregion
}

[System.Serializable]
public class HealthSpriteIndication
{
	public float Health;
	public Sprite SpriteIndication;
}
