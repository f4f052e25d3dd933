// Stand-in for the game's own types (global namespace): the player and its parts, cards and how a
// card is picked, the gun and its bullets, and the one prefab the plug-in loads. Only what the
// plug-in, the other stand-ins and the host call.
using System;
using System.Collections.Generic;
using System.Linq;
using UnboundLib.Cards;
using UnityEngine;

public class Player : MonoBehaviour
{
	public CharacterData data;

	private void Awake()
	{
		data = GetComponent<CharacterData>();
	}
}

public class CharacterData : MonoBehaviour
{
	public List<CardInfo> currentCards = new List<CardInfo>();
	public float maxHealth = 100;
	public float health = 100;
	public bool dead;
	public Vector3 aimDirection;
}

public class CharacterStatModifiers : MonoBehaviour
{
	public float health = 1;
	public float movementSpeed = 1;
}

public class Block : MonoBehaviour
{
	public Action<BlockTrigger.BlockTriggerType> BlockAction;
	public float cdAdd;

	// The player blocks, or a block of theirs is echoed.
	public void DoBlock(BlockTrigger.BlockTriggerType trigger)
	{
		BlockAction?.Invoke(trigger);
	}
}

public class BlockTrigger : MonoBehaviour
{
	public enum BlockTriggerType
	{
		Default,
		Echo
	}
}

public class Holding : MonoBehaviour
{
	public Holdable holdable;
}

public class Holdable : MonoBehaviour
{
}

public class GunAmmo : MonoBehaviour
{
}

public class HealthHandler : MonoBehaviour
{
}

public class Gravity : MonoBehaviour
{
}

public class CardInfo : MonoBehaviour
{
	public enum Rarity
	{
		Common
	}

	public string cardName;
	public string cardDescription;
	public Rarity rarity;
	public CardThemeColor.CardThemeColorType colorTheme;
	public CardInfoStat[] cardStats;
	public GameObject cardArt;
	public bool allowMultiple;
	public CardCategory[] categories = new CardCategory[0];
}

public class CardInfoStat
{
	public enum SimpleAmount
	{
		slightlyLower
	}

	public bool positive;
	public string stat;
	public string amount;
	public SimpleAmount simepleAmount;
}

public class CardThemeColor
{
	public enum CardThemeColorType
	{
		DestructiveRed,
		DefensiveBlue,
		MagicPink
	}
}

public class CardCategory : UnityEngine.Object
{
}

public class ApplyCardStats : MonoBehaviour
{
	// Picking this card: the player holds it, takes its multipliers, and the card's own OnAddCard runs.
	public void Pick(Player player)
	{
		var gun = player.GetComponent<Holding>().holdable.GetComponent<Gun>();
		var multipliers = GetComponent<CharacterStatModifiers>();
		player.data.currentCards.Add(GetComponent<CardInfo>());
		player.data.maxHealth *= multipliers.health;
		player.data.health *= multipliers.health;
		gun.damage *= GetComponent<Gun>().damage;
		GetComponent<CustomCard>()?.OnAddCard(player, gun, player.GetComponent<GunAmmo>(), player.data,
			player.GetComponent<HealthHandler>(), player.GetComponent<Gravity>(), player.GetComponent<Block>(),
			player.GetComponent<CharacterStatModifiers>());
	}
}

public class Gun : MonoBehaviour
{
	public float damage = 1;
	public float bulletDamageMultiplier = 1;
	public float damageAfterDistanceMultiplier = 1;
	public float dmgMOnBounce = 1;
	public float reloadTimeMultiplier = 1;
	public float recoilMuiltiplier = 1;
	public float multiplySpread = 1;
	public float projectileSize = 1;
	public float projectileSpeed = 1;
	public float projectielSimulatonSpeed = 1;
	public float reloadTime;
	public float reloadTimeAdd;
	public float timeBetweenBullets;
	public float damageAfterDistance;
	public float spread;
	public float destroyBulletAfter;
	public int ammo;
	public int bursts;
	public int numberOfProjectiles = 1;
	public bool spawnSkelletonSquare;
	public Color projectileColor;
	public ProjectileHit[] projectiles;
	public ObjectsToSpawn[] objectsToSpawn = new ObjectsToSpawn[0];

	// Fires one bullet: an object whose ProjectileHit carries the shot's damage, size and explosion.
	public void Attack(float charge)
	{
		var hit = new GameObject("Bullet", typeof(ProjectileHit)).GetComponent<ProjectileHit>();
		hit.damage = damage * bulletDamageMultiplier;
		hit.size = projectileSize;
		hit.explosion = objectsToSpawn.Select(spawn => spawn.effect?.GetComponent<Explosion>()).FirstOrDefault(explosion => explosion != null);
	}
}

public class ProjectileHit : MonoBehaviour
{
	public float damage;
	public float size;
	public Explosion explosion;
}

public class ObjectsToSpawn
{
	public GameObject effect;
	public GameObject AddToProjectile;
	public float normalOffset;
	public int numberOfSpawns;
	public float scaleFromDamage;
	public float scaleStackM;
	public bool scaleStacks;
}

public class StopRecursion : MonoBehaviour
{
}

public class Explosion : MonoBehaviour
{
	public float force;
	public float range;
}

public class RemoveAfterSeconds : MonoBehaviour
{
}

namespace UnityEngine
{
	// Unity serves the game's prefabs from its build; the only one loaded here is the explosive
	// bullet card's, whose gun spawns an explosion carrying RemoveAfterSeconds.
	public static class Resources
	{
		private static GameObject explosiveBullet;

		public static Object Load(string path)
		{
			if (path != "0 cards/Explosive bullet")
			{
				return null;
			}
			if (explosiveBullet == null)
			{
				var effect = new GameObject("Explosion", typeof(Explosion), typeof(RemoveAfterSeconds));
				effect.GetComponent<Explosion>().force = 1;
				effect.GetComponent<Explosion>().range = 1;
				explosiveBullet = new GameObject("Explosive bullet", typeof(Gun));
				explosiveBullet.GetComponent<Gun>().objectsToSpawn = new[] { new ObjectsToSpawn { effect = effect } };
			}
			return explosiveBullet;
		}
	}
}
