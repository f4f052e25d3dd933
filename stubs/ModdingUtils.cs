// Stand-in for the ModdingUtils mod: ReversibleEffect, which applies a stat change when it starts and
// undoes it when destroyed, and the lookup of a card in the pool by its object's name.
using System.Linq;
using UnboundLib.Utils;
using UnityEngine;

namespace ModdingUtils.MonoBehaviours
{
	public class CharacterStatModifiersModifier
	{
		public float movementSpeed_mult = 1;
	}

	public class ReversibleEffect : MonoBehaviour
	{
		public Player player;
		public Block block;
		public CharacterStatModifiers stats;
		public CharacterStatModifiersModifier characterStatModifiersModifier = new CharacterStatModifiersModifier();
		// Kept as set; the host plays a single life, so no life ever ends the effect.
		public int livesToEffect = 1;

		public virtual void OnStart()
		{
		}

		public virtual void OnOnDestroy()
		{
		}

		public void SetLivesToEffect(int num)
		{
			livesToEffect = num;
		}

		private void Start()
		{
			player = GetComponent<Player>();
			block = GetComponent<Block>();
			stats = GetComponent<CharacterStatModifiers>();
			OnStart();
			stats.movementSpeed *= characterStatModifiersModifier.movementSpeed_mult;
		}

		private void OnDestroy()
		{
			stats.movementSpeed /= characterStatModifiersModifier.movementSpeed_mult;
			OnOnDestroy();
		}
	}
}

namespace ModdingUtils.Utils
{
	public class Cards
	{
		public static readonly Cards instance = new Cards();

		// The card in the pool, active or inactive, whose object has that name; null if none.
		public CardInfo GetCardWithObjectName(string name)
		{
			return CardManager.AllCards.FirstOrDefault(card => card.gameObject.name == name);
		}
	}
}
