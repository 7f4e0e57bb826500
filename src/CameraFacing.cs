/*
 * Turns the object every frame so its forward side points back toward the main camera, or along
 * the camera's view when reverseFace is set. The selected axis, rotated by the camera, is used as
 * its up direction.
 */
using UnityEngine;


public class CameraFacing : MonoBehaviour
{
	private Camera referenceCamera;
	public bool reverseFace = false; 
	
	public enum Axis { up, down, left, right, forward, back };
	public Axis axis = Axis.up;
	
	public Vector3 GetAxis(Axis refAxis){
		switch (refAxis){
		case Axis.down: 
			return Vector3.down;
		case Axis.forward: 
			return Vector3.forward;
		case Axis.back: 
			return Vector3.back;
		case Axis.left: 
			return Vector3.left;
		case Axis.right: 
			return Vector3.right;
		}
		// Axis.up and any value not listed above fall back to up.
		return Vector3.up;
		
	}

	void Awake ()
	{
		if (!referenceCamera) {
			referenceCamera = Camera.main;
		}
	}
	
	void Update()
	{
		
		// This makes the object look to the camera instead of
		// rotate towards the camera a certain amount. 
        Vector3 targetPos = transform.position + referenceCamera.transform.rotation * 
			(reverseFace ? Vector3.forward : Vector3.back);
        Vector3 targetOrientation = referenceCamera.transform.rotation 
			* GetAxis(axis);
        transform.LookAt(targetPos, targetOrientation);
	}
}
