// Stand-in for the Unity player loop (not Unity itself): it keeps the live components and moves
// Time.time on, calling Start, Update, the due Invokes and the coroutines as the player would.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Seconds since the start, moved only by Engine.Step.
        /// </summary>
        public static float time { get; internal set; }
    }

    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Due;
            public float RepeatRate;
        }

        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Body;
            public float Wake;
            public int Frame;
        }

        internal static readonly List<MonoBehaviour> Components = new List<MonoBehaviour>();
        internal static readonly List<Invocation> Invocations = new List<Invocation>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static int frame;

        internal static void Add(MonoBehaviour component)
        {
            Components.Add(component);
            Send(component, "Awake");
            Send(component, "OnEnable");
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { Owner = owner, Body = body };
            Routines.Add(routine);
            Resume(routine);
        }

        /// <summary>
        /// One frame: Start once on each new component, Update on each, then the Invokes that are
        /// due and the coroutines whose wait has run out (a yield of null waits one frame).
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.time += deltaTime;
            foreach (MonoBehaviour component in Components.ToArray())
            {
                if (started.Add(component))
                    Send(component, "Start");
            }
            foreach (MonoBehaviour component in Components.ToArray())
                Send(component, "Update");

            foreach (Invocation invocation in Invocations.ToArray())
            {
                if (!Invocations.Contains(invocation) || invocation.Due > Time.time)
                    continue;
                if (invocation.RepeatRate > 0)
                    invocation.Due += invocation.RepeatRate;
                else
                    Invocations.Remove(invocation);
                Send(invocation.Target, invocation.Method);
            }

            foreach (Routine routine in Routines.ToArray())
            {
                if (Routines.Contains(routine) && routine.Frame < frame && routine.Wake <= Time.time)
                    Resume(routine);
            }
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour component in Components.ToArray())
                Send(component, "OnApplicationPause", paused);
        }

        /// <summary>
        /// Disables and forgets every component and sets Time.time back to 0 (for tests).
        /// </summary>
        public static void Clear()
        {
            foreach (MonoBehaviour component in Components.ToArray())
                Send(component, "OnDisable");
            Components.Clear();
            Invocations.Clear();
            Routines.Clear();
            started.Clear();
            Time.time = 0;
        }

        private static void Resume(Routine routine)
        {
            if (!routine.Body.MoveNext())
            {
                Routines.Remove(routine);
                return;
            }
            WaitForSeconds wait = routine.Body.Current as WaitForSeconds;
            routine.Wake = Time.time + (wait != null ? wait.Seconds : 0);
            routine.Frame = frame;
        }

        /// <summary>
        /// Calls the component's method of that name, private or not, where it has one.
        /// </summary>
        private static void Send(MonoBehaviour component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }
}
