/*
 * Parses AI text read row by row as cell arrays, in two sections that share one reader and the
 * column-to-schedule map. The first row names one schedule per column, and the following rows up
 * to a "---" line add parsed tasks to the schedule of their column. Each profile after that is an
 * id row followed by bracketed state rows, each with condition rows whose cells become predicates
 * on their column's schedule. Schedules must be read before profiles, because the profile section
 * resolves columns through the map built by the schedule section.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

namespace PocketShooter
{
	public class AIDefinitionParser : TSVParser 
	{
		private const string DELIMITER = "---";

		/// <summary>
		/// Maps a column index to the schedule declared in that column of the first row; tasks and
		/// predicates look up their column here.
		/// </summary>
		private Dictionary<int, ScheduleDefinition> _schedules;

		public override object Parse(string text)
		{
			Reader = new StringReader(text);

			var schedules = new List<ScheduleDefinition>();
			var profiles = new List<ProfileDefinition>();

			CreateSchedules(text, schedules);
			CreateProfiles(profiles);

			return Tuple.Create(schedules, profiles);
		}

		private void CreateSchedules(string text, List<ScheduleDefinition> schedules)
		{
			_schedules = new Dictionary<int, ScheduleDefinition>();

			// Create schedule identifiers
			var rootSchedule = ReadLine();
			// Column 0 is never a schedule id. An empty header cell leaves its column unmapped, so
			// a task or predicate in that column throws KeyNotFoundException.
			for(int j = 1; j < rootSchedule.Length; j++)
			{
				var sID = rootSchedule[j];
				if(string.IsNullOrEmpty(sID))
					continue;
				
				var schedule = new ScheduleDefinition();
				schedule.id = sID;
				// For a header row of "", "patrol", "", "guard", only keys 1 and 3 are set.
				_schedules[j] = schedule;
				schedules.Add(schedule);
			}

			// Add special scheduled events
			for(var line = ReadLine(); !IsEOF(line) && !IsDelimiter(line); line = ReadLine())
			{
				for(int j = 1; j < line.Length; j++)
				{
					var s = line[j];
					if(string.IsNullOrEmpty(s))
						continue;
					var definition = (FunctionDefinition)AIGrammar.Parse(s);
					_schedules[j].Tasks.Add(definition);
				}
			}
		}

		private void CreateProfiles(List<ProfileDefinition> profiles)
		{
			// Create profiles and states
			for(var line = ReadLine(); !IsEOF(line); line = ReadLine())
			{
				var profile = new ProfileDefinition();
				// The delimiter that ended the previous section has already been consumed, so this
				// row is the profile's id row.
				profile.id = line[0];

				// Create states
				line = ReadLine();
				while(!IsEOF(line) && !IsDelimiter(line))
				{
					// Substring drops the first and last character, so "[attack]" gives "attack".
					// The row returned is the one that stopped the condition scan: the next state,
					// a delimiter or EOF.
					line = CreateState(profile, line[0].Substring(1, line[0].Length-2));
				}
				profiles.Add(profile);
			}
		}

		private string[] CreateState(ProfileDefinition profile, string id)
		{
			var state = new AIStateDefinition();
			state.id = id;
			profile.States.Add(state);

			return CreateConditions(state);
		}

		private string[] CreateConditions(AIStateDefinition state)
		{
			// Create conditions
			var line = ReadLine();
			// A first cell starting with "[" begins the next state, so the scan stops and hands
			// that row back rather than losing it.
			for(; !IsEOF(line) && !IsDelimiter(line) && !line[0].StartsWith("["); line = ReadLine())
			{
				var c = new ConditionDefinition((FunctionDefinition)AIGrammar.Parse(line[0]));
				for(int j = 1; j < line.Length; j++)
				{
					var value = line[j];
					if(string.IsNullOrEmpty(value))
						continue;
					// Each non-empty cell becomes a predicate for the schedule in that column.
					// float.Parse reads a dot as the decimal point on any locale and throws on
					// malformed text.
					var p = new Predicate(_schedules[j].id, float.Parse(value, System.Globalization.CultureInfo.InvariantCulture));
					c.Predicates.Add(p);
				}
				// The state stores the runtime Condition built by the factory, not the definition.
				var condition = ConditionFactory.Create(c);
				state.Conditions.Add(condition);
			}

			return line;
		}

		private bool IsDelimiter(string[] line)
		{
			// EOF is checked first so an end-of-input line is never indexed.
			return !IsEOF(line) && line[0].StartsWith(DELIMITER);
		}
	}
}
