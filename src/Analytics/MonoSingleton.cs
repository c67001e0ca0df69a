using UnityEngine;

namespace Analytics
{
    /// <summary>
    /// Base class that makes its subclasses Singletons.
    /// (http://www.unifycommunity.com/wiki/index.php?title=Singleton)
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance = null;
        private static bool s_IsDestroyed = false;

        public static T Instance
        {
            get
            {
                // Once the application quits, returns null rather than recreating one.
                if (s_IsDestroyed)
                    return null;

                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType(typeof(T)) as T;

                    if (s_Instance == null)
                    {
                        GameObject singleton = new GameObject(typeof(T).Name);
                        // Only a created instance survives scene loads; one found in the scene
                        // does not.
                        DontDestroyOnLoad(singleton);

                        s_Instance = singleton.AddComponent(typeof(T)) as T;
                    }
                }

                return s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            // Only the singleton itself clears the instance; a later access finds or creates another.
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        private void OnApplicationQuit()
        {
            s_IsDestroyed = true;
        }
    }
}
