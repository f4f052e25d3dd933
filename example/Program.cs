// The start: loads the plug-ins as the game would, prints the cards built and the class
// registrations, then plays each step of the command line for one player.
using System;
using System.Globalization;
using ClassesManagerReborn;
using UnityEngine;

CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
Host.LoadPlugins(typeof(Crackhead.Crackhead).Assembly, typeof(BepInEx.BaseUnityPlugin).Assembly);
foreach (var card in UnityEngine.Object.FindObjectsOfType<CardInfo>())
{
	Console.WriteLine(Host.Describe(card));
}
ClassesRegistry.Registered.ForEach(registration => Console.WriteLine(Host.Describe(registration)));
var player = Host.NewPlayer();
Console.WriteLine("player: " + Host.State(player));
foreach (var step in args)
{
	Console.WriteLine($"{step}: {Host.Step(player, step)}");
}
