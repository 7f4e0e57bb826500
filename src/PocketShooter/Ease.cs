using System;

namespace PocketShooter
{
    /// <summary>
    /// Easing equations: the value at time t of a move from b by c over duration d.
    /// </summary>
    public static class Ease
    {
        public static double Linear(double t, double b, double c, double d)
        {
            return c * t / d + b;
        }

        public static double SineEaseIn(double t, double b, double c, double d)
        {
            return -c * Math.Cos(t / d * (Math.PI / 2)) + c + b;
        }
    }
}
