/*
 * Shakes a static camera offset. Shake starts a coroutine that moves localPosition to a random
 * point within distance each frame for duration seconds, then recentres it.
 */
using UnityEngine;
using System.Collections;

public class ScreenShake : MonoBehaviour
{
	#region Unitys Functions

	void Start()
	{
		INSTANCE = this;
	}

	#endregion
	#region Public Functions

	public void Shake(float duration = 0.1f, float distance = 0.06f)
	{
		StartCoroutine(
			ShakeScreen(duration, distance));
	}

	#endregion
	#region Private Functions

	IEnumerator ShakeScreen(float duration, float distance)
	{
		float time = 0f;
		while (time < duration)
		{
			// Dropping z means the xy offset can be shorter than distance.
			Vector3 target = Random.onUnitSphere * distance;
			transform.localPosition = new Vector3(target.x, target.y, 0f);
			yield return new WaitForEndOfFrame();
			
			time += Time.deltaTime;
		}

		transform.localPosition = Vector2.zero;
	}
	
	#endregion
	#region Public Variables

	public static ScreenShake INSTANCE;
	
	#endregion
}
