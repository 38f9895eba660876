using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// One instance of T: the first that wakes up, or a new object made on first use of Instance.
    /// Init runs once, in Awake, after the instance is set.
    /// </summary>
    public abstract class MonoSingleton<T> : BaseBehaviour where T : MonoSingleton<T>
    {
        private static T s_instance;

        public static T Instance
        {
            get
            {
                if (s_instance == null)
                {
                    new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// Makes the singleton as the subclass U when none exists yet.
        /// </summary>
        public static U GetTypedInstance<U>() where U : T
        {
            if (s_instance == null)
            {
                new GameObject(typeof(U).Name).AddComponent<U>();
            }
            return s_instance as U;
        }

        protected override void Awake()
        {
            base.Awake();
            s_instance = (T)this;
            Init();
        }

        protected virtual void Init()
        {
        }

        /// <summary>
        /// Getting Instance is what creates the singleton; Touch only makes that explicit.
        /// </summary>
        public void Touch()
        {
        }
    }
}
