/*
 * Describes one AI state: its id and the runtime conditions built for it. Ids starting with
 * "_test_" mark a test definition.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
	[System.Serializable]
	public class AIStateDefinition : Definition 
	{
		public const string DEFAULT = "default";

		public List<Condition> Conditions  { get; private set; }

		public override bool IsTest { get { return id.StartsWith("_test_"); } }

		public AIStateDefinition()
		{
			Conditions = new List<Condition>();
		}

		public new string ToString()
		{
			// Declared with new, so it runs only through an AIStateDefinition reference.
			return "[AIStateDefinition(id="+id+", conditions=[\n\t"+string.Join("\n\t", Conditions.Select(x => x.ToString()).ToArray())+"\n])]";
		}
	}
}
