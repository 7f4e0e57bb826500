/*
 * Successful-melee reaction. It waits until its state is entered and has reached progress 0.6
 * before firing OnOutro. Unlike most animations here, it neither fires OnIntro nor calls Stop.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class MeleeSuccessAnimation : Animation
	{
        public MeleeSuccessAnimation() : base(States.Base.MeleeSuccess, "MeleeSuccess", true)
		{
        }
        
        override internal IEnumerator Awake()
		{	
			yield return WaitForState(0);

            
            yield return WaitWhileState(0.6f);
			
            OnOutro.Invoke();
		}

        
    }
}
