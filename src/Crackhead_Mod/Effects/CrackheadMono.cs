using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using ClassesManagerReborn.Util;
using HarmonyLib;
using UnboundLib;
using UnboundLib.Utils;
using Crackhead_Mod.Cards;
using UnityEngine;

namespace Crackhead_Mod.Effects
{
    [DisallowMultipleComponent]
    internal class CrackheadMono : MonoBehaviour
    {
        public static CardCategory pillCards = CardChoiceSpawnUniqueCardPatch.CustomCategories.CustomCardCategories.instance.CardCategory("Pills");
        private List<CardInfo> drugs;

        private List<CardInfo> prevCards;
        private Player player;

        private void Start()
        {

            // This snapshot is the baseline, so cards already held when the component starts never
            // give the bonus.
            prevCards = new List<CardInfo>(gameObject.GetComponent<Player>().data.currentCards.ToArray());
            // Get our player
            player = gameObject.GetComponent<Player>();
            // Get the list of cards available in the game
            var cardsToDrawFrom = ((typeof(CardManager).GetField("activeCards", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) as ObservableCollection<CardInfo>)
                .ToList()).Concat(typeof(CardManager).GetField("inactiveCards", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) as List<CardInfo>).ToList();
            // Filter based on categories
            drugs = cardsToDrawFrom.FindAll(card => card.categories.Contains(pillCards));
            drugs.Add(ModdingUtils.Utils.Cards.instance.GetCardWithObjectName("__BPP__Stimulants")); // Can't be by `card is BPP_StimulantsCard`, as that will refer to the assembly...
            drugs.Add(ModdingUtils.Utils.Cards.instance.GetCardWithObjectName("__BPP__Black Tar Heroin"));
        }

        private void Update()
        {
            // One held card is taken off for each card seen before, so a second copy of a card
            // already held counts as new.
            var diff = player.data.currentCards.ToList();
            prevCards.ForEach(card => diff.Remove(card));
            if(diff.Count > 0)
            {
                foreach(CardInfo card in diff)
                {
                    // Every drug increases max HP by 20
                    if (drugs.Contains(card))
                        player.data.maxHealth += 20;

                    // If the player keeps picking up cards, we need to know which cards are new
                    prevCards = new List<CardInfo>(gameObject.GetComponent<Player>().data.currentCards.ToArray());

                }
            }
        }
    }
}
