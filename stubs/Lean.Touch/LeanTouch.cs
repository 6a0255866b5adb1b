// Stands in for Lean Touch (the touch gesture library): the swipe event, raised by the console host's `swipe`.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public static class LeanTouch
    {
        public static event Action<LeanFinger> OnFingerSwipe;

        /// <summary>
        /// Stand-in hook: the console host calls this for `swipe DX DY`.
        /// </summary>
        public static void Swipe(Vector2 delta)
        {
            Action<LeanFinger> handler = OnFingerSwipe;
            if (handler != null)
            {
                handler(new LeanFinger(delta));
            }
        }
    }

    public class LeanFinger
    {
        internal LeanFinger(Vector2 swipeScreenDelta)
        {
            SwipeScreenDelta = swipeScreenDelta;
        }

        public Vector2 SwipeScreenDelta { get; private set; }
    }
}
