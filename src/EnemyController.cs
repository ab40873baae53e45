/*
 * Drives one enemy. It walks, stops when its trigger meets a Humanoid, and attacks it on a timer
 * in Update, shaking the screen with each hit. When that target dies, the enemy heads for the
 * player if the player is alive and walks again. On its own death it plays the death animation and
 * removes its physics. It then fades the skeleton to black and then to transparent before
 * destroying the Humanoid's object.
 */
using UnityEngine;
using System.Collections;
using Spine;
using Spine.Unity;

public class EnemyController : MonoBehaviour
{
	#region Unitys Functions

	void Awake()
	{
		// Starts moving along +x. Update sends it toward the player after each kill.
		_rigid.velocity = Vector3.right * _speed;
	}

	private void OnEnable()
	{
		_health.Death += Health_Death;
		Walk();
	}

	private void OnDisable()
	{
		_health.Death -= Health_Death;
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (!_health.IsAlive)
			return;

		Humanoid target = collider.GetComponent<Humanoid>();
		// Further triggers are ignored until Update clears _target.
		if (target != null && _target == null)
		{
			// The first hit waits _attackStartDelay, 1.2 s by default, and later hits wait
			// _attackInterval, 1.5 s by default.
			_attackDelay = _attackStartDelay;
			_rigid.velocity = Vector2.zero;
			_target = target;
			
			Attack();
		}
	}

	void Update()
	{
		if (_rigid != null && _target != null)
		{
			if (!_target.IsAlive) {
				if (GameManager.CURRENT.Player != null &&
					GameManager.CURRENT.Player.IsAlive) {
					_rigid.velocity = (GameManager.CURRENT.Player.transform.position - transform.position).normalized * _speed;
					Walk();
				}
				_target = null;
				return;
			}
		
			_attackDelay -= Time.deltaTime;
			if (_attackDelay <= 0f)
			{
				_attackDelay = _attackInterval;

				_target.Damage(_damage);
				ScreenShake.INSTANCE.Shake(0.1f, _shakeAmount);
			}
		}
	}

	#endregion
	#region Events

	void Health_Death(Humanoid sender)
	{
		Death();
		// Unity defers destruction to the end of the frame, so _rigid can still be used on the
		// next line to reach its child colliders.
		Destroy(_rigid);
		foreach (Collider2D collider in _rigid.GetComponentsInChildren<Collider2D>())
			Destroy(collider);

		StartCoroutine(Fadeout());
	}
	
	#endregion
	#region Private Functions
	
	void Walk() {
		_animation.timeScale = 1f;
		_animation.loop = true;
		_animation.AnimationName = "walk";
	}

	void Attack()
	{
		_animation.timeScale = 1f;
		_animation.loop = true;
		_animation.AnimationName = "attack";
	}
	
	void Death()
	{
		_animation.timeScale = 1f;
		_animation.loop = false;
		_animation.AnimationName = "death";
	}

	IEnumerator Fadeout()
	{
		yield return new WaitForSeconds(1f);
		Color color = _animation.Skeleton.GetColor();
		while (color.grayscale > 0f)
		{
			yield return new WaitForEndOfFrame();
			// Lowers r, g and b together by the elapsed time, so a white skeleton turns black in
			// about one second.
			color.r = color.g = color.b = Mathf.Max(0f, color.r - Time.deltaTime);
			_animation.Skeleton.SetColor(color);
		}

		yield return new WaitForSeconds(1f);
		
		while (color.a > 0f)
		{
			yield return new WaitForEndOfFrame();
			color.a = Mathf.Max(0f, color.a - Time.deltaTime);
			_animation.Skeleton.SetColor(color);
		}

		Destroy(this);
		Destroy(_health.gameObject);
	}

	#endregion
	#region Private Variables

	[SerializeField] SkeletonAnimation _animation;
	[SerializeField] Humanoid _health;
	[SerializeField] Rigidbody2D _rigid;

	[SerializeField] float _speed = 10f;
	[SerializeField] float _damage = 20f;
	[SerializeField] float _attackInterval = 1.5f;
	[SerializeField] float _attackStartDelay = 1.2f;
	[SerializeField] float _shakeAmount = 3f;

	Humanoid _target;
	float _attackDelay;
	
	#endregion
}
