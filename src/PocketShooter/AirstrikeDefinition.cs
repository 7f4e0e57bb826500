/*
 * Holds an airstrike's target cap, damage, delay and price; Cost builds a new Item from cost_id
 * and cost_amount on each call.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class AirstrikeDefinition : Definition
    {
        public int maximum_targets;
        public int damage;
        public int delay;
        public string cost_id;
        public int cost_amount;

        public AirstrikeDefinition()
        {}

        public Item Cost() { return new Item(cost_id, cost_amount); }
    }
}
