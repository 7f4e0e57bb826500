/*
 * Parses A/B test pins (name, variant, tracking position and character) from a pipe-separated
 * config string or from JSON, then answers which variant names apply to a feature. Construction
 * builds a name-to-variants lookup, which also sets the medal and tournament flags, and then a
 * tracking string. When the "Medal" test has variant "a", every lookup also offers "_medal"
 * qualified names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PocketShooter
{
	public class ABTestConfig : System.IComparable
	{
		public readonly string Name;
		public readonly string Variant;

		public readonly int TrackingPos;
		public readonly char TrackingVal;

		/// <summary>
		/// TrackingVal keeps only the first character of "tVal", so an empty "tVal" string throws.
		/// </summary>
		public ABTestConfig(JSONDict json)
		{
			Name = json.Get<string>("name");
			Variant = json.Get<string>("variant");
			TrackingPos = json.Get<int>("tPos");
			TrackingVal = json.Get<string>("tVal")[0];
		}

		/// <summary>
		/// Orders configs by ascending TrackingPos, so sorting puts the highest position last.
		/// </summary>
		public int CompareTo(object other)
		{
			return this.TrackingPos - ((ABTestConfig)other).TrackingPos;
		}
	}

	public class ABTests
	{
		public const string MEDAL_SYSTEM_PSEUDO_VARIANT = "medal";
		private readonly List<ABTestConfig> _testConfigs;
		private readonly Dictionary<string, string[]> _variants;
		private bool _useMedalSystem;
		private bool _useTournament;
		public readonly string TrackingString;

		public ABTests(List<ABTestConfig> testConfigs)
		{
			_testConfigs = testConfigs ?? new List<ABTestConfig>();
			// CreateVariantsLookup also sets _useMedalSystem, which GetVariantNames and
			// UseMedalSystem read.
			_variants = CreateVariantsLookup(_testConfigs);
			// Sorting here reorders the shared list, so GetPinningHeader later lists tests in
			// TrackingPos order.
			TrackingString = CreateTrackingString(_testConfigs);
		}

		public static ABTests GetConfiguredTests()
		{
			var rawString = Config.GetText("abpin");
			if (string.IsNullOrEmpty(rawString))
			{
				return new ABTests(null);
			}

			// Each "name:variant" pair becomes one config with tracking position 0 and the variant
			// as its tracking value; a pair without ':' throws.
			var testConfigs = rawString
				.Split('|')
				.Select(test => test.Split(':'))
				.Select(strings => new ABTestConfig(JSONDict.Wrap(new Dictionary<string, object>
				{
					{"name", strings[0]},
					{"variant", strings[1]},
					{"tPos", 0},
					{"tVal", strings[1]},
				})))
				.ToList();

			return new ABTests(testConfigs);
		}

		public static ABTests FromJSON(Dictionary<string, object> json)
		{
			var testConfigs = JSONDict.Wrap(json).Get<List<ABTestConfig>>("abTests");

			return new ABTests(testConfigs);
		}

		public bool UseMedalSystem()
		{
			return _useMedalSystem;
		}

		public string[] GetVariantNames(string name)
		{
			string[] variants;
			if (!_variants.TryGetValue(name, out variants))
			{
				if (_useMedalSystem)
				{
					variants = new [] { string.Format("{0}_{1}", name, MEDAL_SYSTEM_PSEUDO_VARIANT), name };
				}
				else
				{
					variants = new[] { name };
				}
			}

			return variants;
		}

		/// <summary>
		/// Matches on the "_variant" suffix of any qualified name. For example, with lookup
		/// ["Shop_b", "Shop"], variant "b" matches. While the medal system is on, variant "medal"
		/// matches every name.
		/// </summary>
		public bool IsInVariantGroup(string name, string variant)
		{
			var postFix = "_" + variant;
			return GetVariantNames(name).Any(qualifiedName => qualifiedName.EndsWith(postFix));
		}

		/// <summary>
		/// Produces "name:variant" pairs joined by "|", the same form GetConfiguredTests parses.
		/// </summary>
		public string GetPinningHeader()
		{
			var pinning = CollectionExtension.Join(
				_testConfigs.Select(c => string.Format("{0}:{1}", c.Name, c.Variant)),
				"|"
				);

			return pinning.ToString();
		}

		private Dictionary<string, string[]> CreateVariantsLookup(List<ABTestConfig> testConfigs)
		{
			_useMedalSystem = testConfigs.Any(config => config.Name == "Medal" && config.Variant == "a");
			_useTournament = testConfigs.Any(config => config.Name == "Tournament" && config.Variant == "a");
			PSAssert.Validate(!_useMedalSystem || !_useTournament, "Can't use tournament with medal system");

			var variantsLookup = new Dictionary<string, string[]>();

			foreach (ABTestConfig c in testConfigs)
			{
				if (_useMedalSystem)
				{
					// Names run from most to least specific, e.g. "Shop_medal_b", "Shop_medal",
					// "Shop_b", "Shop". A later config with the same name replaces an earlier one.
					variantsLookup[c.Name] = new[]
					{
						string.Format("{0}_{1}_{2}", c.Name, MEDAL_SYSTEM_PSEUDO_VARIANT, c.Variant),
						string.Format("{0}_{1}", c.Name, MEDAL_SYSTEM_PSEUDO_VARIANT),
						string.Format("{0}_{1}", c.Name, c.Variant),
						c.Name
					};
				}
				else
				{
					variantsLookup[c.Name] = new[] { string.Format("{0}_{1}", c.Name, c.Variant), c.Name };
				}
			}
			return variantsLookup;
		}

		private string CreateTrackingString(List<ABTestConfig> testConfigs)
		{
			if (testConfigs.Count == 0)
			{
				return string.Empty;
			}

			testConfigs.Sort();

			// The string is one longer than the highest position and padded with '-'. For example,
			// positions 0 and 2 with values 'a' and 'b' give "a-b".
			var trackingString = new StringBuilder(new string('-', testConfigs[testConfigs.Count - 1].TrackingPos + 1));
			foreach (var testConfig in testConfigs)
			{
				trackingString[testConfig.TrackingPos] = testConfig.TrackingVal;
			}

			return trackingString.ToString();
		}
	}
}
