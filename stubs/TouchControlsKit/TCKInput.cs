// Stand-in for TouchControlsKit, an on-screen joystick: an axis holds what the host last set.
using System.Collections.Generic;
using UnityEngine;

namespace TouchControlsKit
{
    public static class TCKInput
    {
        static readonly Dictionary<string, Vector2> axes = new Dictionary<string, Vector2>();

        public static Vector2 GetAxis(string controllerName)
        {
            Vector2 value;
            return axes.TryGetValue(controllerName, out value) ? value : Vector2.zero;
        }

        /// <summary>The stand-in's own: where the player holds the stick.</summary>
        public static void SetAxis(string controllerName, Vector2 value)
        {
            axes[controllerName] = value;
        }
    }
}
