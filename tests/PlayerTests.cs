using Spine.Unity;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static float Turn()
	{
		float z = Program.Find("Torso").transform.eulerAngles.z;
		return z > 180f ? z - 360f : z;
	}

	[Fact]
	public void AimsJustAboveAndBelowTheArmTurnTheTorsoEitherWayWithinItsLimits()
	{
		Game.Start(1);
		Game.Do("wait 4.2", "mouse 300 480", "wait 0.1");
		float above = Turn();
		Game.Do("mouse 300 400", "wait 0.1");
		float below = Turn();
		Game.Do("mouse 300 1080", "wait 0.1");
		Assert.InRange(above, -10f, -0.5f);
		Assert.InRange(below, 0.5f, 10f);
		Assert.InRange(Turn(), -50f, -20f);
	}
}
