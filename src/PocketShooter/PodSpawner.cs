/*
 * Builds a pod spawner level item from a raw level-data dictionary and writes it back out. Init
 * first requires a selected mission. It then resets state, reads the prefab name, capture time and
 * rotation, spawns the pod model under this object, and finally hands the capture time to the
 * pod's Disableable component. Serialize reverses this, storing numbers as JSON strings that the
 * Deserialize helpers parse with the invariant culture. The prefab name "none" marks an empty
 * spawner: UpdateView spawns nothing for it and Serialize returns null.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using MiniJSON;

namespace PocketShooter
{
    public class PodSpawner : LevelItemAbstract
    {
        public const string MODELS_PREFAB_FOLDER = "PodSpawner/";
        public const string TODO_STATIC_NAME = "ComputerNPC";
        public const string CLASS_NAME = "PodSpawner";

        public const string KEY_CAPTURE_TIME = "CaptureTime";
        public const string KEY_ROTATION_X = "rotationX";
        public const string KEY_ROTATION_Y = "rotationY";
        public const string KEY_ROTATION_Z = "rotationZ";
        public const string KEY_ROTATION_W = "rotationW";

        #region Public Properties

        [HideInInspector]
        public string PodPrefab;
        public float CaptureTime;

        MissionDefinitionBase _missionDefinition;
        GameObject _podObject;

        #endregion

        /// <summary>
        /// Returns false when no mission is selected or the pod fails to load. The order matters
        /// because PassCaptureTime reads the _podObject that UpdateView sets.
        /// </summary>
        public bool Init(Dictionary<string, object> rawData)
        {
            if (!CheckMissionDefinition())
            {
                return false;
            }

            Reset();
            InitConfigs(rawData);

            if (!UpdateView())
            {
                return false;
            }

            PassCaptureTime();

            return true;
        }

        bool CheckMissionDefinition()
        {
            _missionDefinition = ServiceLocator.Get<IMissionService>().GetSelectedMission();

            if (_missionDefinition == null)
            {
                Debug.LogError("mission is null");

                // Destroy on a component removes only this script, not its GameObject.
                Destroy(this);
                return false;
            }

            return true;
        }

        #region Public Methods

        public void InitConfigs(Dictionary<string, object> rawData)
        {
            PSAssert.Validate(rawData != null, "invalid dictionary parameter");

            PodPrefab = DeserializeObjectPrefab(rawData);
            CaptureTime = DeserializeCaptureTime(rawData);
            // Unlike the prefab and capture time, the four rotation keys have no default, so a
            // missing one throws from the dictionary lookup.
            transform.rotation = DeserializeRotation(ref rawData);
        }

        public bool UpdateView()
        {
            // Clearing earlier children first keeps repeated calls from stacking pods.
            DestroyChildren();

            // A missing data key gives an empty name rather than "none", so a load is still
            // attempted with the bare folder path.
            if (PodPrefab != "none")
            {
                var pod = GameObjectHelper.InstantiateResource(MODELS_PREFAB_FOLDER + PodPrefab,
                                                              transform.position,
                                                              transform.rotation);

                // A failed resource load leaves no pod to parent, and false is returned.
                if (pod == null)
                {
                    return false;
                }

                // Parenting makes the pod follow the spawner's transform.
                pod.transform.parent = transform;
                _podObject = pod;

                return _podObject != null;
            }

            return true;
        }

        void PassCaptureTime()
        {
            // With no pod, or a pod without Disableable, the capture time stays only on this
            // component.
            if(_podObject != null)
            {
                var disableable = _podObject.GetComponent<Disableable>();
                if(disableable != null)
                {
                    disableable.TotalTime = CaptureTime;
                }
            }
        }

        public Dictionary<string, object> Serialize()
        {
            // An empty spawner produces no entry, so null is returned instead of a dictionary.
            if (PodPrefab == string.Empty || PodPrefab == "none")
            {
                return null;
            }

            var rawData = new Dictionary<string, object>();

            rawData[KEY_ID] = ID();
            rawData[KEY_DATA] = PodPrefab;
            // The float is stored as JSON text, for example 2.5 as "2.5", which
            // DeserializeCaptureTime parses back.
            rawData[KEY_CAPTURE_TIME] = Json.Serialize(CaptureTime);

            // Storing raw quaternion components rather than Euler angles lets the exact rotation
            // round-trip through DeserializeRotation.
            rawData[KEY_ROTATION_X] = Json.Serialize(transform.rotation.x);
            rawData[KEY_ROTATION_Y] = Json.Serialize(transform.rotation.y);
            rawData[KEY_ROTATION_Z] = Json.Serialize(transform.rotation.z);
            rawData[KEY_ROTATION_W] = Json.Serialize(transform.rotation.w);

            return rawData;
        }

        #endregion


        #region Private Methods

        private static Quaternion DeserializeRotation(ref Dictionary<string, object> rawData)
        {
            // Each value must be a string, the form Serialize writes, or the cast fails.
            var x = float.Parse((string)rawData[KEY_ROTATION_X], CultureInfo.InvariantCulture);
            var y = float.Parse((string)rawData[KEY_ROTATION_Y], CultureInfo.InvariantCulture);
            var z = float.Parse((string)rawData[KEY_ROTATION_Z], CultureInfo.InvariantCulture);
            var w = float.Parse((string)rawData[KEY_ROTATION_W], CultureInfo.InvariantCulture);
            return new Quaternion(x, y, z, w);
        }

        private static string DeserializeObjectPrefab(Dictionary<string, object> rawData)
        {
            return rawData.ContainsKey(KEY_DATA) ? (string)rawData[KEY_DATA] : string.Empty;
        }

        private static float DeserializeCaptureTime(Dictionary<string, object> rawData)
        {
            // A missing capture time defaults to zero seconds.
            return rawData.ContainsKey(KEY_CAPTURE_TIME) ? float.Parse((string)rawData[KEY_CAPTURE_TIME], CultureInfo.InvariantCulture) : 0.0f;
        }

        #endregion

        #region Helpers Methods


        /// <summary>
        /// Restores the empty-spawner state, "none" and zero, so stale values never survive into
        /// InitConfigs.
        /// </summary>
        public void Reset()
        {
            PodPrefab = "none";
            CaptureTime = 0.0f;
            
            DestroyChildren();
        }

        #endregion

        #region Global Implementation

        public string ID()
        {
            UniqueIdentifier uid = GetComponent<UniqueIdentifier>();
            // Requires a UniqueIdentifier component on the same GameObject.
            return uid.Id;
        }

        public void DestroyChildren()
        {
            GameObjectHelper.DestroyAllItems(this, true);
        }

        #endregion
    }
}
