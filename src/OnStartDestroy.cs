using UnityEngine;

public class OnStartDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Destroyed at the end of its first frame, so Awake and OnEnable still run.
        Destroy(transform.gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
