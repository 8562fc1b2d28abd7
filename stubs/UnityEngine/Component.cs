// Stand-in for the engine: components, behaviours and scripts (coroutines started by name and
// repeating invokes, run by the Host's frame).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public Animation animation => gameObject.animation;
        public Renderer renderer => gameObject.renderer;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() where T : Component => gameObject.GetComponents<T>();

        // This object first, then its active children depth first.
        public T[] GetComponentsInChildren<T>() where T : Component =>
            transform.Walk().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

        internal override void DestroyNow()
        {
            if (this is Transform) return;
            gameObject.components.Remove(this);
            Forget();
        }

        internal void Forget()
        {
            destroyed = true;
            Host.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal class Routine
        {
            public string name;
            public IEnumerator body;
            public int frame;
        }

        internal class Repeat
        {
            public string name;
            public double next;
            public float rate;
        }

        internal readonly List<Routine> routines = new List<Routine>();
        internal readonly List<Repeat> repeats = new List<Repeat>();

        // Runs the named method to its first yield; `yield return null` resumes it next frame.
        public void StartCoroutine(string methodName)
        {
            var routine = new Routine { name = methodName, body = (IEnumerator)Host.Call(this, methodName), frame = Time.frameCount };
            if (routine.body != null && routine.body.MoveNext()) routines.Add(routine);
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            repeats.Add(new Repeat { name = methodName, next = Time.now + time, rate = repeatRate });
    }
}
