// Stand-in for the pathfinding library's AIPath (the project's modified copy, with GraphMask, ShouldLookWhereGoing
// and OnTargetReached taking the reached point). The path is the straight line to the target's position when the
// path was searched; while canMove, the object moves along it at speed each frame, turning to where it goes, and
// OnTargetReached is called once it is within endReachedDistance. The path is searched again every repathRate seconds.
using UnityEngine;

[RequireComponent(typeof(Seeker))]
public class AIPath : MonoBehaviour
{
    public float repathRate = 0.5f;
    public Transform target;
    public bool canMove = true;
    public float speed = 3f;
    public float turningSpeed = 5f;
    public float endReachedDistance = 0.2f;
    public int GraphMask = -1;
    public bool ShouldLookWhereGoing = true;

    protected Vector3 targetDirection;

    bool _hasPath;
    bool _targetReached;
    Vector3 _pathEnd;
    float _lastRepath = float.NegativeInfinity;

    public virtual void SearchPath()
    {
        _lastRepath = Time.time;
        _pathEnd = target.position;
        _hasPath = true;
        _targetReached = false;
    }

    public virtual void OnTargetReached(Vector3 targetPosition)
    {
    }

    protected virtual void Update()
    {
        if (target != null && Time.time - _lastRepath >= repathRate)
        {
            SearchPath();
        }
        if (!canMove || !_hasPath)
        {
            return;
        }

        Vector3 toEnd = _pathEnd - transform.position;
        targetDirection = toEnd;
        if (toEnd.magnitude <= endReachedDistance)
        {
            if (!_targetReached)
            {
                _targetReached = true;
                OnTargetReached(_pathEnd);
            }
            return;
        }

        transform.position += toEnd.normalized * Mathf.Min(speed * Time.deltaTime, toEnd.magnitude);
        Vector3 heading = new Vector3(toEnd.x, 0f, toEnd.z);
        if (ShouldLookWhereGoing && heading.sqrMagnitude > 0f)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(heading), turningSpeed * Time.deltaTime);
        }
    }
}
