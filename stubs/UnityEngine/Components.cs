// Stand-ins for the engine's built-in components: SpriteRenderer and Sprite, Animator, AudioSource
// and CanvasGroup. Nothing is drawn or heard; each keeps what it was told.
using System.Collections.Generic;

namespace UnityEngine {

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {

		public Color color = new Color(1f, 1f, 1f, 1f);
		public Sprite sprite;

	}

	public class Animator : Behaviour {

		public float speed = 1f;

		Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetTrigger (string name) {
			parameters[name] = true;
		}

		public void SetBool (string name, bool value) {
			parameters[name] = value;
		}

		public void SetInteger (string name, int value) {
			parameters[name] = value;
		}

		// A trigger that was set reads true.
		public bool GetBool (string name) => parameters.TryGetValue(name, out object value) && value is bool set && set;

		internal override Component Copy () {
			Animator copy = (Animator)base.Copy();
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}

	}

	public class AudioSource : Behaviour {

		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

	}

	public class CanvasGroup : Behaviour {

		public float alpha = 1f;
		public bool interactable = true;

	}

}
