// Stand-in for the Unity engine (not Unity itself): Object, GameObject and MonoBehaviour with only
// the members the game's scripts call. The player loop that drives them is in Engine.cs.
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// The first live component of that type, else null.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Components.OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string name;

        public GameObject(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Creates the component, then calls its Awake and its OnEnable at once.
        /// </summary>
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            Engine.Add(component);
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }

        /// <summary>
        /// Runs the routine at once up to its first yield; Engine.Step resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Routines.RemoveAll(r => r.Owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Invocations.Add(new Engine.Invocation { Target = this, Method = methodName, Due = Time.time + time });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.Invocations.Add(new Engine.Invocation { Target = this, Method = methodName, Due = Time.time + time, RepeatRate = repeatRate });
        }

        public void CancelInvoke()
        {
            Engine.Invocations.RemoveAll(i => i.Target == this);
        }
    }
}
