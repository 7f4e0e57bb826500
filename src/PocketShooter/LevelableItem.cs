using System;
using System.Collections.Generic;

namespace PocketShooter
{
    /// <summary>
    /// An item kept one by one, told apart by its UUID, with a level and XP. A saved entry without
    /// a "uuid" gets a new one, so several copies can be built from one entry.
    /// </summary>
    public class LevelableItem : Item
    {
        public LevelableItem()
        {
            UUID = Guid.NewGuid().ToString();
        }

        public LevelableItem(string id) : base(id, 1)
        {
            UUID = Guid.NewGuid().ToString();
        }

        public string UUID { get; private set; }

        public int Level { get; protected set; }

        public int XP { get; set; }

        public override void FromJson(Dictionary<string, object> json)
        {
            base.FromJson(json);
            Amount = 1;
            UUID = (string)json.Get("uuid", null) ?? UUID;
            Level = Convert.ToInt32(json.Get("level", (long)Level));
            XP = Convert.ToInt32(json.Get("xp", 0L));
        }

        public override Dictionary<string, object> AsJson()
        {
            return new Dictionary<string, object>
            {
                { "id", Id },
                { "level", Level },
                { "xp", XP }
            };
        }

        public override string ToString()
        {
            return string.Format("[{0} Id={1} UUID={2} Level={3} XP={4}]", GetType().Name, Id, UUID, Level, XP);
        }
    }
}
