// Stand-in for DOTween's engine component: a hidden object, kept across level loads, that advances every
// running tween once a frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTween : MonoBehaviour
    {
        static DOTween s_Instance;
        readonly List<Tweener> m_Tweens = new List<Tweener>();

        internal static Tweener Play(Tweener tween)
        {
            if (s_Instance == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<DOTween>();
            }
            s_Instance.m_Tweens.Add(tween);
            return tween;
        }

        void Update()
        {
            foreach (Tweener tween in m_Tweens.ToArray())
                if (!tween.Update(Time.deltaTime))
                    m_Tweens.Remove(tween);
        }
    }
}
