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
                // After any instance is destroyed, returns null rather than recreating one.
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
            if (s_Instance)
            {
                // Destroys only the component, not its GameObject.
                Destroy(s_Instance);
            }

            s_Instance = null;
            s_IsDestroyed = true;
        }
    }
}
