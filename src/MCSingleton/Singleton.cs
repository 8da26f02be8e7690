/*
 * Generic MonoBehaviour base that gives lazy global access to one component of type T. The first
 * read of Instance searches the scene, and if nothing is found it creates a GameObject named after
 * the type with T attached. Later reads return the cached reference.
 */
namespace MCSingleton
{
    using UnityEngine;
    
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static object m_Lock = new object();
        static T m_Instance;
        
        public static T Instance
        {
            get
            {
                lock(m_Lock)
                {
                    // Unity's overloaded == treats a destroyed object as null, so after the
                    // instance is destroyed the next read searches or creates again.
                    if (m_Instance == null)
                    {
                        m_Instance = (T) FindObjectOfType(typeof(T));
                        if ( m_Instance == null )
                        {
                            var singletonObject = new GameObject();
                            m_Instance = singletonObject.AddComponent<T>();
                            singletonObject.name = typeof(T).ToString() + " (Singleton)";
                        }
                    }

                    return m_Instance;
                }
            }
        }

        void OnApplicationQuit()
        {
        }

        void OnDestroy()
        {
        }
    }
}
