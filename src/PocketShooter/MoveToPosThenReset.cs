using UnityEngine;

namespace PocketShooter {
	/// <summary>
	/// Purpose:	Move the attached transform to a position relative to its start, repeating on a timed loop when completed.
	/// Instructions:	Attach this script to the intended transform to move it.
	/// Usage:	This should be attached to an object. It will 
	///			track how long it has been active and move that object to a position.
	///			After it reaches it's intended position it will reset itself back to it's start position.  It will
	///			then move to the intended position again.
	///			The result is that it will repeatedly move from start to finish/destination.
	/// Output:	Moving an object back and forth from a start point relative to the effects of the curves used.
	/// </summary>
	public class MoveToPosThenReset : MonoBehaviour {
	
	    /// <summary>
	    /// Scaled per axis by the curve values, so a zero component keeps that axis still whatever
	    /// its curve does.
	    /// </summary>
	    public Vector3 direction;
	    public AnimationCurve moveCurveX = AnimationCurve.Linear(0, 0, 1, 1);
	    public AnimationCurve moveCurveY = AnimationCurve.Linear(0, 0, 1, 1);
	    public AnimationCurve moveCurveZ = AnimationCurve.Linear(0, 0, 1, 1);
	    private Vector3 newDirection;
	    public float meterPerSecond = 4;
	    public float maxDistance = 4;
	    private Vector3 storedPos;
	    private float meterLerp = 0;
	    public bool repeat = true;
		public float repeatPhase = 0;
		public bool randomRepeatPhaseOnStartup = false;
	    public bool localAxis;
	
	
	    /// <summary>
	    /// Start of the monobehaviour lifecycle, setting up the target position 
	    /// as well as the current distance countered towards it moving in the intended path.
	    /// </summary>
	    private void OnEnable() {
	        // The start point is recaptured on every enable, so the loop restarts from wherever
	        // the object sits when re-enabled.
	        storedPos = transform.localPosition;
	        meterLerp = 0;
	    	// Only when the flag is set is the inspector phase replaced, with a value in [0, 1),
	    	// so copies of the object fall out of step.
	    	if (randomRepeatPhaseOnStartup) {	    		
	    		repeatPhase = Random.value;
	    	}
	    }
	
	    /// <summary>
	    /// Normal mondobehaviour lifecycle for the use of the script.
	    /// </summary>
	    private void Update() {
	        // Repeat mode is driven by Time.time rather than accumulated deltas, so position
	        // depends only on clock and phase. One cycle lasts maxDistance / meterPerSecond
	        // seconds: 4 / 4 gives a 1 second loop. A maxDistance of zero divides by zero here.
	        if (repeat) {
				if (localAxis) {
		            // The curves return fractions of maxDistance; with the default linear curves
		            // and phase 0.25, t = 0.25 gives an offset of 1 meter along direction when
		            // maxDistance is 4.
		            transform.localPosition = storedPos + transform.TransformDirection(Vector3.Scale(direction, new Vector3(	moveCurveX.Evaluate(Mathf.Repeat((Time.time * (meterPerSecond / maxDistance)) + repeatPhase, 1)) * maxDistance,
		                                                                                                                        moveCurveY.Evaluate(Mathf.Repeat((Time.time * (meterPerSecond / maxDistance)) + repeatPhase, 1)) * maxDistance,
		                                                                                                                        moveCurveZ.Evaluate(Mathf.Repeat((Time.time * (meterPerSecond / maxDistance)) + repeatPhase, 1)) * maxDistance))
		                                                                                                                        );      
				} else {
		            transform.localPosition = storedPos + Vector3.Scale(direction, new Vector3(	moveCurveX.Evaluate(Mathf.Repeat((Time.time * (meterPerSecond / maxDistance)) + repeatPhase, 1)) * maxDistance,
		                                                                                        moveCurveY.Evaluate(Mathf.Repeat((Time.time * (meterPerSecond / maxDistance)) + repeatPhase, 1)) * maxDistance,
		                                                                                        moveCurveZ.Evaluate(Mathf.Repeat((Time.time * (meterPerSecond / maxDistance)) + repeatPhase, 1)) * maxDistance))
		                                                                                        ;                          		
				}
	        } else {
	            // Without repeat the object travels once and stops at maxDistance; the clamp also
	            // keeps it at the start if meterPerSecond is negative.
	            meterLerp += Time.deltaTime * meterPerSecond;
	            meterLerp = Mathf.Clamp(meterLerp, 0, maxDistance);
	            if (localAxis) {
	            	// TransformDirection uses the current rotation, so a rotating object bends its
	            	// path each frame.
	            	transform.localPosition = storedPos + meterLerp * transform.TransformDirection(direction);
	            } else {
	            	transform.localPosition = storedPos + meterLerp * direction;
	            }
	        }
	    }
	}
}
