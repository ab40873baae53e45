/*
 * Holds only a serialized speed value and defines no behaviour.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
	#region Private Variables

	[SerializeField]
	float _speed = 10f;
	
	#endregion
}
