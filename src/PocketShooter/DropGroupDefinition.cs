/*
 * Holds parallel item and amount arrays from item_N and amount_N columns.
 */
using System;

namespace PocketShooter {
    [Serializable]
    public class DropGroupDefinition : Definition {
        public string[] item;
        public int[] amount;

        public DropGroupDefinition() {}
    }
}
