/*
 * Holds an enemy_min to enemy_max range and the chest bundle ids listed with it.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class LootBundleSelectorDefinition : Definition
    {
        public int enemy_min;
        public int enemy_max;
        public string[] chest_bundle;

        public LootBundleSelectorDefinition()
        {
        }
    }
}
