using UnityEngine;

namespace ax.util
{
    // singleton kept across scenes : makes its own GameObject the first time it is asked for
    public class AXDontDestroyObject<T> : MonoBehaviour where T : AXDontDestroyObject<T>
    {
        static T m_instance;

        public static T instance
        {
            get
            {
                if ( m_instance == null )
                {
                    GameObject _obj = new GameObject( typeof(T).Name );
                    DontDestroyOnLoad( _obj );
                    m_instance = _obj.AddComponent<T>();
                }

                return m_instance;
            }
        }

        void OnDestroy()
        {
            m_instance = null;
        }
    }
}
