// Stand-in for the pills mod (com.binarypenialporty.rounds.bpp), which the plug-in depends on: it
// builds its cards into the pool, Stimulants, Black Tar Heroin and one card in the "Pills" category,
// which a player may hold several times.
using BepInEx;
using CardChoiceSpawnUniqueCardPatch.CustomCategories;
using UnboundLib.Cards;
using UnityEngine;

namespace Pills
{
	[BepInPlugin("com.binarypenialporty.rounds.bpp", "Pills", "1.0.0")]
	public class PillsMod : BaseUnityPlugin
	{
		private void Start()
		{
			CustomCard.BuildCard<Stimulants>(null);
			CustomCard.BuildCard<BlackTarHeroin>(null);
			CustomCard.BuildCard<Painkillers>(null);
		}
	}

	public abstract class PillCard : CustomCard
	{
		protected override string GetDescription() => "A pill.";
		protected override GameObject GetCardArt() => null;
		protected override CardInfo.Rarity GetRarity() => CardInfo.Rarity.Common;
		protected override CardInfoStat[] GetStats() => new CardInfoStat[0];
		protected override CardThemeColor.CardThemeColorType GetTheme() => CardThemeColor.CardThemeColorType.MagicPink;
		public override string GetModName() => "BPP";
	}

	public class Stimulants : PillCard
	{
		protected override string GetTitle() => "Stimulants";
	}

	public class BlackTarHeroin : PillCard
	{
		protected override string GetTitle() => "Black Tar Heroin";
	}

	public class Painkillers : PillCard
	{
		protected override string GetTitle() => "Painkillers";

		public override void SetupCard(CardInfo cardInfo, Gun gun, ApplyCardStats cardStats, CharacterStatModifiers statModifiers)
		{
			cardInfo.categories = new[] { CustomCardCategories.instance.CardCategory("Pills") };
			cardInfo.allowMultiple = true;
		}
	}
}
