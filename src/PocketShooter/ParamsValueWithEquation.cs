using System;

namespace PocketShooter
{
    /// <summary>
    /// A stat that grows with level: columns &lt;field&gt;_value and &lt;field&gt;_equation. Without an
    /// equation the value is fixed; with one, the equation is evaluated at the level, kept within
    /// the row's level_min..level_max.
    /// </summary>
    [Serializable]
    public class ParamsValueWithEquation : Params
    {
        protected float value;
        protected string equation;

        public float getValue(int level, int levelMin, int levelMax)
        {
            if (string.IsNullOrEmpty(equation))
                return value;

            int x = Math.Max(levelMin, Math.Min(levelMax, level));
            string error = string.Empty;
            float result = EquationSolver.Solve(equation, x, ref error);
            if (!string.IsNullOrEmpty(error))
                PSDebug.LogError("ParamsValueWithEquation: {0}", error);
            return result;
        }
    }
}
