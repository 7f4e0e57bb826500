/*
 * Component that only declares private canvas object and Canvas component fields.
 */
using UnityEngine;

public class DisableCanvas  : MonoBehaviour {

	private GameObject canvas;
	private Canvas canvasComponent;
	
}
