namespace PocketShooter.Animations
{
    /// <summary>
    /// The animator states the animations play and wait for, by layer: Base (the body), Upper (the
    /// arms and weapon) and Torso (hit reactions). NullState is on no layer, for an animation with no
    /// state of its own.
    /// </summary>
    public static class States
    {
        public static readonly State NullState = new State("Null", -1);

        public static class Base
        {
            public static readonly State Idle = new State("Base Layer.Idle", 0);
            public static readonly State Run = new State("Base Layer.Run", 0);
            public static readonly State Cover = new State("Base Layer.Cover", 0);
            public static readonly State Jump = new State("Base Layer.Jump", 0);
            public static readonly State Melee = new State("Base Layer.Melee", 0);
            public static readonly State MeleeFailed = new State("Base Layer.MeleeFailed", 0);
            public static readonly State MeleeSuccess = new State("Base Layer.MeleeSuccess", 0);
            public static readonly State Revive = new State("Base Layer.Revive", 0);
            public static readonly State Enraged = new State("Base Layer.Enraged", 0);
            public static readonly State Die = new State("Base Layer.Die", 0);
            public static readonly State Accomplished = new State("Base Layer.Accomplished", 0);
        }

        public static class Upper
        {
            public static readonly State Aim = new State("Upper.Aim", 1);
            public static readonly State Fire = new State("Upper.Fire", 1);
            public static readonly State Reload = new State("Upper.Reload", 1);
            public static readonly State Unsheate = new State("Upper.Unsheate", 1);
            public static readonly State AirStrike = new State("Upper.AirStrike", 1);
        }

        public static class Torso
        {
            public static readonly State GetHit = new State("Torso.GetHit", 2);
        }
    }
}
