using UnityEngine;
using UnityEngine.UI;

namespace PocketShooter
{
    /// <summary>
    /// One stat row of the gear screens: the weapon stat (WeaponStat) or armor stat (ArmorStat) of
    /// a gear definition, and how the previewed definition changes it against the cached one,
    /// written in UIColors' up or down colour.
    /// </summary>
    public class UIInfoElementBase : MonoBehaviour
    {
        public UIInfoWeaponEnum WeaponStat;
        public UIInfoArmorEnum ArmorStat;
        public Text Value;
        public Text Change;

        private float? _cachedValue;

        void OnValidate()
        {
            PSAssert.IsNotNull(Value);
            PSAssert.IsNotNull(Change);
        }

        /// <summary>
        /// Keeps the stat of an earlier definition, which the next Init compares against.
        /// </summary>
        public void SetCachedValue(IGearDefinition gearDefinition)
        {
            _cachedValue = ValueOf(gearDefinition);
        }

        /// <summary>
        /// Shows the stat of the gear; the change is the preview's stat less the cached one, or
        /// less the gear's own while nothing is cached.
        /// </summary>
        public void Init(IGearDefinition gearDefinition, IGearDefinition previewDefinition)
        {
            float value = ValueOf(gearDefinition);
            float change = ValueOf(previewDefinition) - (_cachedValue ?? value);

            Value.text = value.ToString("0.##");
            Change.text = change == 0f
                ? string.Empty
                : string.Format("<color={0}>{1:+0.##;-0.##}</color>", change > 0f ? UIColors.COLOR_UP : UIColors.COLOR_DOWN, change);
        }

        private float ValueOf(IGearDefinition gearDefinition)
        {
            var weapon = gearDefinition as IWeaponDefinition;
            if (weapon != null)
            {
                switch (WeaponStat)
                {
                    case UIInfoWeaponEnum.dmg_general: return weapon.Damage;
                    case UIInfoWeaponEnum.dmg_reptile: return weapon.Damage * weapon.DamageToArmorType[ArmorType.reptile];
                    case UIInfoWeaponEnum.dmg_bionic: return weapon.Damage * weapon.DamageToArmorType[ArmorType.bionic];
                    case UIInfoWeaponEnum.dmg_droid: return weapon.Damage * weapon.DamageToArmorType[ArmorType.droid];
                    case UIInfoWeaponEnum.critical_chance: return weapon.CriticalChance;
                    case UIInfoWeaponEnum.critical_damage: return weapon.CriticalDamageMax;
                    case UIInfoWeaponEnum.heating_max: return weapon.HeatMax;
                    case UIInfoWeaponEnum.heating_cooldown: return weapon.CoolRate;
                }
            }

            var armor = gearDefinition as ShopArmorDefinition;
            if (armor != null)
            {
                switch (ArmorStat)
                {
                    case UIInfoArmorEnum.reduction_general: return armor.Reduction();
                    case UIInfoArmorEnum.reduction_reptile: return armor.Reduction(DamageType.reptile);
                    case UIInfoArmorEnum.reduction_bionic: return armor.Reduction(DamageType.bionic);
                    case UIInfoArmorEnum.reduction_droid: return armor.Reduction(DamageType.droid);
                    case UIInfoArmorEnum.life: return armor.Health;
                    case UIInfoArmorEnum.shield_max: return armor.ShieldMax();
                    case UIInfoArmorEnum.shield_recharge: return armor.ShieldRechargeRate();
                }
            }

            return 0f;
        }
    }
}
