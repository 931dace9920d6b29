using UnityEngine;

/// <summary>
/// Short-lived effect object.
/// </summary>
public class Fire : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
		// Removes itself one second after being spawned.
		Destroy (this.gameObject, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
