using UnityEngine;
using Xunit;

[Collection("InProcess")]
public class PoolTests
{
	[Fact]
	public void PoolLendsGrowsAndCleansUpFreeObjectsByItsPercentages()
	{
		Engine.Reset();
		GameObject prefab = new GameObject("Thing");
		Engine.MakePrefab(prefab);
		GameObjectPool pool = new GameObjectPool(prefab, 4, null, 0.2f, 0.25f);
		Assert.Equal(4, pool.Count);

		GameObject[] taken = new GameObject[5];
		for (int i = 0; i < taken.Length; i++)
		{
			taken[i] = pool.GetFreeObject();
			Assert.True(taken[i].active);
		}
		Assert.Equal(5, pool.Count);
		Assert.Equal(5, pool.CountActive);

		// One free of five is under the 25 % that starts a clean-up.
		pool.ResetObject(taken[0]);
		Assert.False(taken[0].active);
		Assert.Equal(5, pool.Count);

		// Two free reach it; one is destroyed, so that 20 % of five stays free.
		pool.ResetObject(taken[1]);
		Assert.Equal(4, pool.Count);
		Assert.Equal(3, pool.CountActive);
		Assert.Same(taken[0], pool.GetFreeObject());
	}
}
