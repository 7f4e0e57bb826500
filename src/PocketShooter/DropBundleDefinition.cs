/*
 * Holds parallel pack and chance arrays read from pack_N and chance_N columns.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class DropBundleDefinition : Definition
    {
        public string[] pack;
        public int[] chance;

        public DropBundleDefinition()
        {
        }
    }
}
