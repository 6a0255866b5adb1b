// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (messages, coroutines).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Clears what the engine keeps about a running component, for a fresh copy.
        /// </summary>
        internal virtual void ResetState()
        {
            destroyed = false;
        }
    }

    /// <summary>
    /// Behaviour has no enabled flag here, so a behaviour runs whenever its object is active in the
    /// hierarchy.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal double waitUntil;
        internal int resumeFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override void ResetState()
        {
            base.ResetState();
            awoken = started = running = false;
            coroutines = new List<Coroutine>();
        }

        /// <summary>
        /// Runs the routine at once to its first yield, as Unity does.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine();
            c.routine = routine;
            coroutines.Add(c);
            Engine.Step(this, c);
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }
    }

    public class Transform : Component
    {
        Vector3 local;
        internal Transform parent0;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            // The world position here is the parent's position plus the local one, while Unity
            // also applies the parents' rotation and scale.
            get { return parent0 == null ? local : parent0.position + local; }
            set { local = parent0 == null ? value : value - parent0.position; }
        }

        public Transform parent
        {
            get { return parent0; }
        }

        public Transform root
        {
            get { return parent0 == null ? this : parent0.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent0 != null) parent0.children.Remove(this);
            else Engine.RemoveRoot(gameObject);
            parent0 = p;
            if (p != null)
            {
                p.children.Add(this);
                gameObject.isAsset = p.gameObject.isAsset;
            }
            else Engine.AddRoot(gameObject);
            if (worldPositionStays) position = world;
            Engine.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            // This is just the local x and y here, while Unity measures it from the anchor
            // reference point, which is not always the local origin.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
