/*
 * Failed-melee reaction. It waits for its state to begin and reach progress 0.6, then fires
 * OnOutro. It fires no OnIntro and does not call Stop itself.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class MeleeFailedAnimation : Animation
	{
        public MeleeFailedAnimation() : base(States.Base.MeleeFailed, "MeleeFailed", true)
		{}
        
        override internal IEnumerator Awake()
		{	
			yield return WaitForState(0);

            
            yield return WaitWhileState(0.6f);
			
            OnOutro.Invoke();
		}

        
    }
}
