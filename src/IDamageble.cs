/// <summary>
/// Anything that can take damage from a hit.
/// </summary>
public interface IDamageble
{
	void Damage(float damage);
}
