/*
 * Holds one combo tier row: coin and XP modifiers checked to be at least 0, plus an unchecked
 * score multiplier.
 */
using System;
namespace PocketShooter {
    [Serializable]
    public class ComboDefinition : Definition {
        [MustBeFloatNotSmallerThan(0f)]
        public float coin_mod;

        [MustBeFloatNotSmallerThan(0f)]
        public float xp_mod;

        public float score_multiplier;
        public int tier;

        public ComboDefinition() {}
    }
}
