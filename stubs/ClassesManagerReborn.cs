// Stand-in for the ClassesManagerReborn mod: a plug-in that finds every ClassHandler in the loaded
// assemblies and runs its Init, and the registry of class cards that Init fills.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using UnityEngine;

namespace ClassesManagerReborn
{
	public enum CardType
	{
		Entry,
		Card
	}

	public abstract class ClassHandler
	{
		public abstract IEnumerator Init();
	}

	public static class ClassesRegistry
	{
		public static readonly List<(CardInfo card, CardType type, CardInfo requirement)> Registered =
			new List<(CardInfo, CardType, CardInfo)>();

		public static void Register(CardInfo card, CardType type, CardInfo requirement = null)
		{
			Registered.Add((card, type, requirement));
		}
	}

	[BepInPlugin("root.classes.manager.reborn", "Classes Manager Reborn", "1.0.0")]
	public class ClassesManager : BaseUnityPlugin
	{
		private void Start()
		{
			var handlers = AppDomain.CurrentDomain.GetAssemblies().SelectMany(assembly => assembly.GetTypes())
				.Where(type => type.IsSubclassOf(typeof(ClassHandler)) && !type.IsAbstract);
			foreach (var handler in handlers)
			{
				StartCoroutine(((ClassHandler)Activator.CreateInstance(handler)).Init());
			}
		}
	}
}

namespace ClassesManagerReborn.Util
{
	public class ClassNameMono : MonoBehaviour
	{
		public string className;
	}
}
