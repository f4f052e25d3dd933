// Stand-in for BepInEx, the plug-in loader: the plug-in base class and the attributes that the
// loader reads (the host plays the loader here).
using System;
using UnityEngine;

namespace BepInEx
{
	public class BaseUnityPlugin : MonoBehaviour
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class BepInPlugin : Attribute
	{
		public BepInPlugin(string GUID, string Name, string Version)
		{
			this.GUID = GUID;
			this.Name = Name;
			this.Version = Version;
		}

		public string GUID { get; }
		public string Name { get; }
		public string Version { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInDependency : Attribute
	{
		public enum DependencyFlags
		{
			HardDependency
		}

		public BepInDependency(string DependencyGUID, DependencyFlags Flags)
		{
			this.DependencyGUID = DependencyGUID;
			this.Flags = Flags;
		}

		public string DependencyGUID { get; }
		public DependencyFlags Flags { get; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class BepInProcess : Attribute
	{
		public BepInProcess(string ProcessName)
		{
			this.ProcessName = ProcessName;
		}

		public string ProcessName { get; }
	}
}
