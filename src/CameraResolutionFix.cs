/*
 * Sets this object's x on wake to 960 minus the camera's half-width in world units, which is its
 * aspect times its orthographic size.
 */
using UnityEngine;

public class CameraResolutionFix : MonoBehaviour
{
	#region Unitys Functions
	
	void Awake()
	{
		Vector3 position = transform.position;
		position.x = 960f - _camera.aspect * _camera.orthographicSize;
		transform.position = position;
	}
	#endregion
	#region Private Variables

	[SerializeField]
	Camera _camera;
	
	#endregion
}
