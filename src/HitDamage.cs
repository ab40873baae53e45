/*
 * Damages any IDamageble it enters by trigger. It can then stick to the target, spawn a hit effect
 * at the raycast contact point, and remove _removePart. It also removes that part once it goes off
 * screen.
 */
using UnityEngine;

public class HitDamage : MonoBehaviour
{
	#region Unitys Functions

	void OnTriggerEnter2D(Collider2D collider)
	{
		IDamageble target = collider.GetComponent<IDamageble>();
		if (target != null)
		{
			target.Damage(_damage);
			
			if (_stick) {
				transform.parent = collider.transform;
				Destroy(_removePart);
				Destroy(this);
			}
			
			if (_hitEffect != null)
			{
				// Casts 210 units starting 200 units behind this object along forward, so the ray
				// reaches 10 units past it.
				RaycastHit2D hit = Physics2D.Raycast(transform.position - transform.forward * 200f, transform.forward, 210f);
				if (hit.transform != null)
				{
					Vector3 position = hit.point;
					// Places the effect one unit lower in z than the struck collider.
					position.z = collider.transform.position.z - 1f;

					GameObject effect = Instantiate(_hitEffect);
					effect.transform.position = position;
					effect.transform.rotation = transform.rotation;

					if (_parentHitEffect)
						effect.transform.SetParent(collider.transform.parent);
				}
			}

			if (_autoRemove)
				Destroy(_removePart);
		}
	}
	
	void OnBecameInvisible()
	{
		Destroy(_removePart);
	}
	
	#endregion
	#region Public Variables

	public float Damage
	{
		get
		{
			return _damage;
		}
	}
	#endregion 
	#region Private Variables

	[SerializeField]
	GameObject _removePart;

	[SerializeField]
	bool _stick;

	[SerializeField]
	GameObject _hitEffect;

	[SerializeField]
	float _damage = 10f;

	[SerializeField]
	bool _autoRemove = true;

	[SerializeField]
	bool _parentHitEffect = true;
	
	#endregion
}
