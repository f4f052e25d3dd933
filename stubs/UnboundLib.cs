// Stand-in for the UnboundLib mod: custom cards built into the card pool, the pool's lists, the game
// mode hooks and GetOrAddComponent. Only what the plug-in, the other stand-ins and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnboundLib.Utils;
using UnityEngine;

namespace UnboundLib
{
	public static class ExtensionMethods
	{
		public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
		{
			return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
		}
	}
}

namespace UnboundLib.Cards
{
	public abstract class CustomCard : MonoBehaviour
	{
		protected abstract string GetTitle();
		protected abstract string GetDescription();
		protected abstract GameObject GetCardArt();
		protected abstract CardInfo.Rarity GetRarity();
		protected abstract CardInfoStat[] GetStats();
		protected abstract CardThemeColor.CardThemeColorType GetTheme();
		public abstract string GetModName();

		public virtual void SetupCard(CardInfo cardInfo, Gun gun, ApplyCardStats cardStats, CharacterStatModifiers statModifiers)
		{
		}

		public virtual void OnAddCard(Player player, Gun gun, GunAmmo gunAmmo, CharacterData data, HealthHandler health,
			Gravity gravity, Block block, CharacterStatModifiers characterStats)
		{
		}

		public virtual void OnRemoveCard()
		{
		}

		// Makes the card's object, fills its CardInfo from the Get… methods, lets the card set itself
		// up, adds it to the pool and hands it to the callback.
		public static void BuildCard<T>(Action<CardInfo> callback) where T : CustomCard
		{
			CustomCard card = new GameObject("Card", typeof(CardInfo), typeof(Gun), typeof(ApplyCardStats),
				typeof(CharacterStatModifiers), typeof(T)).GetComponent<T>();
			card.gameObject.name = "__" + card.GetModName() + "__" + card.GetTitle();
			var cardInfo = card.GetComponent<CardInfo>();
			cardInfo.cardName = card.GetTitle();
			cardInfo.cardDescription = card.GetDescription();
			cardInfo.cardArt = card.GetCardArt();
			cardInfo.rarity = card.GetRarity();
			cardInfo.cardStats = card.GetStats();
			cardInfo.colorTheme = card.GetTheme();
			card.SetupCard(cardInfo, card.GetComponent<Gun>(), card.GetComponent<ApplyCardStats>(), card.GetComponent<CharacterStatModifiers>());
			CardManager.Add(cardInfo);
			callback?.Invoke(cardInfo);
		}
	}
}

namespace UnboundLib.Utils
{
	public class CardManager
	{
		// Both lists are private, as the plug-in finds them by reflection; the stand-ins use the two
		// members below.
		private static ObservableCollection<CardInfo> activeCards = new ObservableCollection<CardInfo>();
		private static List<CardInfo> inactiveCards = new List<CardInfo>();

		internal static void Add(CardInfo card) => activeCards.Add(card);

		internal static IEnumerable<CardInfo> AllCards => activeCards.Concat(inactiveCards);
	}
}

namespace UnboundLib.GameModes
{
	public interface IGameModeHandler
	{
	}

	public static class GameModeHooks
	{
		public const string HookGameStart = "GameStart";
		public const string HookGameEnd = "GameEnd";
	}

	public static class GameModeManager
	{
		private static readonly Dictionary<string, List<Func<IGameModeHandler, IEnumerator>>> hooks =
			new Dictionary<string, List<Func<IGameModeHandler, IEnumerator>>>();
		private static readonly IGameModeHandler handler = new GameModeHandler();

		public static void AddHook(string key, Func<IGameModeHandler, IEnumerator> action)
		{
			if (!hooks.ContainsKey(key))
			{
				hooks[key] = new List<Func<IGameModeHandler, IEnumerator>>();
			}
			hooks[key].Add(action);
		}

		// The game mode runs a key's hooks when the game gets there; here the host does, each hook
		// to its end.
		public static void TriggerHook(string key)
		{
			foreach (var hook in hooks.GetValueOrDefault(key, new List<Func<IGameModeHandler, IEnumerator>>()))
			{
				for (var routine = hook(handler); routine.MoveNext();)
				{
				}
			}
		}

		private class GameModeHandler : IGameModeHandler
		{
		}
	}
}
