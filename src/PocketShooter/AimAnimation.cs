using System.Collections;
using UnityEngine;
using PocketShooter.Animations;

namespace PocketShooter
{
	/// <summary>
	/// Upper-layer aim at a target: the unit turns to face it horizontally, then OnIntro tells the
	/// weapon it may fire. It keeps playing until stopped.
	/// </summary>
	public class AimAnimation : Animation
	{
		private Transform _target;

		public AimAnimation () : base(States.Upper.Aim, "Aim", false)
		{}

		public void Play(Transform target)
		{
			_target = target;
			Play();
		}

		override internal IEnumerator Awake()
		{
			if (_target != null)
			{
				Vector3 direction = _target.position - Controller.transform.position;
				direction.y = 0;
				if (direction.sqrMagnitude > 0f)
				{
					Controller.transform.rotation = Quaternion.LookRotation(direction);
				}
			}

			OnIntro.Invoke();
			yield break;
		}
	}
}
