/*
 * Checks that a cube turns at a constant rate. Two half-second frames must add the same angle on
 * each axis, and each angle must stay within that axis's maximum speed per second, in either
 * direction.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CubeTests
{
	[Fact]
	public void CubeTurnsSteadilyWithinItsMaximumSpeeds()
	{
		Engine.Clear();
		CubeController cube = new GameObject("Cube").AddComponent<CubeController>();
		cube.maxRotationSpeedX = 10f;
		cube.maxRotationSpeedY = 20f;
		cube.maxRotationSpeedZ = 30f;

		Engine.Step(0.5f);
		Vector3 firstHalfSecond = cube.transform.eulerAngles;
		Engine.Step(0.5f);
		Vector3 secondHalfSecond = cube.transform.eulerAngles - firstHalfSecond;

		Assert.Equal(firstHalfSecond.x, secondHalfSecond.x, 3);
		Assert.Equal(firstHalfSecond.y, secondHalfSecond.y, 3);
		Assert.Equal(firstHalfSecond.z, secondHalfSecond.z, 3);
		Assert.InRange(firstHalfSecond.x, -5f, 5f);
		Assert.InRange(firstHalfSecond.y, -10f, 10f);
		Assert.InRange(firstHalfSecond.z, -15f, 15f);
		// Zero on all three axes would pass the range checks, so this requires some turning.
		Assert.NotEqual(0f, firstHalfSecond.x + firstHalfSecond.y + firstHalfSecond.z);
	}
}
