// The host's part, which the game and BepInEx play: loads the plug-ins, makes a player, runs frames
// and plays the steps of the command line. The tests run the plug-in through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using BepInEx;
using ClassesManagerReborn;
using ClassesManagerReborn.Util;
using UnboundLib.GameModes;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
	// As BepInEx does: each plug-in onto an object of its own, after the plug-ins it depends on; then
	// the game runs a second of frames at its menu, where the plug-ins start.
	public static void LoadPlugins(params Assembly[] assemblies)
	{
		var waiting = assemblies.SelectMany(assembly => assembly.GetTypes())
			.Where(type => type.GetCustomAttribute<BepInPlugin>() != null).ToList();
		var loaded = new List<string>();
		Type next;
		while ((next = waiting.FirstOrDefault(type => type.GetCustomAttributes<BepInDependency>()
			.All(dependency => loaded.Contains(dependency.DependencyGUID)))) != null)
		{
			waiting.Remove(next);
			loaded.Add(next.GetCustomAttribute<BepInPlugin>().GUID);
			new GameObject(next.Name, next);
		}
		waiting.ForEach(type => Console.WriteLine($"{type.Name} is not loaded: a plug-in it depends on is missing"));
		RunSeconds(1);
	}

	// A player as the game makes one: its parts on one object, holding a gun.
	public static Player NewPlayer()
	{
		var player = new GameObject("Player", typeof(CharacterData), typeof(Block), typeof(Holding), typeof(GunAmmo),
			typeof(HealthHandler), typeof(Gravity), typeof(CharacterStatModifiers), typeof(Player)).GetComponent<Player>();
		player.GetComponent<Holding>().holdable = new GameObject("Gun", typeof(Holdable), typeof(Gun)).GetComponent<Holdable>();
		return player;
	}

	public static void RunSeconds(float seconds)
	{
		for (var frame = 0; frame < Math.Round(seconds / Engine.FrameTime); frame++)
		{
			Engine.RunFrame();
		}
	}

	public static CardInfo Card(string title) => Object.FindObjectsOfType<CardInfo>().FirstOrDefault(card => card.cardName == title);

	// Plays one step, then runs a frame, as the game runs frames between picks.
	public static string Step(Player player, string step)
	{
		if (float.TryParse(step, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
			RunSeconds(seconds);
		else if (step == "block" || step == "echo")
			player.GetComponent<Block>().DoBlock(step == "block" ? BlockTrigger.BlockTriggerType.Default : BlockTrigger.BlockTriggerType.Echo);
		else if (step == "start" || step == "end")
			GameModeManager.TriggerHook(step == "start" ? GameModeHooks.HookGameStart : GameModeHooks.HookGameEnd);
		else if (Card(step) is CardInfo card)
			card.GetComponent<ApplyCardStats>().Pick(player);
		else
			return "no card has that title";
		Engine.RunFrame();
		return State(player);
	}

	public static string State(Player player)
	{
		var bullets = Object.FindObjectsOfType<ProjectileHit>();
		var last = bullets.LastOrDefault();
		var effects = player.gameObject.GetComponents<MonoBehaviour>()
			.Where(effect => effect.GetType().Assembly != typeof(Player).Assembly).Select(effect => effect.GetType().Name);
		return $"max health {player.data.maxHealth:0.##}, health {player.data.health:0.##}, " +
			$"damage {player.GetComponent<Holding>().holdable.GetComponent<Gun>().damage:0.##}, " +
			$"speed {player.GetComponent<CharacterStatModifiers>().movementSpeed:0.##}, " +
			$"block cooldown +{player.GetComponent<Block>().cdAdd:0.##}, bullets {bullets.Length}" +
			(last ? $" (last: damage {last.damage:0.##}, size {last.size:0.##}, explosion " +
				(last.explosion ? $"force {last.explosion.force:0.##} range {last.explosion.range:0.##})" : "none)") : "") +
			$", effects: {string.Join(", ", effects.DefaultIfEmpty("none"))}";
	}

	public static string Describe(CardInfo card)
	{
		var className = card.GetComponent<ClassNameMono>();
		return $"{card.gameObject.name}: \"{card.cardName}\" ({card.cardDescription}), {card.rarity}, {card.colorTheme}, stats: " +
			string.Join("; ", card.cardStats.Select(stat => $"{(stat.positive ? "+" : "-")} {stat.stat} {stat.amount}".Replace("  ", " "))) +
			$", health x{card.GetComponent<CharacterStatModifiers>().health}, damage x{card.GetComponent<Gun>().damage}" +
			(card.allowMultiple ? ", allows several" : ", once only") +
			(className ? $", class card ({className.className ?? "no class name"})" : "");
	}

	public static string Describe((CardInfo card, CardType type, CardInfo requirement) registration)
	{
		return $"class registration: {registration.card?.cardName ?? "(no card)"} as {registration.type}" +
			(registration.requirement ? $", requires {registration.requirement.cardName}" : "");
	}
}
