using UnboundLib;

using ClassesManagerReborn.Util;
using Crackhead_Mod.Effects;
using UnityEngine;
using UnboundLib.Cards;
using ModdingUtils.MonoBehaviours;


namespace Crackhead_Mod.Cards
{
	internal class NotMethCard : CustomCard
	{
		internal static CardInfo Card;
		
		protected override string GetTitle()
		{
			return "This. is not Meth";
		}

		protected override string GetDescription()
		{
			return "Got a little \"Kick\" to it";
		}

		public override void SetupCard(CardInfo cardInfo, Gun gun, ApplyCardStats cardStats,
			CharacterStatModifiers statModifiers)
		{
			// Add ClassNameMono with the class name so that it can identify that it works best with Crackhead
			gameObject.GetOrAddComponent<ClassNameMono>().className = CrackheadClass.name;
			
			// Don't allow this card to be pickup multiple times because it already explodes a crap ton
			cardInfo.allowMultiple = false;
		}

		public override void OnAddCard(Player player, Gun gun, GunAmmo gunAmmo, CharacterData data, HealthHandler health, Gravity gravity, Block block, CharacterStatModifiers characterStats)
		{
			// Add the blocking cooldown
			block.cdAdd += 3f;

			// Add the NotMethMono which will fire the NotMethGun which just add explosions to bullets
			player.gameObject.GetOrAddComponent<NotMethMono>();
		}

		public override void OnRemoveCard()
		{
		}

		protected override GameObject GetCardArt()
		{
			return null;
		}

		protected override CardInfo.Rarity GetRarity()
		{
			return CardInfo.Rarity.Common;
		}

		protected override CardInfoStat[] GetStats()
		{
			return new[]
			{
				new CardInfoStat
				{
					positive = true,
					stat = "Kaboom.",
					amount = "Kaboom?"
				},
				new CardInfoStat
				{
					positive = false,
					stat = "Block Cooldown",
					amount = "+3s"
				}
			};
		}

		protected override CardThemeColor.CardThemeColorType GetTheme()
		{
			return CardThemeColor.CardThemeColorType.DestructiveRed;
		}

		public override string GetModName()
		{
			return Crackhead.Crackhead.ModInitials;
		}

		/// <summary>
		/// A separate Gun subtype lets the spawned shooter be added as its own component next to
		/// the player's real gun.
		/// </summary>
		internal class NotMethGun : Gun
		{
		}
	}
}
