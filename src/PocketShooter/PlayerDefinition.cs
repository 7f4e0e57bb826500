using System;

namespace PocketShooter
{
    [Serializable]
    public class PlayerDefinition : Definition, IMovableDefinition
    {
        /// <summary>
        /// The id of the player's XP curve in the XP table.
        /// </summary>
        [MustCrossCheckWith(IdType.XP, false)]
        public string xp;
        public float speed;
        public float rotation_speed;

        public PlayerDefinition() { }

        /// <summary>
        /// The XP curve named by xp. Not a column: the definitions loader sets it after loading
        /// the XP table, and it stays null until then.
        /// </summary>
        public XPDefinition XPDefinition { get; set; }

        public float Speed()
        {
            return speed;
        }

        public float RotationSpeed()
        {
            return rotation_speed;
        }

        /// <summary>
        /// The player walks.
        /// </summary>
        public bool CanFly()
        {
            return false;
        }

        /// <summary>
        /// Only the enemies' AI reads how far a unit may move on its own.
        /// </summary>
        public float RangeMovement()
        {
            return 0f;
        }
    }
}
