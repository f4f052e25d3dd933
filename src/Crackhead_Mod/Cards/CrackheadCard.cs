/*
 * Defines the Crackhead class entry card and registers the class with ClassesManagerReborn. Once
 * the three mod cards exist, Init registers Crackhead as the class entry. It then registers Meth,
 * This. is not Meth, every pill-category card and two named BPP cards as class cards that require
 * it. Taking Crackhead applies a 0.75 health multiplier and attaches CrackheadMono, which raises
 * max HP for each drug card gained afterward.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using ClassesManagerReborn;
using ClassesManagerReborn.Util;
using Crackhead_Mod.Effects;
using UnboundLib;
using UnboundLib.Cards;
using UnboundLib.Utils;
using UnityEngine;

namespace Crackhead_Mod.Cards
{
	internal class CrackheadClass : ClassHandler
	{
		internal static string name = "Crackhead";

		public static CardCategory pillCards = CardChoiceSpawnUniqueCardPatch.CustomCategories.CustomCardCategories.instance.CardCategory("Pills");
		
		/// <summary>
		/// Runs as a coroutine that yields one frame at a time until the BuildCard callbacks in the
		/// plugin's Start have filled all three static Card fields, since the registrations below
		/// need every one of them.
		/// </summary>
		public override IEnumerator Init()
		{
			// Wait until the cards have been created
			while (!CrackheadCard.Card || !MethCard.Card || !NotMethCard.Card)
			{
				yield return null;
			}

			// Add our ClassesManager setup here
			ClassesRegistry.Register(CrackheadCard.Card, CardType.Entry);
			ClassesRegistry.Register(MethCard.Card, CardType.Card, CrackheadCard.Card);
			ClassesRegistry.Register(NotMethCard.Card, CardType.Card, CrackheadCard.Card);

			// Reads CardManager's private static activeCards and inactiveCards by reflection and
			// joins them, so cards currently switched off are registered too. This builds the same
			// list CrackheadMono uses to decide which pickups add 20 max HP.
			var cardsToDrawFrom = ((ObservableCollection<CardInfo>)typeof(CardManager)
					.GetField("activeCards", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).ToList()
				.Concat((List<CardInfo>)typeof(CardManager)
					.GetField("inactiveCards", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).ToList();
			var drugs = cardsToDrawFrom.FindAll(card => card.categories.Contains(pillCards));
			drugs.Add(
				ModdingUtils.Utils.Cards.instance.GetCardWithObjectName("__BPP__Stimulants"));
			drugs.Add(
				ModdingUtils.Utils.Cards.instance.GetCardWithObjectName("__BPP__Black Tar Heroin"));

			foreach (var card in drugs)
			{
				ClassesRegistry.Register(card, CardType.Card, CrackheadCard.Card);
			}
		}
	}
	
	internal class CrackheadCard : CustomCard
	{
		internal static CardInfo Card;
		
		/// <summary>
		/// Health multiplier applied in SetupCard; 0.75 matches the -25% shown by GetStats.
		/// </summary>
		private const float MaxHealth = 0.75f;
		
		protected override string GetTitle()
		{
			return "Crackhead";
		}

		protected override string GetDescription()
		{
			return "Turn into a Crackhead and consume as many pills and drugs as possible (every pill makes you healthier somehow)";
		}

		public override void SetupCard(CardInfo cardInfo, Gun gun, ApplyCardStats cardStats,
			CharacterStatModifiers statModifiers)
		{
			// Add ClassNameMono to mark this card as a class card
			gameObject.GetOrAddComponent<ClassNameMono>();
			
			// Add the base stat modifiers for Crackhead
			statModifiers.health = MaxHealth;
			
			// Don't allow Crackhead more than once because that is kind of pointless
			cardInfo.allowMultiple = false;
		}

		/// <summary>
		/// GetOrAddComponent keeps a single CrackheadMono on each player.
		/// </summary>
		public override void OnAddCard(Player player, Gun gun, GunAmmo gunAmmo, CharacterData data, HealthHandler health, Gravity gravity, Block block, CharacterStatModifiers characterStats)
		{
			// Add the CrackheadMono to increase the player's max HP each time they pickup a pill
			player.gameObject.GetOrAddComponent<CrackheadMono>();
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
					positive = false,
					stat = "Health",
					amount = "-25%",
					simepleAmount = CardInfoStat.SimpleAmount.slightlyLower
				}
			};
		}

		protected override CardThemeColor.CardThemeColorType GetTheme()
		{
			return CardThemeColor.CardThemeColorType.MagicPink;
		}

		public override string GetModName()
		{
			return Crackhead.Crackhead.ModInitials;
		}
	}
}
