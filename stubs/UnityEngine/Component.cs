// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the parts an object is made of,
// and the scripts among them, whose messages the engine's loop sends.
namespace UnityEngine {

	public class Component : Object {

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		// The copy that Instantiate makes, with the field values of this one.
		internal virtual Component Copy () {
			return (Component)MemberwiseClone();
		}

	}

	public class Behaviour : Component {

		public bool enabled = true;

		public bool isActiveAndEnabled => enabled && !destroyed && gameObject.activeInHierarchy;

	}

	public class MonoBehaviour : Behaviour {

		internal bool awoken;
		internal bool started;

		// Calls the method of that name on this script after time seconds of game time.
		public void Invoke (string methodName, float time) {
			Engine.Schedule(this, methodName, time);
		}

	}

}
