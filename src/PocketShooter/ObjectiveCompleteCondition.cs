/*
 * Becomes satisfied once the current DisableComputers objective reports it has finished. It
 * subscribes on Awake and unsubscribes on Sleep, and does nothing if no such objective exists.
 */
using UnityEngine;

namespace PocketShooter
{
	[System.Serializable]
	public class ObjectiveCompleteCondition : Condition 
	{
		private DisableComputers _disableComputers;

		public override void Awake()
		{
			_disableComputers = ObjectivesHandler.Instance.DisableComputers;
			if(_disableComputers != null)
			{
				_disableComputers.OnFinished += OnObjectiveFinished;
			}
		}

		public override void Sleep()
		{
			if(_disableComputers != null)
			{
				_disableComputers.OnFinished -= OnObjectiveFinished;
			}
		}

		private void OnObjectiveFinished(AbstractObjectiveCondition abstractObjectiveCondition)
		{
			// Nothing here sets it back to false.
			Satisfied = true;
		}
	}
}
