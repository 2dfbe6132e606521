/*
 * Wraps a MonoBehaviour and a callback that yields an IEnumerator, so a coroutine can be started,
 * restarted and stopped through a stored handle. An inner wrapper clears that handle when the run
 * finishes. The generic version passes an argument to the callback on each start.
 */
using System.Collections;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// 协程辅助类，不继承协程，写成算了，
    /// 因为继承后得后期CommonMono那些不太方便
    /// </summary>
    public class CoroutineHelper
    {
        private MonoBehaviour mono;
        private CallbackReturn<IEnumerator> cb;
        private Coroutine cor = null;

        public CoroutineHelper(MonoBehaviour mono, CallbackReturn<IEnumerator> cb)
        {
            this.mono = mono;
            this.cb = cb;
        }

        /// <summary>
        /// When isStop is false, a running coroutine keeps going alongside the new one, and only
        /// the newest handle is kept, so StopCoroutine can no longer reach the older one.
        /// </summary>
        public void StartCoroutine(bool isStop)
        {
            if (isStop)
            {
                StopCoroutine();
            }

            cor = mono.StartCoroutine(Cor());
        }

        public void StopCoroutine()
        {
            if (cor != null)
            {
                mono.StopCoroutine(cor);
                cor = null;
            }
        }

        /// <summary>
        /// The callback is invoked on the coroutine's first step and its items are forwarded one by
        /// one. A null callback ends the run at once.
        /// </summary>
        private IEnumerator Cor()
        {
            if (cb != null)
            {
                var itor = cb();
                while (itor.MoveNext())
                {
                    yield return itor.Current;
                }
            }

            cor = null;
        }
    }

    /// <summary>
    /// 传参的协程助手类，
    /// </summary>
    public class CoroutineHelper<T>
    {
        private MonoBehaviour mono;
        private CallbackReturn<IEnumerator, T> cb;
        private Coroutine cor = null;

        public CoroutineHelper(MonoBehaviour mono, CallbackReturn<IEnumerator, T> cb)
        {
            this.mono = mono;
            this.cb = cb;
        }

        public void StartCoroutine(T t, bool isStop)
        {
            if (isStop)
            {
                StopCoroutine();
            }

            cor = mono.StartCoroutine(Cor(t));
        }

        public void StopCoroutine()
        {
            if (cor != null)
            {
                mono.StopCoroutine(cor);
                cor = null;
            }
        }

        private IEnumerator Cor(T t)
        {
            if (cb != null)
            {
                var itor = cb(t);
                while (itor.MoveNext())
                {
                    yield return itor.Current;
                }
            }

            cor = null;
        }
    }
}
