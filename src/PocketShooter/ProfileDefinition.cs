/*
 * A serializable AI profile: an id plus its list of state definitions, which can be searched by
 * id. Ids beginning "_test_" mark test profiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
	[Serializable]
	public class ProfileDefinition : Definition
	{
		public ProfileDefinition()
		{
			States = new List<AIStateDefinition>();
		}

		public override bool IsTest
		{
			get { return id.StartsWith("_test_"); }
		}

        public List<AIStateDefinition> States { get; private set; }

        /// <summary>
        /// Scans the list in order and returns the first matching state, or null when none matches.
        /// </summary>
        public AIStateDefinition GetStateDefinition(string id)
		{
			foreach (var state in States)
				if (state.id == id)
					return state;
			return null;
		}

		/// <summary>
		/// Declared with new, so this runs only when called through a ProfileDefinition reference.
		/// </summary>
		public new string ToString()
		{
			return "[ProfileDefinition(id=" + id + ", conditions=[\n\t"
				   + string.Join("\n\t", States.Select(x => x.ToString()).ToArray())
				   + "\n])]";
		}
	}
}
