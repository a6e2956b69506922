using UnityEngine;

/// <summary>
/// The loading overlay (child 0), kept across scene loads; a copy in a reloaded scene removes itself.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	public static LoadingScreen instance;

	public bool Display {
		get { return transform.GetChild(0).gameObject.activeSelf; }
		set { transform.GetChild(0).gameObject.SetActive(value); }
	}
	void Awake () {
		if (instance != null) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
