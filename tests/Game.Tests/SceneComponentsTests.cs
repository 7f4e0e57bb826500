/*
 * Tests scene components by stepping the engine loop, one frame at a time or for a given time with
 * RunFor. Each test builds its own GameObjects, sets the component fields, advances time and
 * checks the transforms, render settings or flags that result. Fog and lighting changes are read
 * back from RenderSettings.
 */
using PocketShooter;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SceneComponentsTests : EngineTest
    {
        [Fact]
        public void OnStartDestroyRemovesItsObjectAtTheEndOfTheFirstFrame()
        {
            var go = new GameObject("effect");
            var child = new GameObject("child");
            child.transform.parent = go.transform;
            go.AddComponent<OnStartDestroy>();
            // Unity's overloaded == reports a destroyed object as null, which is how the
            // destruction is checked here.
            Assert.True(go != null);

            EngineLoop.Step();

            Assert.True(go == null);
            // The child is destroyed together with its parent.
            Assert.True(child == null);
        }

        [Fact]
        public void ObjectRotatorSpinsByItsRateScaledByTheAxisLength()
        {
            var go = new GameObject("fan");
            var rotator = go.AddComponent<ObjectRotator>();
            rotator.axis = new Vector3(0f, 2f, 0f);
            rotator.degreeInSec = 45f;

            RunFor(1f);

            // The axis has length 2, so 45°/s × 2 × 1 s = 90° about Y. The check allows a
            // precision of one decimal place.
            Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(0f, 90f, 0f), go.transform.rotation), 1);
        }

        [Fact]
        public void MoveToPosThenResetTravelsOnceAndStopsAtMaxDistance()
        {
            var go = new GameObject("platform");
            go.transform.localPosition = new Vector3(1f, 0f, 0f);
            var mover = go.AddComponent<MoveToPosThenReset>();
            mover.repeat = false;
            mover.direction = Vector3.forward;
            mover.meterPerSecond = 2f;
            mover.maxDistance = 3f;

            RunFor(1f);
            // 2 m/s for 1 s moves 2 along z.
            Assert.Equal(2f, go.transform.localPosition.z, 2);

            RunFor(2f);
            // Two more seconds would reach z = 6, but the move stops at maxDistance 3. It does not
            // reset because repeat is false, and x keeps its starting 1.
            Assert.Equal(new Vector3(1f, 0f, 3f), go.transform.localPosition);
        }

        [Fact]
        public void OffsetOnStartPlacesAChildAtAnAbsoluteWorldPosition()
        {
            var parent = new GameObject("parent");
            parent.transform.position = new Vector3(10f, 0f, 0f);
            var prefab = new GameObject("prefab");
            // The prefab is kept inactive so that OffsetOnStart runs only when it is activated,
            // under the parent.
            prefab.SetActive(false);
            prefab.transform.parent = parent.transform;
            prefab.AddComponent<OffsetOnStart>().offsetposition = new Vector3(0f, 5f, 0f);

            prefab.SetActive(true);

            Assert.Equal(new Vector3(0f, 5f, 0f), prefab.transform.position);
            // The world position is absolute, so the local position is (0,5,0) − (10,0,0) =
            // (−10,5,0).
            Assert.Equal(new Vector3(-10f, 5f, 0f), prefab.transform.localPosition);
        }

        [Fact]
        public void TranslateToRunsTheMoveThatItsReachHandlerLaunches()
        {
            var mover = new GameObject("mover").AddComponent<TranslateTo>();
            int reached = 0;
            // Only the first arrival launches the second leg, so exactly two arrivals are
            // expected.
            mover.OnReachTarget = () => { if (reached++ == 0) mover.Launch(new Vector3(0f, 0f, 2f), 4f, Ease.Linear, 0.01f); };
            mover.Launch(new Vector3(2f, 0f, 0f), 4f, Ease.Linear, 0.01f);

            RunFor(1.5f);

            Assert.Equal(2, reached);
            // Both legs are two units long and must finish within the 1.5 s run.
            Assert.True(Vector3.Distance(new Vector3(0f, 0f, 2f), mover.transform.position) < 0.01f);
        }

        [Fact]
        public void TheOneShotStormTurnsAFlashStillOnOffWhenTheFogIsIn()
        {
            var storm = new GameObject("storm");
            var light = storm.AddComponent<Light>();
            var generator = storm.AddComponent<StormgeneratorzBackup>();
            generator.fogInTime = 1f;
            generator.fogColours = Color.black;
            // With no off time and a 10 s on time, one flash covers the whole fog-in.
            generator.lightningMinOffTime = generator.lightningMaxOffTime = 0f;
            generator.lightningMinOnTime = generator.lightningMaxOnTime = 10f; // a flash outlasts the fog-in

            RunFor(1.2f);

            // After the 1 s fog-in, the generator is in Chilltime with the light off and the fog
            // set to the chosen colour.
            Assert.Equal(StormgeneratorzBackup.State.Chilltime, generator.state);
            Assert.False(light.enabled);
            Assert.Equal(Color.black, RenderSettings.fogColor);
        }

        [Fact]
        public void AFogZoneThatIsNotRetriggerableBlendsTheFogOnThePlayersFirstEntry()
        {
            RenderSettings.fogEndDistance = 100f;
            var zone = new GameObject("zone");
            zone.AddComponent<SphereCollider>().isTrigger = true;
            zone.AddComponent<TriggerFogSettings>().retriggerable = false;
            // The player starts 10 units from the zone's centre, and one step lets the scene
            // register it outside the zone.
            var player = new GameObject("Player") { transform = { position = new Vector3(0f, 0f, 10f) } };
            player.AddComponent<HealthData>();
            player.AddComponent<MovementData>();
            player.AddComponent<Player>();
            player.AddComponent<SphereCollider>();
            EngineLoop.Step();

            // Moving the player to the centre is its first entry into the zone, and the 1.5 s run
            // lets the fog end distance blend from 100 to 64.
            player.transform.position = Vector3.zero;
            RunFor(1.5f);

            Assert.Equal(64f, RenderSettings.fogEndDistance, 0);
        }

        [Fact]
        public void TheScientistIndicatorShowsForAScientistBehindTheCamera()
        {
            new GameObject("Main Camera").AddComponent<Camera>();
            var indicator = new GameObject("indicator").AddComponent<UIIngameScientistIndicator>();
            indicator.Container = new GameObject("container").AddComponent<RectTransform>();
            indicator.Indicator = new GameObject("marker").AddComponent<RectTransform>();
            indicator.Flash = indicator.gameObject.AddComponent<UIIngameScientistIndicatorFlashControl>();
            // The camera sits at the origin facing +z by default, so a scientist at z = −10 is
            // behind it.
            indicator.Init(new GameObject("scientist") { transform = { position = new Vector3(0f, 0f, -10f) } }.transform);

            EngineLoop.Step();

            Assert.True(indicator.Indicator.gameObject.activeSelf);
        }
    }
}
