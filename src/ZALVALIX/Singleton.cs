using UnityEngine;

namespace ZALVALIX
{
    /// <summary>
    /// A scene behaviour reachable as T.instance once it awakes.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T instance;

        protected virtual void Awake()
        {
            instance = this as T;
        }
    }
}
