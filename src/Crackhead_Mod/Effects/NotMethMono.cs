/*
 * Gives a player 66% more movement speed. On every block that is not an echo, it fires one slow,
 * small explosive bullet from the block position along the aim direction. Each such block builds a
 * fresh NotMethGun and SpawnBulletsEffect on the player, and the spawner fires once and then
 * removes itself.
 */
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
			characterStatModifiersModifier.movementSpeed_mult = 1.66f;
			block.BlockAction += OnBlock;
			// Gives the reversible effect Int32.MaxValue lives to last.
			SetLivesToEffect(Int32.MaxValue);
		}
		private void OnBlock(BlockTrigger.BlockTriggerType trigger)
		{
			if (trigger != BlockTrigger.BlockTriggerType.Echo)
			{
				Gun playerGun = player.GetComponent<Holding>().holdable.GetComponent<Gun>();
				// A new NotMethGun and a new spawner are added on every qualifying block, and
				// SetNumBullets(1) makes that spawner attack only once.
				Gun notMethGun = player.gameObject.AddComponent<NotMethCard.NotMethGun>();
				SpawnBulletsEffect component = (SpawnBulletsEffect)player.gameObject.AddComponent(typeof (SpawnBulletsEffect));
				component.SetDirection(player.data.aimDirection);
				component.SetPosition(block.transform.position);
				component.SetNumBullets(1);
				// CopyGunStats runs first, so the assignments below replace the copied damage,
				// reload time, speed, size, color, spread and spawn list.
				SpawnBulletsEffect.CopyGunStats(playerGun, notMethGun);

				GameObject explosiveBulletCard =
					(GameObject)Resources.Load("0 cards/Explosive bullet");
				var explosionEffect = explosiveBulletCard.GetComponent<Gun>().objectsToSpawn[0].effect;
				var explosionTemplate = UnityEngine.Object.Instantiate(explosionEffect);
				// The explosion copy is moved far from the origin and hidden, since it serves only
				// as the template that the bullets spawn.
				explosionTemplate.transform.position = new Vector3(1000, 0f, 0f);
				explosionTemplate.hideFlags = HideFlags.HideAndDontSave;
				explosionTemplate.name = "notmethboom";

				UnityEngine.Object.DestroyImmediate(explosionTemplate.GetComponent<RemoveAfterSeconds>());

				var explosion = explosionTemplate.GetComponent<Explosion>();
				explosion.force = 10f;
				explosion.range = 9f;

				notMethGun.damage = 5;
				notMethGun.reloadTime = float.MaxValue;
				notMethGun.ammo = 1;
				notMethGun.projectileSpeed = 0.5f;
				notMethGun.projectielSimulatonSpeed = 0.5f;
				notMethGun.projectileSize = 0.1f;
				notMethGun.projectileColor = Color.white;
				notMethGun.spread = 0;
				notMethGun.multiplySpread= 0;
				notMethGun.damageAfterDistanceMultiplier = 1f;
				notMethGun.objectsToSpawn = new ObjectsToSpawn[] {
					new ObjectsToSpawn()
					{
						effect = explosionTemplate,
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
				component.SetGun(notMethGun);
			}
		}

		public override void OnOnDestroy()
		{
			block.BlockAction -= OnBlock;
		}
	}
}
