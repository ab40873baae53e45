/*
 * Passes damage on to a target Humanoid after multiplying it by a set scale.
 */
using UnityEngine;
public class DamageScalar : MonoBehaviour, IDamageble
{
	
	[SerializeField]
	Humanoid _target;
	
	[SerializeField]
	float _scale = 1f;
	public void Damage(float damage)
	{
		_target.Damage(damage * _scale);
	}
}
