using UnityEngine;

/// <summary>
/// The pressed and released slot positions, which Button stores.
/// </summary>
public class Sorting : MonoBehaviour {
	public Vector3 NowPosition;
	public Vector3 releasePosition;
}
