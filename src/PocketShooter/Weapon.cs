/*
 * Drives a character's current weapon as a small state machine over firing, reloading and
 * switching. Init reads the weapon from the inventory component, then builds the model, aim and
 * heating component through a WeaponFactory. Fire moves State from None to Fire and waits for the
 * aim animation's intro, or goes on at once without one. OnAim then starts the FireBurst
 * coroutine, which spawns bullets, spends ammo and ends in FinishFire, back at None. Inventory
 * switch and reload events move State to Unsheathe or Reload, and the switch outro re-runs Init
 * for the new weapon. Sleep drops the subscriptions made by Init and the animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PocketShooter
{
    public class Weapon : MonoBehaviour
    {
        private AimAnimation _aimAnimation;
        private ReloadAnimation _reloadAnimation;
        private UnsheateAnimation _unsheateAnimation;
        private FireAnimation _fireAnimation;
        /// <summary>
        /// True while a FireBurst coroutine runs, so repeated Fire calls during a burst only
        /// retarget it and don't start another. Stop clears it.
        /// </summary>
        private bool _firingBurst;
        private GameObject _model;
        private InventoryData _inventoryData;
        private CriticalHitGenerator _criticalHitGenerator;
        private HealthData _healthData;
        /// <summary>
        /// The current weapon's heating component, or null when its definition doesn't use heating.
        /// </summary>
        private HeatingMechanic _heatingMechanic;
        public List<GameObject> TargetAims;
        private string _attackerID;
        /// <summary>
        /// Shared by every bullet of one burst. Player weapons get a fresh ID from the level play
        /// service; other weapons get the default ID.
        /// </summary>
        private int _burstID;

        /// <summary>
        /// Each callback starts as an empty lambda, so it can be invoked without a null check.
        /// </summary>
        public System.Action OnWeaponLoaded = () => { };
        public System.Action OnFireFinish = () => { };
        public System.Action OnFireStart = () => { };
        public System.Action OnReloadFinish = () => { };
        public System.Action OnReloadStart = () => { };
        public System.Action OnUnsheateFinish = () => { };
        public System.Action OnUnsheateStart = () => { };

        /// <summary>
        /// Reads and writes the factory's bullet prefab. Factory.Init overwrites it on every Init
        /// for weapons other than "none".
        /// </summary>
        [ExposeProperty]
        public GameObject BulletPrefab
        {
            get { return Factory.PrefabBullet; }
            set { Factory.PrefabBullet = value; }
        }

        public IWeaponDefinition Definition { get; private set; }
        public IAimDefinition AimDefinition { get; private set; }
        public WeaponFactory Factory { get; private set; }
        public Aim Aim { get; private set; }
        public Transform BulletSpawn { get; private set; }
        public Transform Target { get; private set; }
        public Transform HitTarget { get; private set; }
        public States State { get; private set; }
        public WeaponData WeaponData { get; private set; }

        /// <summary>
        /// One heating component per weapon ID, kept across switches. Switching back to a weapon
        /// reuses its component and that component's state.
        /// </summary>
        private readonly Dictionary<string, HeatingMechanic> _heatingMechanics = new Dictionary<string, HeatingMechanic>();

        public Weapon()
        {
            // The factory exists from construction, so BulletPrefab works even before Init.
            Factory = new WeaponFactory();
        }

        /// <summary>
        /// The pause between shots of a burst, rebuilt in each Init from the definition's shot
        /// interval.
        /// </summary>
        private WaitForSeconds _wait;

        /// <summary>
        /// Also re-run after every weapon switch. The inventory subscription happens only once,
        /// because _inventoryData stays set after the first call until Sleep clears it.
        /// </summary>
        public void Init(List<GameObject> targetAims, string attackerID = "")
        {
            TargetAims = targetAims;
            _attackerID = attackerID;

            if (_inventoryData == null)
            {
                _inventoryData = GetComponent<InventoryData>();
                _inventoryData.OnSwitchWeapon += OnSwitch;
                _inventoryData.OnReloadWeapon += OnReload;
            }

            WeaponData = _inventoryData.GetCurrentWeapon();
            Definition = WeaponData.Definition;
            AimDefinition = WeaponData.Aim;

            // Must come before the WeaponEquipped call further down, which uses the component
            // chosen here.
            SetupHeatingMechanic(_inventoryData.CurrentWeaponIsPrimary());
            SetupAnimations();
            // Loads this definition's prefabs. CreateModel and CreateAim below read them.
            Factory.Init(this);

            // Precondition: the previous model has been cleared. OnSwitch destroys and nulls it
            // before the outro re-runs Init.
            PSAssert.Validate(_model == null, "weapon model should be null");
            _model = Factory.CreateModel();

            if (Definition.ID() != "none")
            {
                PSAssert.Validate(_model != null, "Weapon Model not found: " + Definition.ID());
            }

            // Bullets and flashes start at a child named bullet_spawn, or at this object's own
            // transform if no such child is found.
            BulletSpawn = transform.FindRecursive("bullet_spawn") ?? transform;

            // CreateAim adds a new aim component every time, so the old one is destroyed first.
            if (Aim != null)
            {
                Destroy(Aim);
            }

            Aim = Factory.CreateAim();
            State = States.None;

            if (_criticalHitGenerator == null)
            {
                _criticalHitGenerator = new CriticalHitGenerator();
            }

            // The crit generator is reused across switches and only re-initialised with the new
            // weapon's crit chance.
            _criticalHitGenerator.Init(Definition.CriticalChance);

            OnWeaponLoaded();

            // An empty clip is refilled through the inventory at once, but only when reserve ammo
            // allows a reload.
            if (WeaponData.CanReload && WeaponData.AmmoLoaded == 0)
            {
                _inventoryData.Reload();
            }

            if (Definition.UseHeatingMechanic)
            {
                _heatingMechanic.WeaponEquipped();
            }

            if (_healthData == null)
            {
                _healthData = gameObject.GetComponent<HealthData>();
            }

            _wait = new WaitForSeconds(Definition.ShotIntervalSeconds);
        }

        /// <summary>
        /// Only undoes subscriptions. Running coroutines and animations are left to Stop.
        /// </summary>
        public void Sleep()
        {
            if (_inventoryData != null)
            {
                _inventoryData.OnSwitchWeapon -= OnSwitch;
                _inventoryData.OnReloadWeapon -= OnReload;
                _inventoryData = null;
            }

            if (_aimAnimation != null)
            {
                _aimAnimation.OnIntro -= OnAim;
            }

            if (_unsheateAnimation != null)
            {
                _unsheateAnimation.OnIntro -= OnSwitchIntro;
                _unsheateAnimation.OnOutro -= OnSwitchOutro;
            }

            if (_reloadAnimation != null)
            {
                _reloadAnimation.OnIntro -= OnReloadIntro;
            }
        }

        public void Stop()
        {
            // Cancels a running burst and every animation, then returns to idle. It runs at the
            // start of a switch or reload and at the end of each burst.
            StopAllCoroutines();
            if (_aimAnimation != null)
            {
                _aimAnimation.Stop();
            }

            if (_fireAnimation != null)
            {
                _fireAnimation.Stop();
            }

            if (_unsheateAnimation != null)
            {
                _unsheateAnimation.Stop();
            }

            if (_reloadAnimation != null)
            {
                _reloadAnimation.Stop();
            }

            _firingBurst = false;
            State = States.None;
        }

        private void OnEnable()
        {
            EventMessenger.AddListener<PlayerDied>(ReloadOnDeath);
        }

        /// <summary>
        /// Paired with OnEnable, so the death listener comes back when the component is enabled
        /// again.
        /// </summary>
        private void OnDisable()
        {
            EventMessenger.RemoveListener<PlayerDied>(ReloadOnDeath);
        }

        private void SetupAnimations()
        {
            var animatorController = GetComponent<AnimatorController>();
            if (animatorController == null)
            {
                return;
            }

            _aimAnimation = (AimAnimation)animatorController.Get(AnimationType.Aim);
            _fireAnimation = (FireAnimation)animatorController.Get(AnimationType.Fire);
            _reloadAnimation = (ReloadAnimation)animatorController.Get(AnimationType.Reload);
            _unsheateAnimation = (UnsheateAnimation)animatorController.Get(AnimationType.Unsheathe);
        }

        /// <summary>
        /// Adds and registers a heating component only the first time a weapon ID is used. The
        /// isPrimary flag therefore reaches the component only when it is created. For a weapon
        /// without heating, the field stays null.
        /// </summary>
        private void SetupHeatingMechanic(bool isPrimary)
        {
            _heatingMechanic = null;

            if (Definition.UseHeatingMechanic && !_heatingMechanics.TryGetValue(Definition.ID(), out _heatingMechanic))
            {
                _heatingMechanic = gameObject.AddComponent<HeatingMechanic>();
                _heatingMechanic.Init(Definition, isPrimary);
                _heatingMechanics.Add(Definition.ID(), _heatingMechanic);
            }
        }

        /// <summary>
        /// Does nothing when overheated, dead or without a model. From None it raises OnFireStart.
        /// In Fire it only updates the target. In Reload or Unsheathe it returns.
        /// </summary>
        public void Fire(Transform target)
        {
            if (Definition.UseHeatingMechanic && _heatingMechanic.Overheated())
            {
                return;
            }

            if (_healthData != null && _healthData.IsDead)
            {
                return;
            }

            if (_model == null)
            {
                return;
            }

            if (State == States.None)
            {
                OnFireStart();
            }
            else if (State != States.Fire)
            {
                return;
            }

            State = States.Fire;
            Target = target;
            HitTarget = Aim.GetHitTarget(Target);

            // OnAim removes itself from the intro event, so the burst starts once aiming has
            // played. Without an aim animation the burst starts at once.
            if (_aimAnimation != null)
            {
                _aimAnimation.OnIntro += OnAim;
                _aimAnimation.Play(HitTarget);
            }
            else
            {
                OnAim();
            }
        }

        private void OnAim()
        {
            if (_aimAnimation != null)
            {
                _aimAnimation.OnIntro -= OnAim;
            }

            // A call that comes in during a running burst doesn't start a second coroutine.
            if (!_firingBurst)
            {
                StartCoroutine(FireBurst());
            }
        }

        private IEnumerator FireBurst()
        {
            _firingBurst = true;
            // Chosen once per burst, so every bullet of the burst shares the same ID.
            _burstID = Definition.IsPlayerWeapon ? ServiceLocator.Get<ILevelPlayService>().NextUniqueBurstID : ShotInfo.DEFAULT_BURST_ID;
            if (_fireAnimation != null)
            {
                _fireAnimation.Play();
            }

            for (int shotIndex = 0; shotIndex < Definition.ShotsPerBurst; shotIndex++)
            {
                // Checked before every shot and every bullet, so disabling the component ends the
                // burst mid-way, through FinishFire like any other end of a burst.
                if (!enabled)
                {
                    FinishFire();
                    yield break;
                }

                // The burst ends early when the clip can't pay for a full shot. For example, 2
                // bullets per shot with 1 loaded ends here.
                if (!WeaponData.AmmoForShot)
                {
                    FinishFire();
                    yield break;
                }

                // Recomputed for every shot, so the aim follows a moving target during the burst.
                HitTarget = Aim.GetHitTarget(Target);
                if (_aimAnimation != null)
                {
                    _aimAnimation.Play(HitTarget);
                }

                if (Definition.UseHeatingMechanic)
                {
                    _heatingMechanic.UpdateHeatOnFire();
                }

                // One crit roll per shot, applied to all of that shot's bullets.
                var isCrit = _criticalHitGenerator.IsCrit();
                for (int bulletIndex = 0; bulletIndex < Definition.BulletsPerShot; bulletIndex++)
                {
                    if (!enabled)
                    {
                        FinishFire();
                        yield break;
                    }

                    Factory.CreateBullet(isCrit, _attackerID, _burstID);
                }

                Factory.CreateFlash();

                // Heating weapons never take from the loaded count, only from the total when
                // bullets aren't unlimited. For example, 3 bullets per shot take 3 from each count
                // that applies.
                if (!Definition.UseHeatingMechanic)
                {
                    WeaponData.AmmoLoaded -= Definition.BulletsPerShot;
                }

                if (!Definition.HasUnlimitedBullets)
                {
                    WeaponData.AmmoTotal -= Definition.BulletsPerShot;
                }

                // A player weapon with an empty clip asks the inventory for a reload right after
                // the shot.
                if (IsAutoloadPossibleForWeapon)
                {
                    _inventoryData.Reload();
                }

                // The shot interval from the definition. The last shot also waits before
                // FinishFire.
                yield return _wait;
            }

            FinishFire();
        }

        private bool IsAutoloadPossibleForWeapon
        {
            // True for player weapons whose clip is empty.
            get { return Definition.IsPlayerWeapon && !(WeaponData.AmmoLoaded > 0); }
        }

        private void FinishFire()
        {
            // State is reset before listeners of OnFireFinish run.
            Stop();
            OnFireFinish();
        }

        private void OnSwitch(WeaponData weaponData)
        {
            // A switch that arrives while another is in progress is ignored. The new weapon is
            // read from the inventory later, when Init runs.
            if (State == States.Unsheathe)
            {
                return;
            }

            if (_model != null)
            {
                Destroy(_model);
                _model = null;
            }

            // Refers to the outgoing weapon, which is still held in WeaponData at this point.
            if (WeaponData.CanReload)
            {
                EventMessenger.Dispatch(new ReloadFinishEvent());
            }
            if (_heatingMechanic != null)
            {
                _heatingMechanic.WeaponUnequipped();
            }

            Stop();
            State = States.Unsheathe;

            // Without an unsheathe animation, both callbacks run at once, so Init for the new
            // weapon runs inside this call.
            if (_unsheateAnimation != null)
            {
                _unsheateAnimation.OnIntro += OnSwitchIntro;
                _unsheateAnimation.OnOutro += OnSwitchOutro;
                _unsheateAnimation.Play();
            }
            else
            {
                OnSwitchIntro();
                OnSwitchOutro();
            }
        }

        private void OnSwitchIntro()
        {
            if (_unsheateAnimation != null)
            {
                _unsheateAnimation.OnIntro -= OnSwitchIntro;
            }
            OnUnsheateStart();
        }

        private void OnSwitchOutro()
        {
            if (_unsheateAnimation != null)
            {
                _unsheateAnimation.OnOutro -= OnSwitchOutro;
            }
            OnUnsheateFinish();
            // The attacker ID is passed again, so bullets of the new weapon keep their attacker.
            Init(TargetAims, _attackerID);
        }

        private void OnReload(WeaponData weaponData)
        {
            // A second reload request during a reload is ignored. A reload can interrupt a burst
            // or a switch, because Stop runs next.
            if (State == States.Reload)
            {
                return;
            }

            PSAssert.IsNotNull(weaponData, "invalid weapon data param");
            WeaponData = weaponData;

            Stop();
            State = States.Reload;
            OnReloadStart();

            // Ammo is refilled before the animation plays. The animation only delays the return to
            // None.
            if (WeaponData.CanReload)
            {
                WeaponData.Reload();
            }

            if (_reloadAnimation != null)
            {
                _reloadAnimation.OnIntro += OnReloadIntro;
                _reloadAnimation.Play();
            }
            else
            {
                OnReloadIntro();
            }
        }

        /// <summary>
        /// Firing is possible again as soon as the reload animation's intro fires.
        /// </summary>
        private void OnReloadIntro()
        {
            if (_reloadAnimation != null)
            {
                _reloadAnimation.OnIntro -= OnReloadIntro;
            }
            State = States.None;
            OnReloadFinish();
        }

        /// <summary>
        /// On any PlayerDied event, a player weapon with an empty clip is refilled at once, with no
        /// animation.
        /// </summary>
        private void ReloadOnDeath(PlayerDied e)
        {
            if (IsAutoloadPossibleForWeapon)
            {
                EventMessenger.Dispatch(new ReloadFinishEvent());
                WeaponData.Reload();
            }
        }

        /// <summary>
        /// Fire only acts in None or Fire. OnSwitch ignores calls in Unsheathe, and OnReload
        /// ignores calls in Reload.
        /// </summary>
        public enum States
        {
            None,
            Fire,
            Reload,
            Unsheathe
        }
    }
}
