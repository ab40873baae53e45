/*
 * Copies a Humanoid's health fraction into a HealthBar's HealthUnit. It subscribes while enabled
 * and pushes the current value at once on enable.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class TextHealthIndicator : MonoBehaviour
{
	#region Private Events
	private void OnEnable()
	{
		_humanoid.Changed += Humanoid_Changed;
		Humanoid_Changed(_humanoid);
	}

	void Start()
	{
		_indicator.AdditionUnit = 0f;
	}

	private void OnDisable()
	{
		_humanoid.Changed -= Humanoid_Changed;
	}
	#endregion
	#region Functions
	void Humanoid_Changed(Humanoid sender)
	{
		_indicator.HealthUnit = sender.HealthNormal;
	}
	#endregion
	#region Private Variables

	[SerializeField]
	Humanoid _humanoid;

	[SerializeField]
	HealthBar _indicator;
	
	#endregion
}
