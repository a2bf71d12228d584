// Stand-in for DOTween (DG.Tweening): the hidden object, kept across scene loads, that runs the
// tweens every frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        internal readonly List<Tween> tweens = new List<Tween>();

        internal static DOTweenComponent Get()
        {
            if (instance == null)
            {
                var host = new GameObject("[DOTween]");
                DontDestroyOnLoad(host);
                instance = host.AddComponent<DOTweenComponent>();
            }
            return instance;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed) continue;
                try
                {
                    tween.Advance(tween.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
                }
                catch (Exception e)
                {
                    tween.killed = true;
                    Debug.LogException(e);
                }
            }
            tweens.RemoveAll(tween => tween.killed);
        }
    }
}
