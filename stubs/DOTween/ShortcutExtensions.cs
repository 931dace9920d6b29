// Stand-in for DOTween's shortcuts: the DOFade, DOColor, DOMove, DOLocalMove, DOScaleY and
// DOPunchPosition tweens on the engine's components.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

	public static class ShortcutExtensions {

		public static Tween DOFade (this SpriteRenderer target, float endValue, float duration) {
			Color from = new Color();
			return DOTween.To(target, () => from = target.color, p => target.color = WithAlpha(target.color, from.a + (endValue - from.a) * p), duration);
		}

		public static Tween DOFade (this Graphic target, float endValue, float duration) {
			Color from = new Color();
			return DOTween.To(target, () => from = target.color, p => target.color = WithAlpha(target.color, from.a + (endValue - from.a) * p), duration);
		}

		public static Tween DOFade (this CanvasGroup target, float endValue, float duration) {
			float from = 0f;
			return DOTween.To(target, () => from = target.alpha, p => target.alpha = from + (endValue - from) * p, duration);
		}

		public static Tween DOFade (this AudioSource target, float endValue, float duration) {
			float from = 0f;
			return DOTween.To(target, () => from = target.volume, p => target.volume = from + (endValue - from) * p, duration);
		}

		public static Tween DOColor (this SpriteRenderer target, Color endValue, float duration) {
			Color from = new Color();
			return DOTween.To(target, () => from = target.color, p => target.color = Color.Lerp(from, endValue, p), duration);
		}

		public static Tween DOMove (this Transform target, Vector3 endValue, float duration) {
			Vector3 from = new Vector3();
			return DOTween.To(target, () => from = target.position, p => target.position = from + (endValue - from) * p, duration);
		}

		public static Tween DOMoveX (this Transform target, float endValue, float duration) {
			float from = 0f;
			return DOTween.To(target, () => from = target.position.x, p => target.position = new Vector3(from + (endValue - from) * p, target.position.y, target.position.z), duration);
		}

		public static Tween DOLocalMove (this Transform target, Vector3 endValue, float duration) {
			Vector3 from = new Vector3();
			return DOTween.To(target, () => from = target.localPosition, p => target.localPosition = from + (endValue - from) * p, duration);
		}

		public static Tween DOLocalMoveY (this Transform target, float endValue, float duration) {
			float from = 0f;
			return DOTween.To(target, () => from = target.localPosition.y, p => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * p, target.localPosition.z), duration);
		}

		public static Tween DOScaleY (this Transform target, float endValue, float duration) {
			float from = 0f;
			return DOTween.To(target, () => from = target.localScale.y, p => target.localScale = new Vector3(target.localScale.x, from + (endValue - from) * p, target.localScale.z), duration);
		}

		// Shakes the position vibrato times along punch, dying away, and ends where it began.
		public static Tween DOPunchPosition (this Transform target, Vector3 punch, float duration, int vibrato = 10) {
			Vector3 from = new Vector3();
			// Unlike DOTween, whose punch moves localPosition and also takes elasticity and
			// snapping arguments, this stub shakes the world position and has no elasticity or
			// snapping.
			return DOTween.To(target, () => from = target.position, p => target.position = from + punch * ((float)Math.Sin(p * vibrato * Math.PI) * (1f - p)), duration).SetEase(Ease.Linear);
		}

		static Color WithAlpha (Color color, float alpha) {
			color.a = alpha;
			return color;
		}

	}

}
