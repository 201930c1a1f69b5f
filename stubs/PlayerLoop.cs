// Stand-in for the Unity engine's player loop: loading a scene sends Awake, then Start, to the
// components created since the last load and drops the scene before (OnDestroy); a frame
// advances Time by one step and steps the coroutines, DOTween's tweens among them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public const float FrameTime = 0.02f;

        private static List<GameObject> created = new List<GameObject>();
        private static List<GameObject> scene = new List<GameObject>();
        private static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        internal static void Add(GameObject gameObject)
        {
            created.Add(gameObject);
        }

        public static void LoadScene()
        {
            Send(scene, "OnDestroy");
            coroutines.Clear();
            scene = created;
            created = new List<GameObject>();
            Send(scene, "Awake");
            Send(scene, "Start");
        }

        public static void Frame()
        {
            Time.unscaledDeltaTime = FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            foreach (var routine in coroutines.ToArray())
            {
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
        }

        /// <summary>Runs the routine up to its first yield; each frame then runs it to the next.</summary>
        internal static void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add(routine);
        }

        /// <summary>Calls the message method, public or not, that is declared lowest in each component's class chain.</summary>
        private static void Send(List<GameObject> objects, string message)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (var component in objects.SelectMany(gameObject => gameObject.Components).ToList())
            {
                for (var type = component.GetType(); type != null; type = type.BaseType)
                {
                    var method = type.GetMethod(message, flags, null, Type.EmptyTypes, null);
                    if (method == null) continue;
                    method.Invoke(component, null);
                    break;
                }
            }
        }
    }
}
