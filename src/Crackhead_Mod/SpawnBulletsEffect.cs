/*
 * Fires a gun once per frame from a component on the player until a set number of attacks is
 * reached, then removes itself. SetGun must be called before the first Update, because Update
 * calls gun.Attack without a null check. CopyGunStats fills a target gun from a source gun's
 * firing stats.
 */
using UnityEngine;
using Random = UnityEngine.Random;

namespace Crackhead_Mod
{
	public class SpawnBulletsEffect : MonoBehaviour
	{
		/// <summary>
		/// Each spawner has its own limit, so SetNumBullets on one spawner leaves the others alone.
		/// </summary>
		private int bulletLimit = 45;
		private Gun gun;
		private bool isInitialised = false;
		private Vector3 origin;
		private Vector3 direction;

		private int bulletCount = 1;
		private void Update()
		{
			direction = Quaternion.Euler(0f, 0f, 15) * direction.normalized;
			origin += new Vector3(1, 0, 0);

			gun.Attack(10f);

			// Each frame shrinks the projectiles by 1%, never below a size of 0.1.
			gun.projectileSize = gun.projectileSize * 0.99f;
			if (gun.projectileSize < 0.1f)
				gun.projectileSize = 0.1f;

			// bulletCount starts at 1 and rises after each attack, so the limit equals the number
			// of attacks. With the default 45 the spawner fires 45 times; with 1 it fires once,
			// and then Destroy(this) removes only this component.
			bulletCount++;
			if (bulletCount > bulletLimit)
				Destroy(this);
		}

		public void SetPosition(Vector3 position)
		{
			origin = position;
		}

		public void SetGun(Gun g)
		{
			gun = g;
		}

		public void SetDirection(Vector3 d)
		{
			direction = d;
		}
		
		public void SetNumBullets(int num)
		{
			bulletLimit = num;
		}

		public static void CopyGunStats(Gun src, Gun dst)
		{
			dst.damage = src.damage;
			dst.projectiles = new ProjectileHit[] { new ProjectileHit() };
			dst.projectileColor = Color.black;
			// The shared StopRecursion object is attached to each copied bullet so that its hits do
			// not cause more spawning.
			dst.objectsToSpawn = new ObjectsToSpawn[] { PreventRecursion.stopRecursionObjectToSpawn };
			dst.bursts = src.bursts;
			dst.timeBetweenBullets = src.timeBetweenBullets;
			dst.reloadTimeAdd = src.reloadTimeAdd;
			dst.reloadTime = src.reloadTime;
			dst.reloadTimeMultiplier = src.reloadTimeMultiplier;
			dst.damageAfterDistanceMultiplier = src.damageAfterDistanceMultiplier;
			dst.dmgMOnBounce = src.dmgMOnBounce;
			dst.projectileSize = src.projectileSize;
			dst.projectileSpeed = src.projectileSpeed;
			dst.damageAfterDistance = src.damageAfterDistance;
			dst.numberOfProjectiles = src.numberOfProjectiles;
			dst.recoilMuiltiplier = src.recoilMuiltiplier;
			dst.multiplySpread = src.multiplySpread;
			dst.spread = src.spread;
			dst.destroyBulletAfter = src.destroyBulletAfter;
			dst.bulletDamageMultiplier = src.bulletDamageMultiplier;
			dst.spawnSkelletonSquare = src.spawnSkelletonSquare;
		}
	}
}
