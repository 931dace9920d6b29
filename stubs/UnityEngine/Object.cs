// Stand-in for UnityEngine.Object, the base of every engine object: its name, Instantiate and Destroy.
namespace UnityEngine {

	public class Object {

		internal bool destroyed;

		public virtual string name { get; set; }

		// Copies the original with its children and components, as the engine copies a prefab.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			return Engine.Clone(original as GameObject, position) as T;
		}

		// Destroys the object after t seconds, at the end of that frame at the earliest.
		public static void Destroy (Object obj, float t = 0f) {
			Engine.Destroy(obj, t);
		}

	}

}
