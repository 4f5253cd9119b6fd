// Stand-in for Unity's platform services (UnityEngine.Application, PlayerPrefs, JsonUtility,
// Resources, Debug, Time, Input, Touch, Event, Camera) and assets (Font, Sprite, Texture2D,
// AudioClip, AudioSource, WWW). Unity is not on these machines. Art and sound are not shipped:
// Resources.Load gives a blank placeholder named after the path, unless the host registered a
// prefab there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum SystemLanguage { Japanese, English, Unknown }

    public static class Application
    {
        static string persistent;
        /// <summary>Settable so that the host and the tests can point it at a folder of their own.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null) persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "memorycards");
                return persistent;
            }
            set { persistent = value; Directory.CreateDirectory(value); PlayerPrefs.Reload(); }
        }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static bool isEditor { get { return false; } }
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        /// <summary>As Unity does on quit, the PlayerPrefs are written.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.json, written on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Reload()
        {
            values = File.Exists(FilePath)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                : new Dictionary<string, JsonElement>();
        }

        static Dictionary<string, JsonElement> Values { get { if (values == null) Reload(); return values; } }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }
        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Public fields of [Serializable] classes, arrays included.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        static readonly Font[] fonts = { new Font { name = "Arial" } };

        public static Object Load(string path)
        {
            return prefabs.TryGetValue(path, out var o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (prefabs.TryGetValue(path, out var o)) return o as T;
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = path };
            return null;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return (T[])FindObjectsOfTypeAll(typeof(T));
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            return type == typeof(Font) ? (Object[])fonts : (Object[])Array.CreateInstance(type, 0);
        }
    }

    public static class Debug
    {
        /// <summary>Off by default, so the host's screen stays readable.</summary>
        public static bool enabled;
        public static void Log(object message) { if (enabled) Console.Error.WriteLine(message); }
        public static void LogException(Exception e) { Console.Error.WriteLine(e); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>The host presses, moves and releases one pointer; it reads as the mouse and as one touch.</summary>
    public static class Input
    {
        static bool down, held, up;
        static Vector2 position, delta;

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static int touchCount { get { return down || held || up ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            var phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : delta.x != 0 || delta.y != 0 ? TouchPhase.Moved : TouchPhase.Stationary;
            return new Touch { phase = phase, position = position, deltaPosition = delta };
        }

        /// <summary>Host: the pointer goes down at a point for the next frame.</summary>
        public static void Press(Vector2 at) { down = true; held = false; up = false; position = at; delta = Vector2.zero; }
        /// <summary>Host: the held pointer moves by a step for the next frame.</summary>
        public static void Move(Vector2 step) { down = false; held = true; delta = step; position = new Vector2(position.x + step.x, position.y + step.y); }
        /// <summary>Host: the pointer is released in the next frame.</summary>
        public static void Release() { down = false; held = false; up = true; delta = Vector2.zero; }

        internal static void EndFrame()
        {
            if (down) { down = false; held = true; }
            up = false;
            delta = Vector2.zero;
        }

        internal static void Clear() { down = held = up = false; delta = Vector2.zero; }
    }

    public enum EventType { MouseDown, Repaint }

    public class Event
    {
        public EventType type = EventType.Repaint;
        public static Event current { get; } = new Event();
    }

    public class Camera : Behaviour
    {
        /// <summary>Screen points map one to one onto the plane the camera looks at.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position + transform.position; }

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null) return cam;
                }
                return null;
            }
        }
    }

    public class Font : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public byte[] bytes;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the bytes; a PNG gives its size from its header.</summary>
        public bool LoadImage(byte[] data)
        {
            bytes = data;
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, name = texture.name ?? "texture" };
        }
    }

    public enum AudioType { WAV, OGGVORBIS }

    /// <summary>A silent clip; it "plays" for its length so that isPlaying turns false again.</summary>
    public class AudioClip : Object
    {
        public float length = 0.5f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        float playingUntil = -1;
        bool looping;

        /// <summary>Not Unity's: every clip any source played, for the host to print.</summary>
        public static readonly List<string> Played = new List<string>();

        public bool isPlaying { get { return looping || Time.time < playingUntil; } }

        public void Play()
        {
            if (clip == null) return;
            Played.Add(clip.name);
            if (loop) looping = true;
            else playingUntil = Time.time + clip.length;
        }

        public void Stop() { looping = false; playingUntil = -1; }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot == null) return;
            Played.Add(oneShot.name);
            playingUntil = Math.Max(playingUntil, Time.time + oneShot.length);
        }
    }

    /// <summary>Only file:// URLs, found at once; an audio file gives a clip named after it.</summary>
    public class WWW : IDisposable
    {
        readonly string path;
        public WWW(string url)
        {
            // "file:///" + an absolute path gives four slashes on Unix, as Unity accepts.
            path = Path.GetFullPath(url.Substring("file://".Length));
            if (!File.Exists(path)) throw new FileNotFoundException(path);
        }
        public bool isDone { get { return true; } }
        public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType)
        {
            return new AudioClip { name = Path.GetFileName(path) };
        }
        public void Dispose() { }
    }
}
