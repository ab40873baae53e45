using UnityEngine;

/// <summary>
/// Holds the scene's player, barricade and spawner, and opens the shop once a wave is finished.
/// </summary>
public class GameManager : MonoBehaviour
{
	#region Unitys Functions

	void Awake()
	{
		CURRENT = this;
		_enemySpawn.WaveFinished += EnemySpawn_WaveFinished;
	}

	#endregion
	#region Events

	void EnemySpawn_WaveFinished(WaveSpawn spawn)
	{
		MenuController.CURRENT.LoadMenu("SoulSpend");
	}

	#endregion
	#region Public Variables

	public static GameManager CURRENT;

	public Humanoid Player
	{
		get
		{
			return _player;
		}
	}

	public Humanoid Barricade
	{
		get
		{
			return _barricade;
		}
	}

	public WaveSpawn EnemySpawn
	{
		get
		{
			return _enemySpawn;
		}
	}

	public bool IsPaused
	{
		get
		{
			return _isPaused;
		}
		set
		{
			_isPaused = value;
		}
	}
	#endregion
	#region Private Variables

	[SerializeField]
	Humanoid _player;

	[SerializeField]
	Humanoid _barricade;

	[SerializeField]
	WaveSpawn _enemySpawn;

	// Paused until the GUI's first countdown ends.
	bool _isPaused = true;

	#endregion
}
