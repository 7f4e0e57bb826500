using System;

namespace PocketShooter
{
    /// <summary>
    /// The gear and perk currently selected in the gear screens.
    /// </summary>
    public class SMSelectionContext
    {
        private SMGear _gear;

        public event Action<SMGear> GearChanged = delegate { };

        /// <summary>
        /// Setting raises GearChanged every time, also for the gear already selected, so listeners
        /// refresh on a re-selection.
        /// </summary>
        public SMGear Gear
        {
            get { return _gear; }
            set
            {
                _gear = value;
                GearChanged(_gear);
            }
        }

        public SMPerk Perk { get; set; }
    }
}
