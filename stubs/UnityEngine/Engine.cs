// Stand-in for the engine's own player loop, which scripts never call: the start builds a scene
// through Load and runs it one frame at a time through Step. Each frame sends Start, then Update,
// then runs the due Invoke calls, moves the tweens and carries out the due Destroy calls. An
// exception thrown from a script is written out and the loop goes on, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;

namespace UnityEngine {

	public static class Engine {

		class Invocation {
			public MonoBehaviour behaviour;
			public string method;
			public float time;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		static float now;

		// The scene that SceneManager.LoadScene asked for, which the start loads after the frame.
		public static string requestedScene { get; internal set; }

		// Unloads the scene and builds the next one; its scripts wake once all of it stands, as
		// when the engine loads a scene file.
		public static void Load (Action build) {
			foreach (GameObject root in roots.ToArray()) {
				DestroyNow(root);
			}
			invocations.Clear();
			destroys.Clear();
			DOTween.Clear();
			requestedScene = null;
			now = 0f;
			loading = true;
			try {
				build();
			} finally {
				loading = false;
			}
			foreach (GameObject root in roots.ToArray()) {
				Activate(root);
			}
		}

		// Takes an object out of the scene, to be a prefab that Instantiate copies.
		public static GameObject Prefab (GameObject gameObject) {
			roots.Remove(gameObject);
			gameObject.isAsset = true;
			return gameObject;
		}

		// Every object of the scene, parents before their children, active or not.
		public static IEnumerable<GameObject> Objects () {
			foreach (GameObject root in roots.ToArray()) {
				foreach (GameObject gameObject in Tree(root)) {
					yield return gameObject;
				}
			}
		}

		public static void Step (float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			bool started = true;
			while (started) {
				started = false;
				foreach (MonoBehaviour behaviour in Behaviours()) {
					if (!behaviour.started && behaviour.isActiveAndEnabled) {
						behaviour.started = true;
						Send(behaviour, "Start");
						started = true;
					}
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours()) {
				if (behaviour.started && behaviour.isActiveAndEnabled) {
					Send(behaviour, "Update");
				}
			}
			List<Invocation> due = invocations.Where(invocation => invocation.time <= now).OrderBy(invocation => invocation.time).ToList();
			invocations.RemoveAll(due.Contains);
			foreach (Invocation invocation in due) {
				if (!invocation.behaviour.destroyed) {
					Send(invocation.behaviour, invocation.method);
				}
			}
			DOTween.Step(Time.deltaTime);
			List<(Object obj, float time)> dueDestroys = destroys.Where(destroy => destroy.time <= now).ToList();
			destroys.RemoveAll(dueDestroys.Contains);
			foreach ((Object obj, float time) destroy in dueDestroys) {
				DestroyNow(destroy.obj);
			}
		}

		internal static bool Running (GameObject gameObject) {
			Transform root = gameObject.transform;
			while (root.parent != null) {
				root = root.parent;
			}
			return !loading && !root.gameObject.isAsset && !root.gameObject.destroyed;
		}

		// Awake and OnEnable for the scripts that have just become active.
		internal static void Activate (GameObject gameObject) {
			if (!Running(gameObject)) {
				return;
			}
			foreach (GameObject active in Tree(gameObject).Where(each => each.activeInHierarchy)) {
				foreach (MonoBehaviour behaviour in active.components.OfType<MonoBehaviour>().ToArray()) {
					Wake(behaviour);
				}
			}
		}

		internal static void Wake (MonoBehaviour behaviour) {
			if (!behaviour.awoken) {
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
			if (behaviour.enabled && !behaviour.destroyed) {
				Send(behaviour, "OnEnable");
			}
		}

		internal static void Schedule (MonoBehaviour behaviour, string method, float time) {
			invocations.Add(new Invocation { behaviour = behaviour, method = method, time = now + time });
		}

		internal static void Destroy (Object obj, float t) {
			destroys.Add((obj, now + t));
		}

		internal static GameObject Clone (GameObject original, Vector3 position) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, copies);
			copy.name = original.name + "(Clone)";
			foreach (Component component in copies.Values.OfType<Component>()) {
				PointAtCopies(component, copies);
			}
			copy.transform.position = position;
			roots.Add(copy);
			Activate(copy);
			return copy;
		}

		static GameObject CloneTree (GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(original.name, false);
			copy.tag = original.tag;
			copy.SetActive(original.activeSelf);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			if (parent != null) {
				copy.transform.parentTransform = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component component in original.components.Where(each => !(each is Transform))) {
				Component copied = component.Copy();
				copied.gameObject = copy;
				if (copied is MonoBehaviour behaviour) {
					behaviour.awoken = false;
					behaviour.started = false;
				}
				copy.components.Add(copied);
				copies[component] = copied;
			}
			foreach (Transform child in original.transform.children) {
				CloneTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		// A copied field that points into the original's tree points at the copy's part instead.
		static void PointAtCopies (Component component, Dictionary<Object, Object> copies) {
			for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(component);
					if (value is Object obj && copies.TryGetValue(obj, out Object copied)) {
						field.SetValue(component, copied);
					}
				}
			}
		}

		static void DestroyNow (Object obj) {
			if (obj == null || obj.destroyed) {
				return;
			}
			if (obj is GameObject gameObject) {
				foreach (GameObject part in Tree(gameObject)) {
					part.destroyed = true;
					part.components.ForEach(component => component.destroyed = true);
				}
				if (gameObject.transform.parent != null) {
					gameObject.transform.parent.children.Remove(gameObject.transform);
				} else {
					roots.Remove(gameObject);
				}
			} else if (obj is Component component) {
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
		}

		static IEnumerable<GameObject> Tree (GameObject gameObject) {
			yield return gameObject;
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				foreach (GameObject part in Tree(child.gameObject)) {
					yield return part;
				}
			}
		}

		static List<MonoBehaviour> Behaviours () {
			return Objects().Where(each => each.activeInHierarchy).SelectMany(each => each.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Send (MonoBehaviour behaviour, string message) {
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method)) {
				for (Type each = type; method == null && each != typeof(MonoBehaviour); each = each.BaseType) {
					method = each.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, message)] = method;
			}
			if (method == null) {
				return;
			}
			try {
				method.Invoke(behaviour, null);
			} catch (TargetInvocationException e) {
				Report(type.Name + "." + message, e.InnerException);
			}
		}

		// Writes out an exception thrown from a script, as the engine's console does.
		public static void Report (string where, Exception e) {
			Console.WriteLine("Exception in " + where + ": " + e.GetType().Name + ": " + e.Message);
		}

	}

}
