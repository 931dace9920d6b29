// Stand-in for Master Audio, the sound engine: it plays nothing, writes out the name of each sound
// it is asked to play, and plays none while bus "SE" is muted.
using System;
using System.Collections.Generic;

namespace DarkTonic.MasterAudio {

	public class MasterAudio {

		static readonly HashSet<string> mutedBuses = new HashSet<string>();

		public static void PlaySound (string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f, string variationName = null, bool isChainLoop = false, bool isSingleSubscribedPlay = false) {
			if (mutedBuses.Contains("SE")) {
				return;
			}
			Console.WriteLine("Sound: " + sType);
		}

		public static void MuteBus (string busName) {
			mutedBuses.Add(busName);
		}

		public static void UnmuteBus (string busName) {
			mutedBuses.Remove(busName);
		}

	}

}
