// Stand-ins for UnityEngine.UI, the engine's interface kit: Text, Image and Button, and the
// UnityEvent that a button calls. Nothing is drawn; the start reads what they hold.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {

	public class Graphic : Behaviour {

		public Color color = new Color(1f, 1f, 1f, 1f);

	}

	public class Text : Graphic {

		public string text = "";

	}

	public class Image : Graphic {

		public Sprite sprite;

	}

	public class Button : Behaviour {

		public class ButtonClickedEvent : UnityEvent {
		}

		public bool interactable = true;

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

	}

}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {

		readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener (UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke () {
			foreach (UnityAction listener in listeners.ToArray()) {
				listener();
			}
		}

	}

}
