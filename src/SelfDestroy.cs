/*
 * Destroys the assigned GameObject, which need not be its own, when DestroySelf is called.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
	#region Public Functions
	public void DestroySelf()
	{
		Destroy(_target);
	}
	#endregion
	#region Private Variables

	[SerializeField]
	GameObject _target;
	
	#endregion
}
