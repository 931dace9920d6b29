// Stand-in for UnityEngine.Transform: position, scale and parent. Rotation and the parent's scale
// are left out, since nothing here turns or scales a parent.
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component {

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent => parentTransform;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		// Keeps the world position, as the engine does by default.
		public void SetParent (Transform newParent) {
			Vector3 world = position;
			if (parentTransform != null) {
				parentTransform.children.Remove(this);
			} else {
				Engine.roots.Remove(gameObject);
			}
			parentTransform = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			} else {
				Engine.roots.Add(gameObject);
			}
			position = world;
		}

	}

}
