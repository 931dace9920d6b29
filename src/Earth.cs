using UnityEngine;

/// <summary>
/// Earth effect object, tagged "Wall". The night and day tint leaves it alone while it is
/// disappearing.
/// </summary>
public class Earth : MonoBehaviour {

	public bool isDisappearing;

}
