/*
 * Sets the unit's invulnerability to the constructor flag and completes within Awake. The task
 * cannot be cancelled.
 */
namespace PocketShooter
{
	public class InvulTask : Task
	{
		private readonly bool _toggleState;

		public InvulTask(bool toggleState)
		{
			_toggleState = toggleState;
		}
		
		public override bool IsValid()
		{
			return true;
		}
		
		public override void Awake()
		{
			IsCancelable = false;
			var unit = AI.GetComponent<Unit>();
			PSAssert.Validate(unit != null, "invalid unit component");
			unit.Invulnerable = _toggleState;
			Complete();
		}
	}
}
