// Stand-ins for the engine's static services: Time, Random, Mathf, Screen and Application, and the
// SerializeField attribute.
using System;

namespace UnityEngine {

	public static class Time {

		// Seconds of game time that the current frame covers: the frame's seconds times timeScale.
		public static float deltaTime { get; internal set; }

		public static float timeScale = 1f;

	}

	public static class Random {

		static System.Random generator = new System.Random();

		public static void InitState (int seed) {
			generator = new System.Random(seed);
		}

		// Excludes the upper bound.
		public static int Range (int minInclusive, int maxExclusive) {
			return maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
		}

		// Includes both bounds.
		public static float Range (float minInclusive, float maxInclusive) {
			return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
		}

	}

	public static class Mathf {

		public static float Log10 (float f) {
			return (float)Math.Log10(f);
		}

	}

	public enum ScreenOrientation { Portrait }

	public static class Screen {

		public static ScreenOrientation orientation;

	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {

		// This machine has no network, so the device is offline unless a caller says otherwise.
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

}
