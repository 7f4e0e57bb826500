/*
 * A named call with ordered parameters; ToString gives the bare id when there are none, else id
 * "wait" with 3 and 5 gives "wait(3,5)".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


namespace PocketShooter
{
	[System.Serializable]
	public class FunctionDefinition : Definition
	{
		public List<object> Parameters { get; protected set; }

		public FunctionDefinition()
		{
			Parameters = new List<object>();
		}

		public override string ToString()
		{
			if(Parameters.Count == 0)
				return id;

			return id+"("+string.Join(",", Parameters.Select(x => x.ToString()).ToArray())+")";
		}
	}
}
