// The bullet spawner that NotMethMono adds on a block, and the stop-recursion object it gives the
// guns it copies.
using System;
using System.Linq;
using Crackhead_Mod;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SpawnBulletsTests
{
	/// <summary>
	/// Builds a spawner wired to a fresh gun, whose projectileSize becomes the size of the first
	/// shot.
	/// </summary>
	private static SpawnBulletsEffect Spawner(float projectileSize)
	{
		var gun = new GameObject("Gun", typeof(Gun)).GetComponent<Gun>();
		gun.projectileSize = projectileSize;
		var spawner = new GameObject("Spawner", typeof(SpawnBulletsEffect)).GetComponent<SpawnBulletsEffect>();
		spawner.SetGun(gun);
		return spawner;
	}

	[Fact]
	public void EachSpawnerFiresOnceAFrameWithShrinkingShotsUntilItsOwnLimit()
	{
		var volley = Spawner(1);
		var single = Spawner(0.1f);
		single.SetNumBullets(1);
		var before = Object.FindObjectsOfType<ProjectileHit>();
		// Sixty frames lets both spawners reach their limits, so the counts below are final.
		Host.RunSeconds(60 * Engine.FrameTime);
		var sizes = Object.FindObjectsOfType<ProjectileHit>().Except(before).Select(bullet => bullet.size).ToList();
		// 45 shots from the volley spawner plus the one from the single spawner.
		Assert.Equal(46, sizes.Count);
		Assert.Equal(1, sizes.Count(size => size == 0.1f));
		// Sizes fall by 0.99 a shot from 1, so the 45th and smallest is 0.99^44, checked to four
		// decimal places.
		Assert.Equal(Math.Pow(0.99, 44), sizes.Where(size => size != 0.1f).Min(), 4);
		// Unity's bool conversion gives false once a spawner has destroyed itself.
		Assert.False(volley);
		Assert.False(single);
	}

	[Fact]
	public void CopiedGunsShareOneStopRecursionObjectWhoseCopiesGoWhenUnparented()
	{
		var source = new GameObject("Source", typeof(Gun)).GetComponent<Gun>();
		source.damage = 3;
		var guns = new[] { new Gun(), new Gun() };
		foreach (var gun in guns)
		{
			SpawnBulletsEffect.CopyGunStats(source, gun);
		}
		Assert.Equal(3, guns[1].damage);
		// Both guns point at one stop-recursion object rather than one each.
		var stopRecursion = guns[0].objectsToSpawn[0].AddToProjectile;
		Assert.Same(stopRecursion, guns[1].objectsToSpawn[0].AddToProjectile);
		Engine.RunFrame();
		// The clone has no parent, so the next frame removes it while the original survives.
		var copy = Object.Instantiate(stopRecursion);
		Engine.RunFrame();
		Assert.True(stopRecursion);
		Assert.False(copy);
	}
}
