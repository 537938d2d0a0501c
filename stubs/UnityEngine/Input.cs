// Stand-in for the Unity engine, not Unity's code: input, screen, time, logging and an orthographic
// camera. The host sets the public fields before each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, LeftShift }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        public static List<Vector2> touches = new List<Vector2>();
        public static bool mouseButton0;
        public static Vector3 mousePosition;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };
        public static bool GetMouseButton(int button) => button == 0 && mouseButton0;
        public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
        /// <summary>By the key's name, as "q".</summary>
        public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
        /// <summary>True on the frame the key is pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>An orthographic camera: the screen's centre maps to its x,y, and orthographicSize is half the
    /// screen's height in world units.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.all.FirstOrDefault(g => g.tag == "MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            float unit = 2 * orthographicSize / Screen.height;
            var at = transform.position;
            return new Vector3(at.x + (point.x - Screen.width / 2f) * unit, at.y + (point.y - Screen.height / 2f) * unit, at.z + point.z);
        }
    }
}
