/*
 * Drains one health point from the player every 0.3 seconds while they are alive with health above
 * zero.
 */
using UnboundLib;
using UnityEngine;

namespace Crackhead_Mod.Effects
{
	[DisallowMultipleComponent]
	internal class MethMono : MonoBehaviour
	{
		private float startTime;
		private Player player;

		private void Awake()
		{
			player = gameObject.GetComponent<Player>();
		}

		private void Start()
		{
			ResetTimer();
		}

		private void Update()
		{
			// The timer resets only after a drain, so after a pause the next drain comes on the
			// first eligible frame.
			if (Time.time >= startTime + 0.3f)
			{
				if (!player.data.dead && GetComponent<Player>().data.health > 0)
				{
					player.data.health--;
					ResetTimer();
				}
			}
		}

		private void ResetTimer()
		{
			startTime = Time.time;
		}
	}
}
