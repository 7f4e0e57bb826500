namespace PocketShooter
{
    /// <summary>
    /// Sent when the weapon in a slot overheats.
    /// </summary>
    public class WeaponOverheatEvent : GameEvent
    {
        public readonly EquipmentType EquipmentType;

        public WeaponOverheatEvent(EquipmentType equipmentType)
        {
            EquipmentType = equipmentType;
        }
    }
}
