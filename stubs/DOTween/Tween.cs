// Stand-in for DOTween, the tween engine: tweens and sequences that the engine's frame loop moves.
// A tween reads its start value when its delay is over, reaches its end value after its duration
// (at once for 0), then calls back. A tween whose target was destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening {

	public delegate void TweenCallback ();

	public enum Ease { Linear, OutQuad, OutQuart }

	public enum LoopType { Restart, Yoyo }

	public class Tween {

		internal Object target;
		internal Action begin;
		internal Action<float> apply;
		internal float delay;
		internal float duration;
		internal int loops = 1;
		Ease ease = Ease.OutQuad;
		LoopType loopType;
		TweenCallback onStart;
		TweenCallback onComplete;
		float elapsed;
		bool started;

		public Tween SetDelay (float delay) {
			this.delay = delay;
			return this;
		}

		public Tween SetEase (Ease ease) {
			this.ease = ease;
			return this;
		}

		// -1 loops for ever.
		public Tween SetLoops (int loops, LoopType loopType) {
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public Tween OnStart (TweenCallback action) {
			onStart = action;
			return this;
		}

		public Tween OnComplete (TweenCallback action) {
			onComplete = action;
			return this;
		}

		// Moves the tween on by seconds; true once it has ended.
		internal virtual bool Step (float seconds) {
			if (target != null && target.destroyed) {
				return true;
			}
			elapsed += seconds;
			if (elapsed < delay) {
				return false;
			}
			if (!started) {
				started = true;
				begin?.Invoke();
				onStart?.Invoke();
			}
			float time = elapsed - delay;
			bool done = loops >= 0 && time >= duration * loops;
			int cycle = done ? Math.Max(loops - 1, 0) : duration > 0f ? (int)(time / duration) : 0;
			float progress = done || duration <= 0f ? 1f : time / duration - cycle;
			if (loopType == LoopType.Yoyo && cycle % 2 == 1) {
				progress = 1f - progress;
			}
			apply?.Invoke(Evaluate(progress));
			if (done) {
				onComplete?.Invoke();
			}
			return done;
		}

		float Evaluate (float progress) {
			switch (ease) {
				case Ease.Linear:
					return progress;
				case Ease.OutQuart:
					return 1f - (float)Math.Pow(1f - progress, 4);
				default:
					return 1f - (1f - progress) * (1f - progress);
			}
		}

	}

	public class Sequence : Tween {

		class Item {
			public Tween tween;
			public TweenCallback callback;
			public float at;
			public bool done;
		}

		readonly List<Item> items = new List<Item>();
		float end;
		float lastStart;
		float time;

		public Sequence Append (Tween tween) {
			lastStart = end;
			return Insert(tween, end);
		}

		// Starts with the tween appended last.
		public Sequence Join (Tween tween) {
			return Insert(tween, lastStart);
		}

		public Sequence AppendCallback (TweenCallback callback) {
			items.Add(new Item { callback = callback, at = end });
			return this;
		}

		Sequence Insert (Tween tween, float at) {
			DOTween.tweens.Remove(tween);
			items.Add(new Item { tween = tween, at = at });
			end = Math.Max(end, at + tween.delay + tween.duration * Math.Max(tween.loops, 1));
			return this;
		}

		/// <summary>
		/// Unlike a DOTween Sequence, this stub never calls a Sequence's own OnStart or OnComplete
		/// and ignores SetDelay, SetLoops and SetEase set on it; it only plays its items on its own
		/// clock.
		/// </summary>
		internal override bool Step (float seconds) {
			time += seconds;
			bool done = true;
			foreach (Item item in items) {
				if (item.done) {
					continue;
				}
				if (time < item.at) {
					done = false;
				} else if (item.tween != null) {
					item.done = item.tween.Step(Math.Min(seconds, time - item.at));
					done &= item.done;
				} else {
					item.done = true;
					item.callback();
				}
			}
			return done;
		}

	}

	public static class DOTween {

		internal static readonly List<Tween> tweens = new List<Tween>();

		public static Sequence Sequence () {
			Sequence sequence = new Sequence();
			tweens.Add(sequence);
			return sequence;
		}

		internal static Tween To (Object target, Action begin, Action<float> apply, float duration) {
			Tween tween = new Tween { target = target, begin = begin, apply = apply, duration = duration };
			tweens.Add(tween);
			return tween;
		}

		internal static void Step (float seconds) {
			foreach (Tween tween in tweens.ToArray()) {
				if (tween.Step(seconds)) {
					tweens.Remove(tween);
				}
			}
		}

		internal static void Clear () {
			tweens.Clear();
		}

	}

}
