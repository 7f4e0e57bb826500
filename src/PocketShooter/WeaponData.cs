/*
 * Holds the ammo of one weapon together with its weapon and aim definitions. Equality and hashing
 * use only the two definitions, so two instances with different ammo still compare equal. Both
 * ammo setters clamp the value and raise OnAmmoChange; the one exception is a total of
 * int.MaxValue, which stays fixed.
 */
using System;
using UnityEngine;

namespace PocketShooter
{
    [Serializable]
    public class WeaponData
    {
        private int _ammoLoaded;
        private int _ammoTotal;

        public System.Action OnAmmoChange = () => { };

        public WeaponData(IWeaponDefinition definition, IAimDefinition aimDefinition)
        {
            Definition = definition as WeaponDefinition;
            Aim = aimDefinition;
        }

        /// <summary>
        /// The field: target puts the attribute on the backing field, so Unity serializes the
        /// definition.
        /// </summary>
        [field: SerializeField]
        public WeaponDefinition Definition { get; private set; }
        public IAimDefinition Aim { get; private set; }

        public bool Equals(WeaponData other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            return Definition == other.Definition && Aim == other.Aim;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as WeaponData;
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            return Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = (Definition != null ? Definition.GetHashCode() : 0);
                // Combines the two hashes with a multiply by 397 and an xor. The unchecked block
                // lets overflow wrap around.
                hashCode = (hashCode * 397) ^ (Aim != null ? Aim.GetHashCode() : 0);
                return hashCode;
            }
        }

        public int AmmoLoaded
        {
            get { return _ammoLoaded; }
            set
            {
                // Bounded by both the clip and the total; for example, total 50, clip 30 and value
                // 60 gives 30.
                _ammoLoaded = Mathf.Clamp(value, 0, Mathf.Min(Definition.BulletsPerClip, _ammoTotal));
                OnAmmoChange();
            }
        }

        public int AmmoTotal
        {
            get { return _ammoTotal; }
            set
            {
                // Once the total is int.MaxValue, later sets are ignored and OnAmmoChange doesn't
                // fire.
                if (_ammoTotal == int.MaxValue) return;
                _ammoTotal = Mathf.Max(value, 0);
                // Lowering the total also lowers the clip. For example, 30 loaded with the total
                // set to 20 leaves 20 loaded.
                _ammoLoaded = Mathf.Clamp(_ammoLoaded, 0, _ammoTotal);
                OnAmmoChange();
            }
        }

        internal void Reload()
        {
            // Asks for a full clip, and the setter caps it at the total. For example, a total of
            // 12 with a 30-round clip loads 12.
            AmmoLoaded = Definition.BulletsPerClip;
        }

        public bool CanReload
        {
            // False when the clip is full or the total can't add more. For example, a 30 clip with
            // 10 loaded and 10 total gives false.
            get { return AmmoLoaded != Definition.BulletsPerClip && AmmoTotal > AmmoLoaded; }
        }

        public bool AmmoForShot
        {
            // For example, 3 bullets per shot with 2 loaded gives false, which ends a burst.
            get { return AmmoLoaded >= Definition.BulletsPerShot; }
        }

        public static bool operator ==(WeaponData left, WeaponData right)
        {
            // The static object.Equals returns true for two nulls and false when only one side is
            // null, then calls the instance Equals.
            return Equals(left, right);
        }

        public static bool operator !=(WeaponData left, WeaponData right)
        {
            return !Equals(left, right);
        }
    }
}
