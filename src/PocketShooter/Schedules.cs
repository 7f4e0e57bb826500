/*
 * A schedule definition is an id with an ordered list of function definitions. Schedules keeps
 * them in a serializable registry and builds a Schedule from a definition on request by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PocketShooter
{
	[Serializable]
	public class ScheduleDefinition : Definition
	{
		public ScheduleDefinition()
		{
			Tasks = new List<FunctionDefinition>();
		}

		public override bool IsTest
		{
			get { return id.StartsWith("_test_"); }
		}

        public List<FunctionDefinition> Tasks { get; private set; }

        public new string ToString()
		{
			return "[ScheduleDefinition(id=" + id + ", tasks=[\n\t"
				   + string.Join("\n\t", Tasks.Select(x => x.ToString()).ToArray())
				   + "\n])]";
		}
	}

	[Serializable]
    public class Schedules : Registry<ScheduleDefinition>
    {
        public Schedules()
        {
        }
		
        /// <summary>
        /// Throws ArgumentException rather than returning null when Get finds no definition for the
        /// id. Each call builds a new Schedule.
        /// </summary>
        public Schedule CreateSchedule(string id)
		{
			var schedule_definition = Get(id);
			if (schedule_definition == null)
				throw new ArgumentException("CachedSchedules id invalid: " + id);
			return new Schedule(schedule_definition);
		}
	}
}
