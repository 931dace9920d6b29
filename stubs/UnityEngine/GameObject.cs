// Stand-in for UnityEngine.GameObject: an object of the scene with its tag, its components and its
// active state.
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class GameObject : Object {

		/// <summary>
		/// A tag that is not defined in the project is accepted here, unlike Unity, where setting
		/// one throws.
		/// </summary>
		public string tag = "Untagged";

		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset;
		bool active = true;

		public Transform transform { get; }

		public GameObject (string name) : this(name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene) {
				Engine.roots.Add(this);
			}
		}

		public bool activeSelf => active;

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) {
				Engine.Activate(this);
			}
		}

		public T GetComponent<T> () {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject gameObject in Engine.Objects()) {
				if (gameObject.tag == tag && gameObject.activeInHierarchy) {
					found.Add(gameObject);
				}
			}
			return found.ToArray();
		}

	}

}
