using System;

namespace PocketShooter
{
    [Serializable]
    public class PlayerDefinition : Definition
    {
        /// <summary>
        /// The id of the player's XP curve in the XP table.
        /// </summary>
        [MustCrossCheckWith(IdType.XP, false)]
        public string xp;

        public PlayerDefinition() { }

        /// <summary>
        /// The XP curve named by xp. Not a column: the definitions loader sets it after loading
        /// the XP table, and it stays null until then.
        /// </summary>
        public XPDefinition XPDefinition { get; set; }
    }
}
