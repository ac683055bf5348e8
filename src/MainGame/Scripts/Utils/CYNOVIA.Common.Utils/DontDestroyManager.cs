/*
 * Provides one persistent GameObject named DontDestroyManager, found by name or created lazily and
 * marked to survive scene loads. It also provides a singleton base that hosts components on that
 * object. DontDestroySingleton<T>.instance makes sure the host exists and adds a T component if
 * none is registered. It relies on NormalSingleton's Awake to register that component.
 */
using UnityEngine;



namespace CYNOVIA.Common.Utils
{


    public class DontDestroyManager
    {
        private DontDestroyManager() { }
        private static DontDestroyManager mInstance = null;
        public GameObject gameObject { get; private set; }
        public static DontDestroyManager instance
        {
            get
            {
                if (is_Alive == false)
                    initialize();
                return mInstance;
            }
        }

        public static void initialize()
        {
            mInstance = new DontDestroyManager();
            // An existing object with this name is reused, so a scene can supply the host itself.
            mInstance.gameObject = GameObject.Find("DontDestroyManager");
            if (mInstance.gameObject == null)
            {
                // 싱글톤 T를 생성할때 이름을 정해준다
                mInstance.gameObject = new GameObject("DontDestroyManager");
            }
            GameObject.DontDestroyOnLoad(mInstance.gameObject);
        }

        public static bool is_Alive
        {
            get { return mInstance == null ? false : true; }
        }
    }


    public abstract class DontDestroySingleton<T> : NormalSingleton<T> where T : DontDestroySingleton<T>
    {
        protected DontDestroySingleton()
        {

        }



        public new static T instance
        {
            get
            {
                if (DontDestroyManager.is_Alive == false)
                    DontDestroyManager.initialize();
                // AddComponent runs T's Awake right away, which sets NormalSingleton<T>.instance,
                // so the next line returns the new component.
                if (NormalSingleton<T>.isAlive == false)
                    // 다른 씬에서 쓸수 있게 처리하자
                    DontDestroyManager.instance.gameObject.AddComponent<T>();
                return NormalSingleton<T>.instance as T;
            }
        }
    }
}
