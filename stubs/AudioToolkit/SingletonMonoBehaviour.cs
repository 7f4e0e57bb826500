// Stand-in for the audio toolkit's SingletonMonoBehaviour<T>: one instance of T, created on request from the
// prefab given to SetSingletonAutoCreate (or from an empty GameObject).
using UnityEngine;

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T s_Instance;
    static GameObject s_AutoCreatePrefab;

    public static void SetSingletonAutoCreate(GameObject autoCreatePrefab)
    {
        s_AutoCreatePrefab = autoCreatePrefab;
    }

    public static bool DoesInstanceExist()
    {
        return s_Instance != null;
    }

    // Returns the instance, creating it when there is none (a destroyed instance counts as none).
    public static T ActivateSingletonInstance()
    {
        if (s_Instance != null) return s_Instance;
        GameObject go = s_AutoCreatePrefab != null ? Object.Instantiate(s_AutoCreatePrefab) : new GameObject(typeof(T).Name);
        s_Instance = go.GetComponent<T>();
        if (s_Instance == null) s_Instance = go.AddComponent<T>();
        return s_Instance;
    }
}
