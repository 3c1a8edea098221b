// Stand-in for the Unity engine (UnityEngine): Time, Input/Touch, Screen, Application, PlayerPrefs (kept in a
// text file), Resources (host prefabs and placeholder art files), Debug, Physics and the iPhone helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        // Summed in double, from the frame time as written (0.02f counts as 0.02), so 50 frames make 1 s.
        internal static double now, levelStart, realTime;
        internal static float delta, scale = 1f;

        public static float time { get { return (float)now; } }
        public static float deltaTime { get { return delta; } }
        // One fixed step per frame here, so it equals deltaTime.
        public static float fixedDeltaTime { get { return delta; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
        // As in Unity, a value outside 0..100 is rejected and the old value kept.
        public static float timeScale
        {
            get { return scale; }
            set
            {
                if (value >= 0f && value <= 100f) scale = value;
                else Debug.LogError("Time.timeScale is out of range (" + value.ToString(CultureInfo.InvariantCulture) + "); it stays " + scale.ToString(CultureInfo.InvariantCulture));
            }
        }

        internal static void Advance(float frame)
        {
            double step = double.Parse(frame.ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            realTime += step;
            now += step * scale;
            delta = (float)(step * scale);
        }

        // True once game time has reached t (within a microsecond, against rounding).
        internal static bool Reached(double t) { return now + 1e-6 >= t; }

        internal static void Reset() { now = levelStart = realTime = 0; delta = 0f; scale = 1f; }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        TouchPhase ph;
        Vector2 pos, delta;
        internal Touch(TouchPhase phase, Vector2 position, Vector2 deltaPosition)
        {
            ph = phase; pos = position; delta = deltaPosition;
        }
        public TouchPhase phase { get { return ph; } }
        public Vector2 position { get { return pos; } }
        public Vector2 deltaPosition { get { return delta; } }
    }

    public static class Input
    {
        static List<Touch> current = new List<Touch>(), queued = new List<Touch>();
        static Vector2 lastPos;

        public static int touchCount { get { return current.Count; } }
        public static Touch GetTouch(int index) { return current[index]; }

        internal static void Queue(TouchPhase phase, Vector2 position)
        {
            queued.Add(new Touch(phase, position, phase != TouchPhase.Began ? position - lastPos : new Vector2(0, 0)));
            lastPos = position;
        }

        internal static void BeginFrame() { current = queued; queued = new List<Touch>(); }
        internal static void Reset() { current.Clear(); queued.Clear(); }
    }

    public static class Screen
    {
        internal static int w = 960, h = 640;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
    }

    public static class Application
    {
        internal static string level = "", pendingLevel;
        public static string loadedLevelName { get { return level; } }
        // Takes effect at the end of the frame.
        public static void LoadLevel(string name) { pendingLevel = name; }
        public static void Quit() { Host.QuitRequested = true; PlayerPrefs.Save(); }
    }

    // Kept in memory and written to Host.PrefsFile (when set) on every change and on Save:
    // one "i:key=3", "f:key=1.5" or "s:key=text" line per key (no key or value the game writes holds = or a line break).
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string file;

        internal static string File { get { return file; } set { file = value; data = null; } }
        internal static void Unload() { data = null; }

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null) return data;
                data = new Dictionary<string, object>();
                if (file == null || !System.IO.File.Exists(file)) return data;
                foreach (var line in System.IO.File.ReadAllLines(file))
                {
                    if (line.Length < 3 || line[1] != ':') continue;
                    int eq = line.IndexOf('=', 2);
                    if (eq < 0) continue;
                    string key = line.Substring(2, eq - 2), text = line.Substring(eq + 1);
                    if (line[0] == 'i' && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) data[key] = i;
                    else if (line[0] == 'f' && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) data[key] = f;
                    else if (line[0] == 's') data[key] = text;
                }
                return data;
            }
        }

        internal static string Format(object v)
        {
            return v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        internal static IEnumerable<KeyValuePair<string, object>> All()
        {
            return Data.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToList();
        }

        public static bool HasKey(string key) { return Data.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data[key] = value; Save(); }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }

        /// <summary>
        /// Unity writes PlayerPrefs to disk only on Save or when the application quits; here each
        /// Set call also calls Save, so every change reaches the file at once.
        /// </summary>
        public static void Save()
        {
            if (file == null || data == null) return;
            var sb = new StringBuilder();
            foreach (var kv in data)
            {
                char type = kv.Value is int ? 'i' : kv.Value is float ? 'f' : 's';
                sb.Append(type).Append(':').Append(kv.Key).Append('=').Append(Format(kv.Value)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            System.IO.File.WriteAllText(file, sb.ToString());
        }
    }

    public static class Resources
    {
        // A host-registered prefab first, else a placeholder art file under Resources/ beside the program, else null.
        public static Object Load(string path) { return Load(path, null); }
        public static Object Load(string path, Type type)
        {
            GameObject prefab = Engine.LoadPrefab(path);
            if (prefab != null)
            {
                if (type == null || type == typeof(Object) || type == typeof(GameObject)) return prefab;
                return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : null;
            }
            return Engine.LoadAsset(path, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("ERROR: " + message); }
        /// <summary>
        /// Draws nothing; Unity draws the line in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Physics
    {
        // Against the BoxColliders of active objects; the nearest hit wins.
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            bool any = false;
            foreach (BoxCollider box in Engine.FindObjectsOfType(typeof(BoxCollider)))
            {
                float d = box.Intersect(ray, out Vector3 p);
                if (d < 0 || (any && d >= hit.distance)) continue;
                any = true;
                hit = new RaycastHit { p = p, c = box, distance = d };
            }
            return any;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Raycast(new Ray(origin, direction), out hit);
        }
    }

    public enum iPhoneGeneration { iPhone3GS = 3, iPhone4 = 8 }
    public enum iPhoneMovieControlMode { CancelOnInput = 2 }

    public static class iPhoneSettings
    {
        // The phone whose screen matches: 480x320 or smaller is a 3GS, anything larger an iPhone 4.
        public static iPhoneGeneration generation { get { return Screen.width <= 480 ? iPhoneGeneration.iPhone3GS : iPhoneGeneration.iPhone4; } }
    }

    public static class iPhoneUtils
    {
        /// <summary>
        /// Only logs the path and the control mode; Unity plays the movie full screen on the
        /// device.
        /// </summary>
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
        {
            Debug.Log("[phone] play movie " + path + " (" + controlMode + ")");
        }
        /// <summary>
        /// Only logs; Unity makes the device vibrate.
        /// </summary>
        public static void Vibrate() { Debug.Log("[phone] vibrate"); }
    }
}
