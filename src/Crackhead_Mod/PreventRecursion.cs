using UnityEngine;

namespace Crackhead_Mod
{
	public class PreventRecursion
	{
		private static GameObject _stopRecursion;

		internal static GameObject stopRecursion
		{
			get
			{
				if (_stopRecursion != null)
				{
					return _stopRecursion;
				}

				// This object is created lazily once and kept across scene loads, so every caller
				// shares the same instance.
				_stopRecursion = new GameObject("StopRecursion", typeof(StopRecursion), typeof(DestroyOnUnparentAfterInitialized));
				// Prevent this object from being destroyed
				Object.DontDestroyOnLoad(_stopRecursion);
				return _stopRecursion;
			}
			set {}
		}

		internal static ObjectsToSpawn stopRecursionObjectToSpawn
		{
			get
			{
				var objectToSpawn = new ObjectsToSpawn();

				// Add our "StopRecursion" GO to prevent a recursive loop
				objectToSpawn.AddToProjectile = stopRecursion;

				return objectToSpawn;
			}
			set {}
		}
	}

	public class DestroyOnUnparentAfterInitialized : MonoBehaviour
	{
		// This assumes
		// that it wont be possible to have 2 GOs
		// with this component active at once.
		private static bool initialized = false;
		private bool isOriginal = false;
		
		private void Start()
		{
			// The first instance is the original; the copies made after it are not.
			if (initialized == false)
			{
				isOriginal = true;
				initialized = true;
			}
		}

		private void LateUpdate()
		{
			if (isOriginal)
			{
				return;
			}
			
			// Copies that are not the original remove themselves once detached from a parent.
			if (gameObject.transform.parent == null)
			{
				Destroy(gameObject);
			}
		}
	}
}
