/*
 * Runs a destroyParticles object through simulated time: it must survive 0.4 of its 0.5-second
 * limit and be gone by 0.6.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineLoopTests
{
	[Fact]
	public void DestroyParticlesRemovesItsObjectOnceItsTimeHasPassed()
	{
		Engine.Reset();
		GameObject sparks = new GameObject("Sparks");
		destroyParticles particles = sparks.AddComponent<destroyParticles>();
		particles.timeLimit = 0.5f;
		Engine.Run(0.4f);
		Assert.NotNull(GameObject.Find("Sparks"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Sparks"));
	}
}
