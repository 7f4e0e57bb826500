/*
 * Parses small tab-separated tables the way definition files are read, then checks how a row turns
 * a level into a stat and how the equation solver reports results and unknown IDs.
 */
using System.Collections.Generic;
using PocketShooter;
using Xunit;

namespace Game.Tests
{
    public class EquationTests : DefinitionsTest
    {
        [Fact]
        public void AStatFollowsItsEquationWithinTheRowsLevelRange()
        {
            var rows = (List<EnemyHealthDefinition>)new DefinitionParser<EnemyHealthDefinition>().Parse(
                "id\tlevel_min\tlevel_max\thealth_value\thealth_equation\n" +
                "grunt\t1\t5\t0\tenemy_health\n" +
                "drone\t1\t5\t80\t\n");
            EnemyHealthDefinition grunt = rows[0];

            grunt.SetLevel(3);
            Assert.Equal(250f, grunt.Health);
            // Level 9 is past the row's level_max of 5, and the health stays at 350 instead of
            // growing further.
            grunt.SetLevel(9);
            Assert.Equal(350f, grunt.Health);
            // The drone row has no equation, so its health_value of 80 holds at any level.
            rows[1].SetLevel(3);
            Assert.Equal(80f, rows[1].Health);
        }

        [Fact]
        public void ConversionsRoundByTheEquationsRuleAndAnUnknownIdIsAnError()
        {
            string error = string.Empty;

            // Solve reports problems through the ref string, which stays empty on success and
            // names the unknown ID on failure.
            Assert.Equal(7f, EquationSolver.Solve("coin_conversion", 550, ref error));
            Assert.Equal(string.Empty, error);
            EquationSolver.Solve("missing", 1, ref error);
            Assert.Contains("missing", error);
        }
    }
}
