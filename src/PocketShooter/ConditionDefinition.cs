/*
 * Takes a parsed function's id and its parameter list, which is shared rather than cloned, and
 * holds the per-schedule predicates taken from a condition row.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PocketShooter
{
	[System.Serializable]
	public class ConditionDefinition : FunctionDefinition
	{
		public const string DEFAULT = "default";

		public List<Predicate> Predicates { get; private set; }

		public ConditionDefinition(FunctionDefinition d)
		{
			id = d.id;
			Parameters = d.Parameters;
			Predicates = new List<Predicate>();
		}
	}
}
