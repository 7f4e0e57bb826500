// Stand-in for TargetPro's Targetable: an object that trackers can detect. It keeps the delegates told when a
// TargetTracker detects it or loses it.
using System.Collections.Generic;
using UnityEngine;

public class Targetable : MonoBehaviour
{
    public delegate void OnDetectedDelegate(TargetTracker source);
    public delegate void OnNotDetectedDelegate(TargetTracker source);

    readonly List<OnDetectedDelegate> _onDetected = new List<OnDetectedDelegate>();
    readonly List<OnNotDetectedDelegate> _onNotDetected = new List<OnNotDetectedDelegate>();

    public void AddOnDetectedDelegate(OnDetectedDelegate del) { _onDetected.Add(del); }
    public void RemoveOnDetectedDelegate(OnDetectedDelegate del) { _onDetected.Remove(del); }
    public void AddOnNotDetectedDelegate(OnNotDetectedDelegate del) { _onNotDetected.Add(del); }
    public void RemoveOnNotDetectedDelegate(OnNotDetectedDelegate del) { _onNotDetected.Remove(del); }

    internal void OnDetected(TargetTracker source)
    {
        foreach (OnDetectedDelegate del in _onDetected.ToArray()) del(source);
    }

    internal void OnNotDetected(TargetTracker source)
    {
        foreach (OnNotDetectedDelegate del in _onNotDetected.ToArray()) del(source);
    }
}
