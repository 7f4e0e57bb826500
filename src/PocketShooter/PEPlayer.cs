/*
 * Holds the player's currencies, XP and last refill time, and converts them to and from the nested
 * dictionary used in saves. XP added at runtime is capped at the maximum from the player
 * definition, and Level is derived from XP on each read. FromJson accepts exactly one of xp or
 * level, turning a level into XP through the definition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    public class PEPlayer
    {
        private PlayerDefinition _playerDefinition;
        private int _coins;
        private int _money;
        private int _tokens;
        private int _energy;
        private int _xp;

        public int Coins
        {
            get { return _coins; }
            set { _coins = value; }
        }
        public int Money
        {
            get { return _money; }
            set { _money = value; }
        }

        public int Tokens
        {
            get { return _tokens; }
            set { _tokens = value; }
        }
        public int Energy
        {
            get { return _energy; }
            set { _energy = value; }
        }


        public long LastRefill {
            get; set;
        }

        public int Xp
        {
            get { return _xp; }
            private set { _xp = value; }
        }

        public PlayerDefinition PlayerDefinition
        {
            // Falls back to the first entry of Definitions.Players.All on first use and caches it;
            // nothing in this class assigns _playerDefinition otherwise.
            get { return _playerDefinition ?? (_playerDefinition = Definitions.Players.All[0]); }
        }

        public void AddXp(int xp)
        {
            // Clamp example: MaxXP 1000 and Xp 950, AddXp(100) adds only 50; zero or negative
            // input changes nothing because of the xp > 0 check.
            var remainingXp = PlayerDefinition.XPDefinition.MaxXP - Xp;
            xp = Mathf.Min(xp, remainingXp);
            if (xp > 0)
            {
                Xp += xp;
                Xp = Mathf.Min(Xp, PlayerDefinition.XPDefinition.MaxXP);
            }
        }

        public int Level
        {
            // Level is not stored, so AsJson saves only xp and the level follows from it on every
            // read.
            get { return PlayerDefinition.XPDefinition.GetLevelForXp(Xp); }
        }

        public Dictionary<string, object> AsJson()
        {
            var json = new Dictionary<string, object>
            {
                { "currencies", new Dictionary<string, object>
                    {
                        {"coins", Coins},
                        {"money", Money},
                        {"tokens", Tokens},
                        {"energy", Energy}
                    }
                },
                { "player", new Dictionary<string, object>
                    {
                        { "xp", Xp },
                    }
                },
                
                {"last_refill",  LastRefill}
            };
            
            return json;
        }

        public void FromJson(Dictionary<string, object> raw)
        {
            var currencies = (Dictionary<string, object>)raw.Get("currencies", new Dictionary<string, object>());
            var player = (Dictionary<string, object>)raw.Get("player", new Dictionary<string, object>());

            // The casts to long? expect integer values boxed as long; a value boxed as another
            // type makes the cast throw.
            var xp = (long?)player.Get("xp", null);
            var level = (long?)player.Get("level", null);

            // Exactly one of xp and level must be present; both or neither fail validation.
            PSAssert.Validate(!(xp == null && level == null), "invalid either xp or level needs to be set");
            PSAssert.Validate(!(xp != null && level != null), "invalid either xp or level can be set");

            // A missing currency defaults to 0; Convert.ToInt32 throws OverflowException for a
            // long outside the int range.
            Coins = Convert.ToInt32(currencies.Get("coins", 0L));
            Money = Convert.ToInt32(currencies.Get("money", 0L));
            Tokens = Convert.ToInt32(currencies.Get("tokens", 0L));
            Energy = Convert.ToInt32(currencies.Get("energy", 0L));
            // With only level present, Xp becomes the XP the definition gives for that level.
            Xp = xp.HasValue ? (int)xp.Value : PlayerDefinition.XPDefinition.GetXpForLevel((int)level.Value);

            LastRefill = JSONDict.Wrap(raw).Get<long>("last_refill");
        }
    }
}
