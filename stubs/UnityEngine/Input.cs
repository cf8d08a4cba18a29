// A stand-in for the Unity engine: keys, axes, the mouse and the camera, as src/ calls them.
// Input.Hold(...) and Input.mousePosition are the host's calls: they stand for the player's hands.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { A, D, E, G, H, S, W, Space, Return, KeypadEnter, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0, Mouse1 }

    public static class Input {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();
        public static Vector3 mousePosition;

        /// <summary>
        /// The keys and mouse buttons held from the next frame on, until the next call.
        /// </summary>
        public static void Hold(params KeyCode[] keys) {
            held = new HashSet<KeyCode>(keys);
        }

        internal static void Step() {
            before = now;
            now = new HashSet<KeyCode>(held);
        }

        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !before.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => before.Contains(KeyCode.Mouse0 + button) && !now.Contains(KeyCode.Mouse0 + button);

        public static float GetAxis(string axisName) {
            bool h = axisName == "Horizontal";
            return (Held(h ? KeyCode.D : KeyCode.W, h ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0)
                - (Held(h ? KeyCode.A : KeyCode.S, h ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
        }

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        static bool Held(KeyCode key, KeyCode arrow) => now.Contains(key) || now.Contains(arrow);
    }

    public class Camera : Behaviour {
        public static Camera main => Engine.All<Camera>().Find(c => true);

        /// <summary>
        /// Orthographic, 100 pixels a unit, on a 1920x1080 screen centred on the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p) {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 960) / 100, c.y + (p.y - 540) / 100, c.z + p.z);
        }
    }
}
