/*
 * Moves each bullet under this object's parent, keeping its world pose. Then destroys this object
 * after its sound clip's length, or without delay if there is no clip.
 */
using UnityEngine;

public class BulletController : MonoBehaviour
{
	[SerializeField] private Transform[] _bullets;
	
	private void Start()
	{
		foreach (Transform bullet in _bullets)
		{
			bullet.SetParent(transform.parent, true);
		}
		
		float timeOut = 0;
		AudioSource aus = GetComponent<AudioSource>();
		
		if (aus != null && aus.clip != null)
		{
			timeOut = aus.clip.length;
		}
		
		Destroy(gameObject, timeOut);
	}
}
