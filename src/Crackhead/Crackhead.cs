using System;
using System.Collections;
using System.Collections.Generic;
using BepInEx;
using Crackhead_Mod;
using Crackhead_Mod.Cards;
using Crackhead_Mod.Effects;
using HarmonyLib;
using UnboundLib;
using UnboundLib.Cards;
using UnboundLib.GameModes;
using Object = UnityEngine.Object;

namespace Crackhead
{
	// These are the mods required for our mod to work
	[BepInDependency("com.binarypenialporty.rounds.bpp", BepInDependency.DependencyFlags.HardDependency)]
	[BepInDependency("root.classes.manager.reborn", BepInDependency.DependencyFlags.HardDependency)]
	// Declares our mod to Bepinex
	[BepInPlugin(ModId, ModName, Version)]
	// The game our mod is associated with
	[BepInProcess("Rounds.exe")]
	public class Crackhead : BaseUnityPlugin
	{
		private const string ModId = "com.talribex.rounds.crackhead";
		private const string ModName = "Crackhead";
		private const string Version = "0.0.3";
		
		// The mod's three letter acronym
		public const string ModInitials = "CH";
		
		// Create instance for other classes and mods to access this mod
		public static Crackhead instance { get; private set; }
		
		// Awake is called when your plugin is created. Use this to set up your mod.
		private void Awake()
		{
			// The Harmony id reuses the plugin id, so patches from this mod stay distinguishable
			// from other mods' patches.
			var harmony = new Harmony(ModId);
			harmony.PatchAll();
			
			// Clearing at both game start and game end means effects left over from an aborted
			// game are still removed before the next one.
			GameModeManager.AddHook(GameModeHooks.HookGameStart, ResetEffects);
			GameModeManager.AddHook(GameModeHooks.HookGameEnd, ResetEffects);
		}

		// Start is called once before the first execution of Update after the MonoBehaviour is created
		private void Start()
		{
			// The instance is set here rather than in Awake, so it is null until Start has run.
			instance = this;

			// Build our custom cards
			CustomCard.BuildCard<CrackheadCard>(card => CrackheadCard.Card = card);
			CustomCard.BuildCard<MethCard>(card => MethCard.Card = card);
			CustomCard.BuildCard<NotMethCard>(card => NotMethCard.Card = card);
		}
		
		// We do not want to persist the player's effects across multiple games
		// Without this, the player would stack effects, making themselves almost unkillable
		private IEnumerator ResetEffects(IGameModeHandler gm)
		{
			// These components live on player objects, so a search over the whole scene is needed
			// to find every player's copy.
			DestroyAll<MethMono>();
			DestroyAll<NotMethMono>();
			DestroyAll<CrackheadMono>();

			// Any bullet spawner still mid-volley is stopped too, so no shots fire into the next
			// game.
			DestroyAll<SpawnBulletsEffect>();
			yield break;
		}

		private void DestroyAll<T>() where T : Object
		{
			var objects = Object.FindObjectsOfType<T>();
			// Destroy only takes effect at the end of the frame, so the order of this loop does
			// not change which objects are removed.
			for (var i = objects.Length - 1; i >= 0; i--)
			{
				Object.Destroy(objects[i]);
			}
		}
	}
}
