using UnityEngine;

namespace VallaTra.Utils
{
    /// <summary>
    /// One scene-held instance of T, reachable through Instance once its Awake has run.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Singleton<T>
    {
        public static T Instance { get; private set; }

        protected virtual void Awake()
        {
            Instance = (T)this;
        }
    }
}
