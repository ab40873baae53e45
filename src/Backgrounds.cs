using UnityEngine;

public class Backgrounds : MonoBehaviour
{
	#region Unitys Functions

	void Start()
	{
		_waves.WaveFinished += _waves_WaveFinished;

		ChangeBackground();
	}

	void _waves_WaveFinished(WaveSpawn spawn)
	{
		// Moves on once the finished wave reaches the current background's last wave; the switch
		// waits 5 seconds. The last background stays.
		if (_currentBackground < _backgrounds.Length - 1 &&
			spawn.CurrentWave >= _backgrounds[_currentBackground].EndWaveNumber) {
			_currentBackground++;
			Invoke("ChangeBackground", 5f);
		}
	}

	#endregion
	#region Private Functions

	void ChangeBackground() {
		// Exactly one background is shown, the one at the current index.
		for (int i = 0; i < _backgrounds.Length; i++)
			_backgrounds[i].Background.SetActive(i == _currentBackground);
	}
	
	#endregion
	#region Private Variables

	[SerializeField]
	BGWaveLink[] _backgrounds;

	[SerializeField]
	WaveSpawn _waves;

	int _currentBackground;
	
	#endregion
}

[System.Serializable]
public class BGWaveLink
{
	public GameObject Background;
	public int EndWaveNumber;
}
