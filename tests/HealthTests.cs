using UnityEngine;
using Xunit;

public class HealthTests
{
	[Fact]
	public void AnEnemyDiesOnceItsHealthIsGoneAndIsDestroyedAfterItsFade()
	{
		Game.Start(1);
		Humanoid enemy = Object.Instantiate(Game.Field<WaveSpawnWave[]>(Game.Get<WaveSpawn>("WaveSpawn"), "_waves")[0].Enemies[0].Prefab).GetComponent<Humanoid>();
		int deaths = 0;
		enemy.Death += sender => deaths++;
		enemy.Damage(20f);
		Assert.Equal(10f, enemy.Health);
		enemy.Damage(50f);
		enemy.Damage(5f);
		Assert.Equal(1, deaths);
		Assert.Equal(0f, enemy.Health);
		Game.Do("wait 6");
		Assert.True(enemy == null);
	}
}
