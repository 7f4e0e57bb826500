// Stand-in for TargetPro's TargetTracker: each frame it detects the active Targetables within range of its object
// and tells each one when it comes into range and when it leaves it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TargetTracker : MonoBehaviour
{
    public float range = 10f;

    readonly HashSet<Targetable> _detected = new HashSet<Targetable>();

    void Update()
    {
        var inRange = new HashSet<Targetable>(FindObjectsOfType(typeof(Targetable)).Cast<Targetable>()
            .Where(t => Vector3.Distance(t.transform.position, transform.position) <= range));
        foreach (Targetable lost in _detected.Where(t => !inRange.Contains(t)).ToList())
        {
            _detected.Remove(lost);
            if (lost) lost.OnNotDetected(this);
        }
        foreach (Targetable found in inRange)
        {
            if (_detected.Add(found)) found.OnDetected(this);
        }
    }
}
