/*
 * Runs combat end to end through the engine loop. The constructor starts the first story mission,
 * marks the level started, adds a camera, and fits the bullet, air-strike and grunt prefabs with
 * the colliders and components the tests need. Each test then builds a player or grunts with the
 * static helpers at the bottom, advances time with EngineLoop.Step or RunFor, and checks health,
 * ammo, heat, events and state against numbers that come from the game's definitions. Prefab has
 * to run before SpawnGrunt, because an instantiated grunt copies whatever components the loaded
 * prefab carries at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// In-level play with a level's objects as its scene and prefabs hold them: the camera, the player with its
    /// starting gear, and grunts of the first mission at its enemy level, spawned from their model as EnemySpawner does.
    /// </summary>
    public class CombatTests : StartedGameTest
    {
        /// <summary>
        /// Read from the first mission's definition on every access, so each grunt, along with its
        /// weapon, armor and health, is looked up at the level that mission sets.
        /// </summary>
        static int EnemyLevel => Definitions.Missions.GetByID("north_america_a0_s1").EnemyLevel;

        /// <summary>
        /// xUnit builds a new instance for each fact, so this setup runs before every test.
        /// </summary>
        public CombatTests()
        {
            API.GamePlay.StartStoryMission(Definitions.Missions.GetByID("north_america_a0_s1"));
            API.GamePlay.LevelStarted();
            new GameObject("Main Camera").AddComponent<Camera>();
            // Body gives each bullet a Rigidbody and a 0.1 m sphere collider.
            Prefab("Weaponry/Bullets/bullet_submachine1", Body);
            Prefab("Weaponry/Bullets/bullet_rocket1", Body);
            Prefab("AirStrikeRocket", p => { Body(p); p.AddComponent<ParticleSystem>(); p.AddComponent<AirStrikeBullet>(); });
            // SpawnGrunt's instances inherit these model parts and the SmallEnemyController from
            // the prefab.
            Prefab("Characters/Enemies/grunt", p => { Model(p); p.AddComponent<SmallEnemyController>(); });
        }

        [Fact]
        public void ThePlayersWeaponFiresBurstsThatKillAnEnemyByTheDamageOfTheEquations()
        {
            Player player = SpawnPlayer();
            // The second grunt stands 6 m to the side, and its full health at the end shows that
            // shots aimed at the target leave bystanders untouched.
            Enemy target = SpawnGrunt(new Vector3(0f, 0f, 10f)), other = SpawnGrunt(new Vector3(6f, 0f, 10f));
            var weapon = player.GetComponent<Weapon>();
            var damages = new List<float>();
            // Every hit on the target is recorded, so both each value and the running sum can be
            // checked.
            target.HealthData.OnDamage += damages.Add;
            EnemyDeathEvent death = null;
            EventDelegate<EnemyDeathEvent> onDeath = e => death = e;
            EventMessenger.AddListener(onDeath);

            Assert.Equal(150f, target.HealthData.MaxHealth); // enemy_health at level 1: 100 + 50
            // The weapon fires again whenever it is idle and advances one frame at a time,
            // stopping when the target dies or after 300 frames, so a stream of misses cannot hang
            // the test.
            for (int frame = 0; frame < 300 && !target.HealthData.IsDead; frame++)
            {
                if (weapon.State == Weapon.States.None) weapon.Fire(target.transform);
                EngineLoop.Step();
            }
            EventMessenger.RemoveListener(onDeath);
            RunFor(0.3f);

            // 10 a bullet less the level-1 grunt armor's 5%, times 1.5 to 2 on a critical hit.
            Assert.All(damages, d => Assert.True(Mathf.Abs(d - 9.5f) < 1e-3f || (d >= 14.25f && d <= 19f), d.ToString()));
            // The total must reach 150, and without the last hit it must fall short, so no hit
            // lands on the target after it dies.
            Assert.True(damages.Sum() >= 150f && damages.Sum() - damages.Last() < 150f);
            // The weapon starts with 90 rounds, counted in AmmoTotal together with the loaded
            // clip. The shots fired are what has left that total; a multiple of 3 means whole
            // three-shot bursts, and the count can exceed the hits because some bullets may miss.
            int fired = 90 - weapon.WeaponData.AmmoTotal;
            Assert.True(fired >= damages.Count && fired % 3 == 0, fired.ToString());
            Assert.Equal(target.ID, death.EnemyID);
            // A level-1 grunt's death is worth 20 xp and credits the "player" ID passed to
            // Weapon.Init.
            Assert.Equal(20, death.Xp);
            Assert.Equal("player", death.KillInfo.AttackerID);
            Assert.Equal(150f, other.HealthData.CurrentHealth);
        }

        [Fact]
        public void AReloadRefillsTheClipFromTheSpareAmmoAndEndsAfterTheReloadTime()
        {
            var weapon = SpawnPlayer().GetComponent<Weapon>();
            Transform target = Target();
            bool finished = false;
            weapon.OnReloadFinish += () => finished = true;

            // One three-shot burst takes the clip from 30 to 27.
            weapon.Fire(target);
            RunFor(0.5f);
            Assert.Equal(27, weapon.WeaponData.AmmoLoaded);

            // The reload refills the clip to 30 while AmmoTotal drops only by the 3 spent rounds,
            // from 90 to 87. Calling Fire during the reload leaves the state at Reload.
            weapon.GetComponent<InventoryData>().Reload();
            weapon.Fire(target);
            Assert.Equal(Weapon.States.Reload, weapon.State);
            Assert.Equal(30, weapon.WeaponData.AmmoLoaded);
            Assert.Equal(87, weapon.WeaponData.AmmoTotal);
            // The reload time lies between 1.4 and 1.6 seconds: the reload is not finished at 1.4
            // s and is finished by 1.6 s.
            RunFor(1.4f);
            Assert.False(finished);
            RunFor(0.2f);
            Assert.True(finished);
            Assert.Equal(Weapon.States.None, weapon.State);

            // The clip holds at most its size and never more than the ammo left.
            var ammo = new WeaponData(weapon.Definition, null) { AmmoTotal = 90, AmmoLoaded = 60 };
            // Setting AmmoLoaded to 60 is clamped to the 30-round clip. Lowering AmmoTotal to 20
            // pulls the clip down to 20, and with no rounds beyond the clip CanReload is false.
            Assert.Equal(30, ammo.AmmoLoaded);
            ammo.AmmoTotal = 20;
            Assert.Equal(20, ammo.AmmoLoaded);
            Assert.False(ammo.CanReload);
        }

        [Fact]
        public void AnEnemyWalksToAWaypointAndTakesIt()
        {
            Enemy enemy = SpawnGrunt(Vector3.zero);
            var waypoint = new GameObject("waypoint").AddComponent<Waypoint>();
            waypoint.transform.position = new Vector3(3f, 0f, 6f);
            var movement = enemy.GetComponent<MovementData>();
            Transform reached = null;
            movement.OnTargetReached += t => reached = t;

            enemy.GetComponent<AnimatorController>().Play(AnimationType.Run);
            movement.SetTarget(waypoint.transform);
            // The waypoint is √(9 + 36) ≈ 6.7 m away, so at 3.5 m/s the grunt is partway there
            // after 1 s and arrives in about 1.92 s, inside the second RunFor.
            RunFor(1f);
            Assert.Equal(3.5f, enemy.transform.position.magnitude, 1); // the grunt's speed
            RunFor(1f);
            Assert.Same(waypoint.transform, reached);
            // Arrival means being within 0.2 m of the waypoint and being listed among its
            // Occupants.
            Assert.True(Vector3.Distance(waypoint.transform.position, enemy.transform.position) <= 0.2f);
            Assert.Contains(enemy.transform, waypoint.Occupants);
        }

        [Fact]
        public void AWeaponSleptAndInitAgainStillSwitches_AndTheNewWeaponKeepsItsAttacker()
        {
            Player player = SpawnPlayer();
            Enemy target = SpawnGrunt(new Vector3(0f, 0f, 10f));
            var weapon = player.GetComponent<Weapon>();
            // Sleep followed by a second Init must still let NextWeapon switch, and the "player"
            // ID given to Init must reach the kill info of the rocket's hit.
            weapon.Sleep();
            weapon.Init(new List<GameObject>(), "player");

            player.GetComponent<InventoryData>().NextWeapon();
            RunFor(0.1f);
            Assert.Equal("rocket1", weapon.Definition.ID());
            // With 1 health left, any rocket hit kills the grunt and records the attacker.
            target.HealthData.CurrentHealth = 1f;
            weapon.Fire(target.transform);
            RunFor(1f);
            Assert.Equal("player", target.HealthData.KillInfo.AttackerID);
        }

        [Fact]
        public void ASplashHitDamagesTheUnitsWithinItsBlastByTheirDistance()
        {
            Player player = SpawnPlayer();
            // The near grunt stands 2.5 m from the hit point, inside the 4 m blast; the far one
            // stands 6 m away, outside it.
            Enemy hit = SpawnGrunt(new Vector3(0f, 0f, 10f)), near = SpawnGrunt(new Vector3(2.5f, 0f, 10f)), far = SpawnGrunt(new Vector3(6f, 0f, 10f));
            var weapon = player.GetComponent<Weapon>();
            // NextWeapon moves from the primary to the secondary, rocket1; the 0.1 s run lets the
            // switch complete.
            player.GetComponent<InventoryData>().NextWeapon();
            RunFor(0.1f);
            Assert.Equal("rocket1", weapon.Definition.ID());

            weapon.Fire(hit.transform);
            RunFor(1f);

            // 60 less the 5% armor: a player's rocket does full damage anywhere within its 4 m blast.
            Assert.Equal(93f, hit.HealthData.CurrentHealth, 3);
            // 60 × 0.95 = 57, and 150 − 57 = 93 for both the direct hit and the grunt 2.5 m away.
            Assert.Equal(93f, near.HealthData.CurrentHealth, 3);
            Assert.Equal(150f, far.HealthData.CurrentHealth);

            // An enemy's splash loses up to half its damage toward the edge of its range.
            var blast = ((List<WeaponDefinition>)new DefinitionParser<WeaponDefinition>().Parse("id\tdmg_bullet\taoe_range\nblast\t20\t5\n"))[0];
            HealthData unit = Unit("none", 1);
            Func<float, float> hitAt = d => SplashDamageDealer.PerformSplashDamage(Vector3.zero, new Vector3(d, 0f, 0f), blast, unit, ShotInfo.GetDefault()).TotalDmg;
            // With the "none" armor, damage is unreduced: 20 at 0.5 m, 15 at 3 m, 10 at the 5 m
            // edge, and 0 past the range at 6 m.
            Assert.Equal(new[] { 20f, 15f, 10f, 0f }, new[] { hitAt(0.5f), hitAt(3f), hitAt(5f), hitAt(6f) });
            // 150 − 20 − 15 − 10 − 0 = 105.
            Assert.Equal(105f, unit.CurrentHealth);
        }

        [Fact]
        public void TheAirStrikeDropsARocketOnEachEnemyAndKillsIt()
        {
            Player player = SpawnPlayer();
            Enemy left = SpawnGrunt(new Vector3(-5f, 0f, 12f)), right = SpawnGrunt(new Vector3(5f, 0f, 12f));
            var boost = player.gameObject.AddComponent<AirStrikeBoost>();
            // The boost is usable at once on a fresh player.
            Assert.True(boost.IsUsable());

            boost.Execute();
            // Execute places one indicator per enemy, two here, and all of them are gone once the
            // rockets have landed.
            Assert.Equal(2, UnityEngine.Object.FindObjectsOfType(typeof(AirStrikeIndicator)).Length);
            RunFor(1f);
            Assert.True(left.HealthData.IsDead);
            Assert.True(right.HealthData.IsDead);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(AirStrikeIndicator)));
        }

        [Fact]
        public void DamageIsCutByTheArmorRaisedByCriticalHitsAndTakenByTheShieldFirst()
        {
            var smg = (IWeaponDefinition)Definitions.ShopWeapons.GetByID("submachine1");
            // Both units get grunt health and grunt_armor; the elite is at level 6 and the grunt
            // at level 1.
            HealthData grunt = Unit("grunt_armor", 1), elite = Unit("grunt_armor", 6);

            Assert.Equal(9.5f, grunt.TakeDamage(smg, ShotInfo.GetDefault(), 0f, 100f).TotalDmg, 3); // 5% armor
            // The last argument scales the hit: 50 gives half of 9.5, which is 4.75.
            Assert.Equal(4.75f, grunt.TakeDamage(smg, ShotInfo.GetDefault(), 0f, 50f).TotalDmg, 3);
            // A value of 100 in the third argument makes the hit critical, multiplying 9.5 by 1.5
            // to 2, which gives 14.25 to 19.
            float critical = grunt.TakeDamage(smg, ShotInfo.GetDefault(), 100f, 100f).TotalDmg;
            Assert.InRange(critical, 14.25f, 19f);
            Assert.Equal(150f - 9.5f - 4.75f - critical, grunt.CurrentHealth, 3);

            Assert.Equal(7f, elite.TakeDamage(smg, ShotInfo.GetDefault(), 0f, 100f).TotalDmg, 3); // 30% armor at level 6
            Assert.Equal(400f, elite.CurrentHealth); // its 40 shield took the hit
            // Health dropping from 400 to 393 means 7 of this flat 40 got past what remained of
            // the shield.
            elite.TakeDamage(40f, ShotInfo.GetDefault());
            Assert.Equal(393f, elite.CurrentHealth, 3);
            // An invulnerable unit takes 0 from any hit.
            elite.GetComponent<Unit>().Invulnerable = true;
            Assert.Equal(0f, elite.TakeDamage(40f, ShotInfo.GetDefault()).TotalDmg);
        }

        [Fact]
        public void HeatRisesWithEachShotOverheatsTheWeaponAndClearsAfterTheLockout()
        {
            // A player weapon built from one row: three-shot bursts 0.1 s apart, 40 heat per
            // bullet with a floor of 10 per shot, a maximum of 100 heat, and 2 s to cool down.
            var heater = ((List<WeaponDefinition>)new DefinitionParser<WeaponDefinition>().Parse(
                "id\tdmg_bullet\tbullets_per_shot\tshots_per_burst\tbursts_per_clip\tshot_interval\trange\tspeed\tuse_heating_mechanic\tbullet_heat\tbullet_heat_min\tmax_heat\tunheat_seconds\tis_player_weapon\taim\tweapon_prefab\tbullet_prefab\tflash_prefab\tsound_fx\n" +
                "heater\t10\t1\t3\t-1\t0.1\t30\t80\ttrue\t40\t10\t100\t2\ttrue\tstraight\tsubmachine1\tbullet_submachine1\tflash_submachine1\tsubmachine1_shot\n"))[0];
            var weapon = SpawnPlayer(heater).GetComponent<Weapon>();
            var heat = weapon.GetComponent<HeatingMechanic>();
            Transform target = Target();

            weapon.Fire(target);
            RunFor(0.4f);
            // 40, then 40 × 60/100 = 24 for a total of 64, then 40 × 36/100 = 14.4 for a total of
            // 78.4.
            Assert.Equal(78.4f, heat._currentHeat, 2); // 40, then 40 times the share of headroom left
            weapon.Fire(target);
            RunFor(0.4f);
            // The next shot would add 40 × 21.6/100 = 8.64, but the floor of 10 applies.
            Assert.Equal(100f, heat._currentHeat); // 88.4, 98.4 (at least 10 a shot), then capped
            Assert.True(heat.Overheated());
            // An overheated weapon refuses to fire, so its state stays None.
            weapon.Fire(target);
            Assert.Equal(Weapon.States.None, weapon.State);

            // After the 2 s lockout the heat is back to 0 and firing works again.
            RunFor(2.1f);
            Assert.Equal(0f, heat._currentHeat);
            weapon.Fire(target);
            Assert.Equal(Weapon.States.Fire, weapon.State);
        }

        [Fact]
        public void ThePlayerDiesOnceAndStopsShootingAndADeadUnitRevivesToFullHealth()
        {
            Player player = SpawnPlayer();
            EngineLoop.Step();
            var events = new List<string>();
            EventDelegate<PlayerDying> dying = e => events.Add("dying");
            EventDelegate<PlayerDied> died = e => events.Add("died");
            EventMessenger.AddListener(dying);
            EventMessenger.AddListener(died);
            // The grunt rifle at the mission's enemy level is the weapon used against the player.
            EnemyWeaponDefinition rifle = Definitions.EnemiesWeapons.Get("grunt_rifle", EnemyLevel);

            while (!player.HealthData.IsDead) player.HealthData.TakeDamage(rifle, ShotInfo.GetDefault(), 0f, 100f);
            // The loop above hits at full weight until the player dies; after that, a further hit
            // deals 0.
            Assert.Equal(0f, player.HealthData.TakeDamage(rifle, ShotInfo.GetDefault()).TotalDmg);
            EventMessenger.RemoveListener(dying);
            EventMessenger.RemoveListener(died);
            var weapon = player.GetComponent<Weapon>();
            weapon.Fire(Target());
            // Each event fires exactly once, dying before died, even though the player was hit
            // again after death.
            Assert.Equal(new[] { "dying", "died" }, events);
            Assert.IsType<PlayerDeadState>(player.CurrentState);
            // A dead player's weapon does not fire.
            Assert.Equal(Weapon.States.None, weapon.State);

            HealthData grunt = SpawnGrunt(Vector3.zero).HealthData;
            bool revived = false;
            grunt.OnRevive += () => revived = true;
            // Die followed by Revive raises OnRevive, restores the full 150 health, and the grunt
            // can be damaged again.
            grunt.Die(ShotInfo.GetDefault());
            grunt.Revive();
            Assert.True(revived);
            Assert.Equal(150f, grunt.CurrentHealth);
            Assert.True(grunt.TakeDamage(rifle, ShotInfo.GetDefault(), 0f, 100f).TotalDmg > 0f);
        }

        /// <summary>
        /// Loads a prefab and runs build on it only while it has no MonoBehaviour and no Collider.
        /// Because Resources.Load returns the same asset each time, this stops the setup of later
        /// tests from stacking components onto it again.
        /// </summary>
        internal static void Prefab(string path, Action<GameObject> build)
        {
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab.GetComponent<MonoBehaviour>() == null && prefab.GetComponent<Collider>() == null) build(prefab);
        }

        static void Body(GameObject prefab) { prefab.AddComponent<Rigidbody>(); prefab.AddComponent<SphereCollider>().radius = 0.1f; }

        // A character model: its capsule, its health, and where its weapon and bullets go.
        internal static void Model(GameObject model)
        {
            // The capsule is centred 1 m above the model's origin. The two named children are
            // added empty, and bullet_spawn is placed 1.2 m up and 1 m forward.
            model.AddComponent<CapsuleCollider>().center = new Vector3(0f, 1f, 0f);
            model.AddComponent<HealthData>();
            new GameObject("pos_R_weapon").transform.SetParent(model.transform);
            new GameObject("bullet_spawn").transform.SetParent(model.transform);
            model.transform.FindRecursive("bullet_spawn").localPosition = new Vector3(0f, 1.2f, 1f);
        }

        /// <summary>
        /// Builds a bare Unit on the enemy layer, using the given armor row and grunt health at the
        /// given level.
        /// </summary>
        static HealthData Unit(string armor, int level)
        {
            var unit = new GameObject("unit").AddComponent<Unit>();
            unit.Init(Definitions.EnemiesArmors.Get(armor, level), Definitions.EnemyHealth.Get("grunt_health", level), null, Layers.ENEMY);
            return unit.HealthData;
        }

        /// <summary>
        /// An empty object 10 m ahead on z, the spot where the tests place their main grunt.
        /// </summary>
        static Transform Target() => new GameObject("target") { transform = { position = new Vector3(0f, 0f, 10f) } }.transform;

        /// <summary>
        /// Builds the player on a character model with the equipped armor and a Weapon whose
        /// attacker ID is "player".
        /// </summary>
        static Player SpawnPlayer(params IWeaponDefinition[] weapons)
        {
            var gear = ServiceLocator.Get<IGearService>();
            var go = new GameObject("Player");
            Model(go);
            go.AddComponent<PlayerControllerGeneric>();
            var player = go.AddComponent<Player>();
            // The same armor definition fills both of Init's first two parameters.
            var armor = (ShopArmorDefinition)gear.GetEquippedArmor().Stats;
            player.Init(armor, armor, null, Layers.PLAYER);
            // With no weapons given, the equipped primary and secondary are used in that order, so
            // NextWeapon moves to the secondary.
            if (weapons.Length == 0)
                weapons = new[] { (IWeaponDefinition)gear.GetEquippedPrimaryWeapon().Stats, (IWeaponDefinition)gear.GetEquippedSecondaryWeapon().Stats };
            InventoryData.Create(player, weapons, null);
            go.AddComponent<Weapon>().Init(new List<GameObject>(), "player");
            MovementData.Create(player, Layers.WAYPOINT_PLAYER, Persistency.PePlayer.PlayerDefinition);
            // A Level object's FriendlyUnitTracker is pointed at this player.
            new GameObject("Level").AddComponent<FriendlyUnitTracker>().Player = player;
            return player;
        }

        /// <summary>
        /// Looks up the grunt and its model at the mission's enemy level and instantiates the model
        /// prefab that the constructor fitted.
        /// </summary>
        static Enemy SpawnGrunt(Vector3 position)
        {
            int level = EnemyLevel;
            EnemyDefinition grunt = Definitions.Enemies.GetByIDAndLevel("grunt", level);
            ModelDefinition model = Definitions.EnemiesModels.Get(grunt.model, level);
            var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Characters/Enemies/" + model.model), position, Quaternion.identity);
            var enemy = go.AddComponent<Enemy>();
            // The grunt gets its ranged and melee weapons, armor and health at that same level,
            // with no waypoints and an empty object list.
            enemy.Init(grunt, Definitions.EnemiesWeapons.Get(grunt.weapon, level), Definitions.EnemiesWeapons.Get(grunt.weapon_melee, level),
                Definitions.EnemiesArmors.Get(grunt.armor, level), Definitions.EnemyHealth.Get(grunt.health, level), model,
                new List<Waypoint>(), new List<GameObject>(), level, true);
            return enemy;
        }
    }
}
