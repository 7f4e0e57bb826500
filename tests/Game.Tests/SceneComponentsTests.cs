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
            Assert.True(go != null);

            EngineLoop.Step();

            Assert.True(go == null);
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
            Assert.Equal(2f, go.transform.localPosition.z, 2);

            RunFor(2f);
            Assert.Equal(new Vector3(1f, 0f, 3f), go.transform.localPosition);
        }

        [Fact]
        public void OffsetOnStartPlacesAChildAtAnAbsoluteWorldPosition()
        {
            var parent = new GameObject("parent");
            parent.transform.position = new Vector3(10f, 0f, 0f);
            var prefab = new GameObject("prefab");
            prefab.SetActive(false);
            prefab.transform.parent = parent.transform;
            prefab.AddComponent<OffsetOnStart>().offsetposition = new Vector3(0f, 5f, 0f);

            prefab.SetActive(true);

            Assert.Equal(new Vector3(0f, 5f, 0f), prefab.transform.position);
            Assert.Equal(new Vector3(-10f, 5f, 0f), prefab.transform.localPosition);
        }
    }
}
