/*
 * Upper-body reload that lasts exactly the ReloadTimeSeconds of the weapon definition, then fires
 * OnIntro and stops. The controller's object must have a Weapon component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	public class ReloadAnimation : Animation
	{
		public ReloadAnimation () : base(States.Upper.Reload, "Reload", false)
		{}

		override internal IEnumerator Awake()
		{
			float time = Controller.GetComponent<Weapon>().Definition.ReloadTimeSeconds;

			yield return new WaitForSeconds(time);

			OnIntro.Invoke();

			Stop();
		}
	}
}
