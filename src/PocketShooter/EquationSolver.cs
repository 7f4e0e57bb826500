using System;

namespace PocketShooter
{
    /// <summary>
    /// Evaluates an equation of the equations table at x. x is first clamped to start_x..end_x
    /// when the equation gives a range (end_x above start_x). The forms, with constants a..f:
    /// constant a; polynomial a + b x + c x^2 + d x^3 + e x^4 + f x^5; power a x^b + c;
    /// exponential a b^x + c; linearSegment from a at start_x to b at end_x; step a + b for each
    /// whole c that x lies above start_x; sigmoid from a to b around d with steepness c.
    /// The result is then rounded by the equation's rule and direction.
    /// </summary>
    public static class EquationSolver
    {
        public static float Solve(string equationId, float x, ref string error)
        {
            var equation = Definitions.Equations.AllDictionary.Get(equationId);
            if (equation == null)
            {
                error = "unknown equation: " + equationId;
                return 0f;
            }
            return Solve(equation, x);
        }

        public static float Solve(EquationDefinition equation, float x)
        {
            if (equation.EndX > equation.StartX)
                x = Math.Max(equation.StartX, Math.Min(equation.EndX, x));

            double a = equation.ConstA, b = equation.ConstB, c = equation.ConstC;
            double d = equation.ConstD, e = equation.ConstE, f = equation.ConstF;
            double result;
            switch (equation.EquationType)
            {
                case EquationType.polynomial:
                    result = a + x * (b + x * (c + x * (d + x * (e + x * f))));
                    break;
                case EquationType.power:
                    result = a * Math.Pow(x, b) + c;
                    break;
                case EquationType.exponential:
                    result = a * Math.Pow(b, x) + c;
                    break;
                case EquationType.linearSegment:
                    double span = equation.EndX - equation.StartX;
                    result = span > 0 ? a + (b - a) * (x - equation.StartX) / span : a;
                    break;
                case EquationType.step:
                    result = a + (c > 0 ? b * Math.Floor((x - equation.StartX) / c) : 0);
                    break;
                case EquationType.sigmoid:
                    result = a + (b - a) / (1 + Math.Exp(-c * (x - d)));
                    break;
                default:
                    result = a;
                    break;
            }
            return (float)Round(result, equation);
        }

        static double Round(double value, EquationDefinition equation)
        {
            double unit;
            switch (equation.RoundingRule)
            {
                case RoundingRule.roundToInt:
                    unit = 1;
                    break;
                case RoundingRule.roundToC:
                    unit = equation.RoundingC;
                    break;
                default:
                    return value;
            }
            if (unit <= 0)
                return value;

            double steps = value / unit;
            switch (equation.RoundingDirection)
            {
                case RoundingDirection.up:
                    steps = Math.Ceiling(steps);
                    break;
                case RoundingDirection.down:
                    steps = Math.Floor(steps);
                    break;
                case RoundingDirection.halfUp:
                    steps = Math.Floor(steps + 0.5);
                    break;
                default:
                    steps = Math.Round(steps);
                    break;
            }
            return steps * unit;
        }
    }
}
