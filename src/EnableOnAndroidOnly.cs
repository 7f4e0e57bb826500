using UnityEngine;

/// <summary>
/// Survives scene loads; target is switched on once, when this object wakes, on Android only.
/// </summary>
public class EnableOnAndroidOnly : MonoBehaviour {

    public GameObject target;

    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(gameObject);

        if (Application.platform == RuntimePlatform.Android)
            target.SetActive(true);
    }
}
