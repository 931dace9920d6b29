/*
 * Component whose Start and Update are empty, so it adds no per-frame behaviour.
 */
using UnityEngine;

public class HarpyBehavior : MonoBehaviour {



	private void Start () {
		
	}


	private void Update () {
		
	}

}
