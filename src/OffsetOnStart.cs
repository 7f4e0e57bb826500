using UnityEngine;

public class OffsetOnStart : MonoBehaviour {

    public Vector3 offsetposition;
    /// <summary>
    /// Assigns an absolute world position; the value is not added to the current one.
    /// </summary>
    void Awake () {
        transform.position = offsetposition;
    }
	
	// Update is called once per frame
	void Update () {
	
        
	}
}
