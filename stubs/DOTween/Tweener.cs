// Stand-in for DOTween's Tweener: one value moving linearly from its start to its end over the duration,
// advanced each frame by the engine's frame loop (scaled time). It stops when its target is destroyed.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public class Tweener
    {
        readonly Func<Vector3> m_Getter;
        readonly Action<Vector3> m_Setter;
        readonly Vector3 m_EndValue;
        readonly float m_Duration;
        readonly UnityEngine.Object m_Target;
        Vector3 m_StartValue;
        float m_Elapsed;
        bool m_Started;

        internal Tweener(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            m_Target = target;
            m_Getter = getter;
            m_Setter = setter;
            m_EndValue = endValue;
            m_Duration = duration;
        }

        // Returns false once the tween is over.
        internal bool Update(float deltaTime)
        {
            if (!m_Target)
                return false;
            if (!m_Started)
            {
                m_StartValue = m_Getter();
                m_Started = true;
            }
            m_Elapsed += deltaTime;
            float t = m_Duration <= 0f ? 1f : Mathf.Clamp01(m_Elapsed / m_Duration);
            m_Setter(Vector3.Lerp(m_StartValue, m_EndValue, t));
            return t < 1f;
        }
    }
}
