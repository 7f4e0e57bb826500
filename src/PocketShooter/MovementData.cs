/*
 * Holds a unit's movement state: its target, the waypoint at that target, the previous waypoint,
 * and the layer mask of the waypoints it may use. Create adds this component and a MoveToWaypoint
 * to the unit. SetTarget is the entry point: it records the target, switches Waypoint, which moves
 * the unit between waypoints' Occupants lists, and raises OnTargetChanged for the mover and the
 * indicators.
 */
using UnityEngine;

namespace PocketShooter
{
    public class MovementData : MonoBehaviour
    {
        public IMovableDefinition MovableDefinition { get; private set; }

        /// <summary>
        /// The delegates start as empty lambdas, so they can be raised without null checks. Using =
        /// on these public fields replaces every subscriber.
        /// </summary>
        public System.Action<Transform, bool> OnTargetChanged = (t, shouldLookWhereGoing) => { };
        public System.Action<Transform> OnTargetReached = (t) => { };

        public LayerMask WaypointsLayer;

        public bool ShouldLookWhereGoing { get; set; }

        Waypoint _waypoint;
        public Waypoint Waypoint
        {
            get { return _waypoint; }
            set
            {
                // Setting the same waypoint again is a no-op, so PreviousWaypoint is not
                // overwritten and no duplicate occupant is added.
                if (_waypoint == value) return;

                PreviousWaypoint = _waypoint;

                if (_waypoint != null)
                {
                    _waypoint.Occupants.Remove(transform);
                }

                _waypoint = value;

                if (_waypoint != null)
                {
                    _waypoint.Occupants.Add(transform);
                }
            }
        }

        public Waypoint PreviousWaypoint { get; private set; }

        Transform _target;
        public Transform Target { get { return _target; } }

        public static MovementData Create(Unit unit, string layer, IMovableDefinition movableDefinition)
        {
            return Create(unit, new[] { layer }, movableDefinition);
        }

        public static MovementData Create(Unit unit, string[] layers, IMovableDefinition movableDefinition)
        {
            var movementData = unit.AddComponent<MovementData>();
            movementData.MovableDefinition = movableDefinition;

            var layerMask = new LayerMask();

            for (int i = 0; i < layers.Length; i++)
            {
                string layer = layers[i];
                // Each named layer sets its bit. For example, layers at indices 8 and 9 give the
                // mask 0x300.
                layerMask |= (1 << (LayerMask.NameToLayer(layer)));
            }

            movementData.WaypointsLayer = layerMask;

            // This is added after MovementData because Init looks up that component and subscribes
            // to its OnTargetChanged.
            var movement = unit.AddComponent<MoveToWaypoint>();
            movement.Init(movableDefinition);

            return movementData;
        }

        public void SetTarget(Transform target, bool shouldLookWhereGoing = true)
        {
            // Setting the same target returns early. The new shouldLookWhereGoing value is then
            // not applied and no event is raised.
            if (_target == target)
            {
                PSDebug.Log(PSDebugCategory.path_finding, PSDebugColor.magenta, "SetTarget _target == target");
                return;
            }
            _target = target;
            // A target with no Waypoint component clears Waypoint, which also takes the unit out
            // of its old waypoint's occupants.
            Waypoint = _target != null ? _target.GetComponent<Waypoint>() : null;
            OnTargetChanged(_target, shouldLookWhereGoing);
        }

        void OnEnable()
        {
            // Takes back the place on the waypoint it kept while disabled.
            if (Waypoint != null && !Waypoint.Occupants.Contains(transform))
            {
                Waypoint.Occupants.Add(transform);
            }
        }

        void OnDisable()
        {
            // The unit leaves the waypoint's occupants on disable; _waypoint stays set, and
            // OnEnable adds it back.
            if (Waypoint != null)
            {
                Waypoint.Occupants.Remove(transform);
            }
        }
    }
}
