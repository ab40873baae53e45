/*
 * Plays an audio source when the watched Humanoid raises its Death event, which it subscribes to
 * once in Awake.
 */
using UnityEngine;

public class DeathSound : MonoBehaviour
{
	#region Unitys Functions

	void Awake()
	{
		_health.Death += Health_Death;
	}
	
	#endregion
	#region Events
	void Health_Death(Humanoid sender)
	{	
		_audio.Play();
	}
	#endregion
	#region Private Variables

	[SerializeField]
	AudioSource _audio;

	[SerializeField]
	Humanoid _health;
	
	#endregion
}
