// Stand-in for the engine: the base of every scene object. Instantiate copies an object with its
// components and children; Destroy takes effect at the end of the frame, and a destroyed object
// compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aLive = a, bLive = b;
            if (!aLive || !bLive) return !aLive && !bLive;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;

        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Instantiate(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Instantiate(original, (Vector3?)position, rotation);

        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            // Only whole GameObjects can be copied here; Unity's Instantiate also accepts a
            // component, copying its object, or any other Object.
            if (!(original is GameObject source) || !source)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            // The clone is always made active; Unity gives it the original's active state, so an
            // inactive original yields an inactive clone.
            copy.SetActive(true);
            return copy;
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            foreach (Component c in source.components)
                map[c] = c is Transform ? copy.transform : copy.Attach(c.GetType());
            foreach (Transform child in source.transform.children.ToArray())
                CopyHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        // Scripts keep their public fields; the engine's own components keep all their state.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || engineType)
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    return copy;
                case ICollection collection when value.GetType().IsGenericType:
                    return Activator.CreateInstance(value.GetType(), value);
                default:
                    return value;
            }
        }

        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (obj) Host.destroyQueue.Add((obj, Time.time + t));
        }

        internal virtual void DestroyNow() => destroyed = true;
    }
}
