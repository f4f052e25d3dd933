using System;
using System.Reflection.Emit;

using Crackhead_Mod.Effects;
using UnityEngine;
using UnboundLib.Cards;
using ModdingUtils.MonoBehaviours;
using Crackhead_Mod.Cards;

namespace Crackhead_Mod.Effects
{
	[DisallowMultipleComponent]
	internal class NotMethMono : ReversibleEffect
	{
		public override void OnStart()
		{
			// 1.66 multiplies movement speed by the effect; ReversibleEffect is meant to undo it
			// when removed.
			characterStatModifiersModifier.movementSpeed_mult = 1.66f;
			block.BlockAction += OnBlock;
			// The largest lives count keeps this effect active across every life in a game.
			SetLivesToEffect(Int32.MaxValue);
		}
		private void OnBlock(BlockTrigger.BlockTriggerType trigger)
		{
			// Echo blocks are skipped so that echoed blocks do not each spawn another shot.
			if (trigger != BlockTrigger.BlockTriggerType.Echo)
			{
				Gun projectile = player.GetComponent<Holding>().holdable.GetComponent<Gun>();
				// Each non-echo block adds another gun and spawner component to the player.
				Gun fakeladGun = player.gameObject.AddComponent<NotMethCard.NotMethGun>();
				SpawnBulletsEffect component = (SpawnBulletsEffect)player.gameObject.AddComponent(typeof (SpawnBulletsEffect));
				component.SetDirection(player.data.aimDirection);
				component.SetPosition(block.transform.position);
				component.SetNumBullets(1);
				SpawnBulletsEffect.CopyGunStats(projectile, fakeladGun);

				GameObject phantasmExplode =
					(GameObject)Resources.Load("0 cards/Explosive bullet");
				var exampleProjectile = phantasmExplode.GetComponent<Gun>().objectsToSpawn[0].effect;
				var exampleProjectileInstance = UnityEngine.Object.Instantiate(exampleProjectile);
				// The template explosion is placed far off-screen and hidden so that it does not
				// show or act in the scene.
				exampleProjectileInstance.transform.position = new Vector3(1000, 0f, 0f);
				exampleProjectileInstance.hideFlags = HideFlags.HideAndDontSave;
				exampleProjectileInstance.name = "notmethboom";

				// RemoveAfterSeconds is removed so the template stays alive while new bullets
				// still refer to it.
				UnityEngine.Object.DestroyImmediate(exampleProjectileInstance.GetComponent<RemoveAfterSeconds>());

				var exampleExplosion = exampleProjectileInstance.GetComponent<Explosion>();
				exampleExplosion.force = 10f;
				exampleExplosion.range = 9f;

				fakeladGun.damage = 5;
				// A reload time this large means the spawned gun never reloads after its single
				// round.
				fakeladGun.reloadTime = float.MaxValue;
				fakeladGun.ammo = 1;
				fakeladGun.projectileSpeed = 0.5f;
				fakeladGun.projectielSimulatonSpeed = 0.5f;
				fakeladGun.projectileSize = 0.1f;
				fakeladGun.projectileColor = Color.white;
				fakeladGun.spread = 0;
				fakeladGun.multiplySpread= 0;
				fakeladGun.damageAfterDistanceMultiplier = 1f;
				fakeladGun.objectsToSpawn = new ObjectsToSpawn[] {
					new ObjectsToSpawn()
					{
						effect = exampleProjectileInstance,
						normalOffset = 0.1f,
						numberOfSpawns = 1,
						scaleFromDamage = 0.5f,
						scaleStackM = 0.7f,
						scaleStacks = true,
					},
					new ObjectsToSpawn()
					{
						scaleFromDamage = 0f
					}
				};
				component.SetGun(fakeladGun);
			}
		}

		public override void OnOnDestroy()
		{
			// The block handler is unhooked so a destroyed effect stops spawning shots on later
			// blocks.
			block.BlockAction -= OnBlock;
		}
	}
}
