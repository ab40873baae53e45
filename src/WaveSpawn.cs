/*
 * Spawns enemies in waves. NextWave moves to the next index and resets the count. Update then
 * spawns up to MaxSimultSpawning enemies after each random delay, at random points in the box
 * between _minPos and _maxPos, until TotalSpawns is reached. Each Humanoid is tracked until its
 * Death event, which adds a soul and keeps the body for ClearBodies. WaveFinished fires once the
 * wave has spawned in full and no tracked enemy is left. An index of -1 means no wave has started
 * and counts as done.
 */
using UnityEngine;
using System.Collections.Generic;
using UI = UnityEngine.UI;

public class WaveSpawn : MonoBehaviour
{
	#region Unitys Functions
	
	void Awake()
	{
		_spawnedEnemies = new List<Humanoid>();
		_deadEnemies = new List<GameObject>();
	}

	void Update()
	{
		if (IsWaveDone)
			return;

		WaveSpawnWave info = _waves[_currentWaveIndex];

		if (_spawnDelay >= 0f)
			_spawnDelay -= Time.deltaTime;

		if (_spawnDelay <= 0f)
		{
			// Adding to the delay rather than setting it keeps any overshoot, so a long frame
			// shortens the next wait.
			_spawnDelay += Random.Range(info.MinDelay, info.MaxDelay);

			// Limits the batch to what is left: with TotalSpawns 10, 8 already spawned and a
			// maximum of 3, only 2 spawn.
			int spawnCount = Mathf.Min(info.MaxSimultSpawning, info.TotalSpawns - _totalSpawned);
			_totalSpawned += spawnCount;

			for (int i = 0; i < spawnCount; i++)
				SpawnEnemy();
		}
	}
	#endregion
	#region Private Functions

	void SpawnEnemy()
	{
		WaveSpawnWave info = _waves[_currentWaveIndex];

		Vector3 position = new Vector3(
			Random.Range(_minPos.position.x, _maxPos.position.x),
			Random.Range(_minPos.position.y, _maxPos.position.y));
		// Copies y into z so depth follows vertical position.
		position.z = position.y;

		// Walks the chances cumulatively: with 0.3 and 0.7, a roll of 0.5 misses the first, falls
		// to 0.2, and picks the second.
		float chance = Random.value;
		GameObject prefab = null;
		foreach (SpawnChance spawnChance in info.Enemies)
		{
			if (chance <= spawnChance.Chance)
			{
				prefab = spawnChance.Prefab;
				break;
			}
			
			chance -= spawnChance.Chance;
		}

		if (prefab == null) {
			Debug.Log("Could not spawn enemy because there is some not filled in!");
			return;
		}

		GameObject instance = Instantiate(prefab);
		instance.transform.position = position;
		Humanoid hum = instance.GetComponent<Humanoid>();
		hum.Death += Enemy_Death;
		_spawnedEnemies.Add(hum);
	}

	void Enemy_Death(Humanoid sender) {
		sender.Death -= Enemy_Death;
		_spawnedEnemies.Remove(sender);
		_deadEnemies.Add(sender.gameObject);
		ScoreManager.CURRENT.Souls++;

		if (_spawnedEnemies.Count == 0 &&
			IsWaveDone &&
			WaveFinished != null)
			WaveFinished(this);
	}

	#endregion
	#region Public Functions

	public void NextWave()
	{
		if (!IsWaveDone)
			return;
		// Clamped, so after the last wave the last one repeats.
		_currentWaveIndex = Mathf.Clamp(_currentWaveIndex + 1, 0, _waves.Length - 1);
		_totalSpawned = 0;
		
		_indicator.text = (_currentWaveIndex + 1).ToString();
	}
	
	public void ClearBodies()
	{
		foreach (GameObject body in _deadEnemies)
			Destroy(body);

		_deadEnemies.Clear();
	}
	
	public void Reset()
	{
		_currentWaveIndex = -1;
		_totalSpawned = 0;
		_spawnDelay = 0f;
		
		foreach (Humanoid enemy in _spawnedEnemies)
			enemy.Death -= Enemy_Death;

		_spawnedEnemies.Clear();
	}

	#endregion
	#region Public Variables

	public bool IsWaveDone
	{
		get
		{
			return _currentWaveIndex == -1 ||
				_totalSpawned >= _waves[_currentWaveIndex].TotalSpawns;
		}
	}

	public int CurrentWave
	{
		get
		{
			return _currentWaveIndex;
		}
	}
	#endregion

	#region Events
	public event WaveSpawnEvent WaveFinished;

	public delegate void WaveSpawnEvent(WaveSpawn spawn);
	#endregion
	#region Private Variables

	[SerializeField]
	WaveSpawnWave[] _waves;

	[SerializeField]
	Transform _minPos;

	[SerializeField]
	Transform _maxPos;

	[SerializeField]
	int _currentWaveIndex = -1;

	[SerializeField]
	UI.Text _indicator;

	List<Humanoid> _spawnedEnemies;
	List<GameObject> _deadEnemies;

	int _totalSpawned;
	float _spawnDelay;
	
	#endregion
}

[System.Serializable]
public class WaveSpawnWave
{
	public float MinDelay;
	public float MaxDelay;
	public int MaxSimultSpawning;
	public int TotalSpawns;
	public SpawnChance[] Enemies;
}

[System.Serializable]
public class SpawnChance
{
	public float Chance;
	public GameObject Prefab;
}
