// Stand-in for UnityEngine.Object: names, instantiating copies, destroying, and Unity's null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        /// <summary>
        /// Compares references only, so a destroyed object is not Equals to null in this stub,
        /// unlike Unity, whose Equals treats a destroyed object as null the way == here does.
        /// </summary>
        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Gives the bare name, unlike Unity, which adds the type in parentheses.
        /// </summary>
        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            Remap(map);
            Engine.AddRoot(clone);
            Engine.Refresh(clone);
            return (T)map[original];
        }

        /// <summary>
        /// The rotation argument is ignored in this stub, unlike Unity, which also sets the clone's
        /// rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Instantiate(original);
            GameObject go = clone as GameObject ?? (clone as Component).gameObject;
            go.transform.position = position;
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.activeSelf0 = source.activeSelf0;
            // Only local position, scale and anchors are copied here; Unity's copy keeps the whole
            // transform, rotation included.
            RectTransform from = (RectTransform)source.transform, to = (RectTransform)go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.anchorMin = from.anchorMin;
            to.anchorMax = from.anchorMax;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)c.MemberwiseClone();
                copy.ResetState();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent0 = to;
                to.children.Add(childCopy.transform);
            }
            return go;
        }

        /// <summary>
        /// Points every reference into the original hierarchy at its copy; lists and arrays are copied.
        /// </summary>
        static void Remap(Dictionary<object, object> map)
        {
            foreach (object o in new List<object>(map.Values))
            {
                if (!(o is Component) || o is Transform) continue;
                for (Type t = o.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object v = f.GetValue(o);
                        if (v == null) continue;
                        if (map.TryGetValue(v, out object mapped))
                        {
                            f.SetValue(o, mapped);
                        }
                        else if (v is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                        {
                            Array copy = (Array)array.Clone();
                            for (int i = 0; i < copy.Length; i++)
                                if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out object m)) copy.SetValue(m, i);
                            f.SetValue(o, copy);
                        }
                        else if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
                        {
                            IList copy = (IList)Activator.CreateInstance(v.GetType());
                            foreach (object item in list)
                                copy.Add(item != null && map.TryGetValue(item, out object m) ? m : item);
                            f.SetValue(o, copy);
                        }
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            Engine.MakePersistent(go.transform.root.gameObject);
        }
    }
}
