// Stand-in for the Unity engine's value types, assets and small services as the project's scripts
// call them: Vector2, Vector3, Quaternion, Color, Rect, Mathf, Time, Debug, Screen, Sprite, audio,
// Animator, Camera, RectTransformUtility, WWW, Resources and Texture2D. Art is blank and there is
// no sound device: audio is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using StbImageWriteSharp;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y);
        }
    }

    public struct Vector3 {
        public float x, y, z;

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

        public Vector3(float x, float y, float z = 0f) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        /// <summary>
        /// Components are compared exactly here, while Unity's Vector3 == treats vectors within a
        /// tiny distance of each other as equal, so results of arithmetic can differ here where
        /// Unity calls them equal.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) {
            return a.x == b.x && a.y == b.y && a.z == b.z;
        }

        public static bool operator !=(Vector3 a, Vector3 b) {
            return !(a == b);
        }

        public override bool Equals(object o) {
            return o is Vector3 v && v == this;
        }

        public override int GetHashCode() {
            return HashCode.Combine(x, y, z);
        }

        // t is clamped to 0..1.
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        /// <summary>
        /// Floats print in full with the current culture's number format, unlike Unity, which
        /// rounds each component to a fixed number of decimals.
        /// </summary>
        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    // Holds only the Euler angles, each kept in 0..360.
    public struct Quaternion {
        public Vector3 eulerAngles { get; private set; }

        public static Quaternion Euler(float x, float y, float z) {
            return new Quaternion { eulerAngles = new Vector3(wrap(x), wrap(y), wrap(z)) };
        }

        internal static Quaternion Euler(Vector3 e) {
            return Euler(e.x, e.y, e.z);
        }

        private static float wrap(float angle) {
            angle %= 360f;
            return angle < 0 ? angle + 360f : angle;
        }
    }

    public struct Color {
        public float r, g, b, a;

        public static Color white { get { return new Color(1, 1, 1); } }

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf {
        public static float Floor(float f) {
            return (float)Math.Floor(f);
        }

        public static int Abs(int value) {
            return Math.Abs(value);
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Screen {
        /// <summary>
        /// The size is fixed at 1080 by 1920 whatever the display, while Unity reports the real
        /// screen.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class Sprite : Object {
    }

    public class AudioClip : Object {
    }

    public class AudioSource : Behaviour {
        public void PlayOneShot(AudioClip clip) {
            Console.WriteLine("AudioSource plays " + clip.name);
        }
    }

    public struct AnimatorStateInfo {
        // Blank art has no animation clips, so a state lasts no time.
        public float length { get { return 0f; } }
    }

    public class Animator : Behaviour {
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            return new AnimatorStateInfo();
        }
    }

    public class Camera : Behaviour {
    }

    public static class RectTransformUtility {
        // A screen-space overlay canvas, with no camera: the world point is the screen point.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint) {
            worldPoint = screenPoint;
            return true;
        }
    }

    public static class WWW {
        // .NET's URL encoding: spaces become '+'.
        public static string EscapeURL(string s) {
            return WebUtility.UrlEncode(s);
        }
    }

    public static class Resources {
        private static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        // For the host: registers a prefab by name; it becomes an asset, outside every scene.
        public static void Add(string path, GameObject prefab) {
            Engine.disable(prefab);
            prefab.asset = true;
            prefabs[path] = prefab;
        }

        public static Object Load(string path) {
            return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    public enum TextureFormat {
        RGB24
    }

    // The screen is blank, so the texture's pixels are black.
    public class Texture2D : Object {
        private readonly int width, height;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) {
            this.width = width;
            this.height = height;
        }

        public void ReadPixels(Rect source, int destX, int destY) {
        }

        public void Apply() {
        }

        public byte[] EncodeToPNG() {
            MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }
}
