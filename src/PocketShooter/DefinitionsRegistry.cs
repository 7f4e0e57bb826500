/*
 * Base for every definition registry. Load fills All from a file, using the injected parser if one
 * exists or a default DefinitionParser<T> otherwise. It then calls CacheOnDictionary, which
 * indexes the definitions by ID(). Subclasses override CacheOnDictionary to sort or reshape All
 * before the base indexing runs. Id lookups go through the dictionary, while HasName scans the
 * list.
 */
using System;
using System.Collections.Generic;

namespace PocketShooter
{
	[Serializable]
	public class DefinitionsRegistry<T> : IDefinitionsRegistry where T : Definition, new()
	{
		/// <summary>
		/// Not serialized, so a deserialized registry has a null parser and Load falls back to the
		/// default parser.
		/// </summary>
		[NonSerialized]
		private IParser _parser;

		public DefinitionsRegistry(IParser parser = null)
		{
			_parser = parser;
		}

		public List<T> All
		{
			get;
			protected set;
		}

		private readonly Dictionary<string, T> _allDictionary = new Dictionary<string, T>();
		public Dictionary<string, T> AllDictionary { get { return _allDictionary; } }

		public virtual void Load(string path)
		{
			if (_parser != null)
			{
				// The as cast yields null if the loader returns a list of another type.
				All = DefinitionLoader.FromFile(_parser, path) as List<T>;
			}
			else
			{
				All = DefinitionLoader.FromFile<DefinitionParser<T>>(path) as List<T>;
			}
			
			CacheOnDictionary();
		}

		protected virtual void CacheOnDictionary()
		{
			foreach (var definition in All)
			{
				// Null ids are skipped. The first definition with a given id wins, and later
				// duplicates stay in All but cannot be reached by id. Load does not clear the
				// dictionary first.
				if (definition.ID() != null && !AllDictionary.ContainsKey(definition.ID()))
				{
					AllDictionary.Add(definition.ID(), definition);
				}
			}
		}

		public T this[int i]
		{
			get { return All[i]; }
		}

		/// <summary>
		/// Returns whatever Clone gives for the stored definition, or null when the id lookup
		/// fails.
		/// </summary>
		public virtual T GetCloneByID(string id)
		{
			var definition = GetByID(id);
			if (definition == null)
			{
				return null;
			}
			
			return definition.Clone() as T;
		}
		
		public virtual T GetByID(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				// Null or empty ids are logged as errors. Ids that are simply missing are only
				// logged as warnings below.
				PSDebug.LogError("Attempting to look up an empty id for {0}", typeof(T));
				return null;
			}
			
			var result = AllDictionary.Get(id);
			
			if (result == null)
			{
				PSDebug.LogWarning("Could not find definition for id: {0}", id);
			}
			
			return result;
		}

		public bool HasName(string name)
		{
			foreach (var definition in All)
			{
				if (definition.name == name) return true;
			}
			return false;
		}

		public bool HasID(string id)
		{
			return AllDictionary.ContainsKey(id);
		}

		public void Clear()
		{
			// All is null until Load has run.
			if (All != null)
			{
				All.Clear();
			}
			_allDictionary.Clear();
		}
	}
}
