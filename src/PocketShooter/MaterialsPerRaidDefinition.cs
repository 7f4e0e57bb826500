/*
 * Lists material ids for an area, with areaid checked against area ids; the second constructor
 * keeps the given array itself.
 */
using System;

namespace PocketShooter
{
    [Serializable]
    public class MaterialsPerRaidDefinition : Definition
    {
        [MustCrossCheckWith(IdType.Area, true)]
        public string areaid;
        protected string[] material;

        public MaterialsPerRaidDefinition() { }

        public MaterialsPerRaidDefinition(string[] materials) { material = materials; }

        public string[] Material { get { return material; } }
    }
}
