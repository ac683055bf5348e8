/*
 * A MonoBehaviour singleton base in which each component registers itself as the static instance
 * in Awake and clears it on destroy. A second instance logs an error and then takes the slot
 * anyway. OnEnable re-registers a component when the slot is empty.
 */
using UnityEngine;

namespace CYNOVIA.Common.Utils
{
    public interface interface_singleton
    {
    }

    // 싱글톤 base class
    public abstract class NormalSingleton<T> : MonoBehaviour, interface_singleton where T : NormalSingleton<T>
    {
        protected NormalSingleton() { }

        public static T instance { get; protected set; }

        /// <summary>
        /// Returns the instance cast to subtype K, or null when it is not a K.
        /// </summary>
        public static K Instance<K>() where K : T
        {
            return instance as K;
        }

        private void Awake()
        {
            if (NormalSingleton<T>.instance != null)
            {
                Debug.LogError("More than one instance of Singleton (type : " + typeof(T).Name + ")");
            }

            NormalSingleton<T>.instance = this as T;
            _Awake();
        }

        protected abstract void _Awake();

        private void OnEnable()
        {
            if (isAlive == false)
                instance = this as T;
        }

        private void OnDestroy()
        {
            // _Destroy runs before the slot is cleared, so overrides can still read instance.
            _Destroy();
            instance = null;
        }



        public static bool isAlive
        {
            get { return instance == null ? false : true; }
        }

        protected virtual void _Destroy()
        {
        }
    }
}
