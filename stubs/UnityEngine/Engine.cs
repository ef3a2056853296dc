// Stand-in for the rest of the Unity engine that the scripts call (not rebuilt): time, input, saved
// preferences, the application, web requests, JSON, assets, sound, animation and the physics
// components. No physics, rendering or sound is simulated: each keeps what the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Host.now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode
    {
        None = 0,
        R = 114
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(Host.keysDown, key) >= 0;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>
        /// In this stub the identifier is a fixed value with a setter. In Unity it is the bundle
        /// identifier from the build settings and cannot be set at runtime.
        /// </summary>
        public static string identifier { get; set; } = "com.example.driving";

        public static NetworkReachability internetReachability => Host.Reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static int loadedLevel => Host.sceneIndex;

        /// <summary>
        /// This stub only records and prints the URL, while Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.OpenedURLs.Add(url);
            Console.WriteLine("Application.OpenURL: " + url);
        }

        /// <summary>
        /// This stub only sets a flag and prints a line, while Unity closes the running player.
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
            Console.WriteLine("Application.Quit");
        }

        public static void LoadLevel(string name) => Host.RequestLoad(name);

        public static void LoadLevel(int index) => Host.RequestLoad(Host.SceneAt(index));
    }

    /// <summary>Kept in a JSON file: the environment variable PLAYERPREFS_FILE names it, else
    /// PlayerPrefs.json beside the program. The host may set FilePath.</summary>
    public static class PlayerPrefs
    {
        public static string FilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, int> values;
        static string loadedFrom;

        static Dictionary<string, int> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
                }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // This stub writes every change to the file at once. Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Fills public fields by their exact names.</summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class HideInInspector : Attribute
    {
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Coroutine : YieldInstruction
    {
        internal bool done;
    }

    public class AsyncOperation : YieldInstruction
    {
    }

    /// <summary>A real HTTP GET. The host setting proxy sends every request through that address (the
    /// studio web service stand-in); null goes direct.</summary>
    public class WWW
    {
        public static string proxy;
        readonly Task<byte[]> download;
        string failure;

        public WWW(string url)
        {
            string through = proxy;
            download = Task.Run(() => Get(url, through));
        }

        async Task<byte[]> Get(string url, string through)
        {
            try
            {
                using (var handler = new HttpClientHandler { UseProxy = through != null, Proxy = through == null ? null : new WebProxy(through) })
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(20) })
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    failure = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    return await response.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                return new byte[0];
            }
        }

        internal bool Wait() => download.Wait(TimeSpan.FromSeconds(30));

        public bool isDone => download.IsCompleted;

        public string error => Wait() ? failure : "timed out";

        public byte[] bytes => Wait() ? download.Result : new byte[0];

        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>Sized from the PNG header; no pixels are decoded.</summary>
        public Texture2D texture
        {
            get
            {
                byte[] png = bytes;
                return png.Length < 24 ? new Texture2D(8, 8) : new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
            }
        }

        static int BigEndian(byte[] data, int at) => data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3];
    }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class AudioClip : Object
    {
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>The last clip that PlayOneShot was given.</summary>
        public AudioClip lastOneShot;

        /// <summary>
        /// In this stub isPlaying stays true once set. In Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;

        public void PlayOneShot(AudioClip oneShot) => lastOneShot = oneShot;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public RigidbodyConstraints constraints;

        /// <summary>Adds force / mass over one fixed step to the velocity.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force / mass * Time.fixedDeltaTime;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class CapsuleCollider : Collider
    {
    }

    public struct WheelHit
    {
    }

    public class WheelCollider : Collider
    {
        /// <summary>Set by the host, standing in for physics: whether the wheel touches ground.</summary>
        public bool isGrounded;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            return isGrounded;
        }
    }

    /// <summary>What the host hands to OnCollisionEnter.</summary>
    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject other) => gameObject = other;
    }
}
