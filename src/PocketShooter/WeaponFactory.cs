/*
 * Builds the parts of a weapon for one Weapon component. Init loads the weapon, bullet and flash
 * prefabs named in the definition from fixed resource folders. The create methods then instantiate
 * the model at an attach point, add the aim component, spawn bullets and reuse a single muzzle
 * flash. The Types table maps the definition's Aim string to an aim type and a projectile type,
 * and unknown keys use the default pair. Init must run before the create methods, since they read
 * the stored weapon and prefabs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    public class WeaponFactory
    {
        public const string TYPE_DEFAULT = "default";
        private Transform _flash;
        private Weapon _weapon;

        /// <summary>
        /// Index 0 holds the aim component type and index 1 the projectile type.
        /// </summary>
        private static readonly Dictionary<string, Type[]> Types = new Dictionary<string, Type[]>
        {
            {TYPE_DEFAULT, new Type[] {typeof(AimStraight), typeof(BulletStraight)}},
            {"straight", new Type[] {typeof(AimStraight), typeof(BulletStraight)}},
            {"rocket", new Type[] {typeof(AimRocket), typeof(BulletRocket)}},
            {"grenade", new Type[] {typeof(AimRocket), typeof(BulletGrenade)}},
            {"rail", new Type[] {typeof(AimStraight), typeof(BulletRail)}}
        };

        public GameObject PrefabWeapon { get; set; }
        public GameObject PrefabBullet { get; set; }
        public GameObject PrefabFlash { get; set; }

        public void Init(Weapon weapon)
        {
            PSAssert.Validate(weapon != null, "invalid weapon param");
            PSAssert.Validate(weapon.Definition != null, "invalid weapon definition");

            _weapon = weapon;

            // For ID "none" the list is null and the previous prefabs stay set. Otherwise the
            // order is weapon, bullet, flash.
            var resources = CacheResources(_weapon.Definition);
            if (resources != null)
            {
                PrefabWeapon = resources[0];
                PSAssert.IsNotNull(PrefabWeapon, "invalid weapon prefab " + _weapon.Definition.ID());

                PrefabBullet = resources[1];
                PSAssert.IsNotNull(PrefabBullet, "invalid bullet prefab " + _weapon.Definition.ID());

                PrefabFlash = resources[2];
            }
        }

        /// <summary>
        /// Returns null for "none", otherwise three entries in a fixed order. An entry is null when
        /// neither the named prefab nor the default one loads.
        /// </summary>
        public static List<GameObject> CacheResources(IWeaponDefinition definition)
        {
            if (definition.ID() == "none") return null;

            var list = new List<GameObject>();
            list.Add(CacheWeapon(definition));
            list.Add(CacheBullet(definition));
            list.Add(CacheFlash(definition));
            return list;
        }

        private static GameObject CacheWeapon(IWeaponDefinition definition)
        {
            return GetNamedResource(definition.WeaponPrefab, "Weaponry/Weapons/");
        }

        private static GameObject CacheBullet(IWeaponDefinition definition)
        {
            return GetNamedResource(definition.BulletPrefab, "Weaponry/Bullets/");
        }

        private static GameObject CacheFlash(IWeaponDefinition definition)
        {
            return GetNamedResource(definition.FlashPrefab, "Weaponry/Flashes/");
        }

        /// <summary>
        /// Loads folder plus name. If that fails and fallback is on, it loads "default" from the
        /// same folder; for example, a missing bullet name tries Weaponry/Bullets/default.
        /// </summary>
        public static GameObject GetNamedResource(string resource, string folder, bool fallback = true)
        {
            PSAssert.Validate(!string.IsNullOrEmpty(resource),
                "invalid (empty) resource name, can't load that");

            var prefab = ResourceLoader.GetResource<GameObject>(folder + resource);

            if (prefab != null || !fallback)
                return prefab;

            PSDebug.Log("trying to load \"default\" fallback resource for {0}{1}", folder, resource);
            return ResourceLoader.GetResource<GameObject>(folder + TYPE_DEFAULT);
        }

        public GameObject CreateModel()
        {
            if (_weapon.Definition.ID() == "none") return null;

            // The attach point is searched in this order: pos_R_weapon, then Head_M, then the
            // weapon's own transform, which also fails a validation.
            var attachPoint = _weapon.transform.FindRecursive("pos_R_weapon");
            if (attachPoint == null)
            {
                attachPoint = _weapon.transform.FindRecursive("Head_M");
            }

            if (attachPoint == null)
            {
                PSAssert.Validate(false, "weapon attach point fallback to weapon transform");
                attachPoint = _weapon.transform;
            }

            // A missing prefab gives no model. Init then reports this for any ID other than
            // "none".
            if (PrefabWeapon == null)
            {
                return null;
            }

            var go = UnityEngine.Object.Instantiate(PrefabWeapon, attachPoint.position, attachPoint.rotation) as GameObject;
            PSAssert.IsNotNull(go, "could not instantiate weapon prefab");

            // Spawned at the attach point's world pose and then parented, so the model follows the
            // attach point.
            go.transform.parent = attachPoint;

            RenderUtil.SetUseLightProbesForRenderComponentChildren<MeshRenderer>(attachPoint.gameObject, true);
            return go;
        }

        public Aim CreateAim()
        {
            var aimID = _weapon.Definition.Aim;
            if (aimID == null)
            {
                return null;
            }

            // An unknown aim ID falls back to the default aim type.
            var aimType = Types.ContainsKey(aimID) ? Types[aimID][0] : Types[TYPE_DEFAULT][0];
            return (Aim)_weapon.AddComponent(aimType);
        }

        public void CreateBullet(bool isCrit, string attackerID = "", int burstID = -1)
        {
            if (!Global.DebugBullets)
            {
                return;
            }

            if (_weapon.HitTarget == null || _weapon.BulletSpawn == null)
            {
                PSDebug.Log("no hit target or no bullet spawn");
                return;
            }

            // Plays the sound once per bullet, at the main camera, before it is known whether the
            // spawn succeeds.
            Audio.PlaySFX(_weapon.Definition.SoundFX, _weapon.Definition.SoundVolume, UnityEngine.Camera.main.transform);

            var aimID = _weapon.Definition.Aim;
            var projectileType = Types.ContainsKey(aimID) ? Types[aimID][1] : Types[TYPE_DEFAULT][1];

            Vector3 pos = _weapon.BulletSpawn.position;
            // The bullet faces from the spawn point straight toward the hit target.
            Quaternion rot = Quaternion.LookRotation(_weapon.HitTarget.position - pos, Vector3.up);

            PSAssert.IsNotNull(PrefabBullet, "invalid bullet prefab " + _weapon.Definition.ID());

            var bullet = SpawnHelper.Spawn(PrefabBullet.transform, pos, rot);
            if (bullet == null)
            {
                PSDebug.Log("no bullet spawned");
                return;
            }

            var go = bullet.gameObject;
            // The bullet's layer follows its owner: BulletPlayer for player weapons, BulletEnemy
            // for the rest.
            var layerName = _weapon.Definition.IsPlayerWeapon ? "BulletPlayer" : "BulletEnemy";
            go.layer = UnityEngine.LayerMask.NameToLayer(layerName);

            // A bullet object that already has a projectile component keeps it. The table's type
            // is added only when none is present.
            var comp = go.GetComponent<WeaponProjectile>();
            if (comp == null)
            {
                comp = (WeaponProjectile)go.AddComponent(projectileType);
            }

            comp.Init(_weapon, isCrit, attackerID, burstID);
        }

        public void CreateFlash()
        {
            if (!Global.DebugBulletsFlash)
            {
                return;
            }

            if (PrefabFlash == null || _weapon.BulletSpawn == null)
            {
                return;
            }

            // One flash per factory is spawned on first use, parented to the weapon and moved to
            // the spawn point for every later shot.
            if (_flash == null)
            {
                _flash = SpawnHelper.Spawn(PrefabFlash.transform);
                _flash.parent = _weapon.transform;
                _flash.gameObject.AddComponent<Flash>();
            }

            _flash.position = _weapon.BulletSpawn.position;
            _flash.rotation = _weapon.BulletSpawn.rotation;
            // Width and height are each random between half and full size, and depth stays 1.
            _flash.localScale = new Vector3(UnityEngine.Random.Range(0.5f, 1f), UnityEngine.Random.Range(0.5f, 1f), 1);
            _flash.gameObject.SetActive(true);
        }
    }
}
