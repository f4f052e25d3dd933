using ClassesManagerReborn.Util;
using Crackhead_Mod.Effects;
using UnboundLib;
using UnboundLib.Cards;
using UnityEngine;

namespace Crackhead_Mod.Cards
{
	internal class MethCard : CustomCard
	{
		internal static CardInfo Card;
		
		/// <summary>
		/// Assigned to gun.damage as a multiplier, so 2 doubles the damage of each bullet.
		/// </summary>
		private const float Damage = 2;
		
		protected override string GetTitle()
		{
			return "Meth";
		}

		protected override string GetDescription()
		{
			return "Literally just Meth.";
		}

		public override void SetupCard(CardInfo cardInfo, Gun gun, ApplyCardStats cardStats,
			CharacterStatModifiers statModifiers)
		{
			// Add ClassNameMono with the class name so that it can identify that it works best with Crackhead
			gameObject.GetOrAddComponent<ClassNameMono>().className = CrackheadClass.name;
			
			gun.damage = Damage;
			
			// Allow this card to be pickup multiple times because it does no harm
			cardInfo.allowMultiple = true;
		}

		public override void OnAddCard(Player player, Gun gun, GunAmmo gunAmmo, CharacterData data, HealthHandler health,
			Gravity gravity, Block block, CharacterStatModifiers characterStats)
		{
			// Add the MethMono which will decrement the health on a timer
			player.gameObject.GetOrAddComponent<MethMono>();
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
					amount = "It's Meth"
				},
				new CardInfoStat
				{
					positive = false,
					amount = "It's Meth"
				}
			};
		}

		protected override CardThemeColor.CardThemeColorType GetTheme()
		{
			return CardThemeColor.CardThemeColorType.DefensiveBlue;
		}

		public override string GetModName()
		{
			return Crackhead.Crackhead.ModInitials;
		}
	}
}
