// Простая замена (plain stand-in) движка Unity: игровой цикл, время, ввод, платформа, ресурсы, лог и JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// One Frame runs the whole loop in a fixed order: Start, FixedUpdate, Update, OnRenderImage,
    /// due destroys, then any scene swap. It finds each message by name through reflection. Since
    /// nothing renders, every enabled camera's scripts get the same empty 1920x1080 texture as
    /// their source frame.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        internal static string sceneToLoad;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        // Без рендера кадр камеры пуст: один на всех
        private static readonly RenderTexture cameraFrame = new RenderTexture(1920, 1080, 24);

        // Один кадр длиной deltaTime; true, если в конце кадра загрузилась сцена
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var behaviours = scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

            foreach (var behaviour in behaviours)
                if (!behaviour.started && behaviour.isActiveAndEnabled)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }

            // FixedUpdate runs exactly once per frame with the frame's deltaTime, unlike Unity,
            // which calls it on a fixed timestep zero or more times per frame.
            foreach (var method in new[] { "FixedUpdate", "Update" })
                foreach (var behaviour in behaviours)
                    if (behaviour.started && behaviour.isActiveAndEnabled)
                        Call(behaviour, method);

            // Без рендера: кадр каждой включённой камеры уходит в OnRenderImage её скриптов, а оттуда в её текстуру или на экран (null)
            foreach (var camera in scene.SelectMany(g => g.components.OfType<Camera>()).Where(c => c.isActiveAndEnabled).ToList())
                foreach (var behaviour in camera.gameObject.components.OfType<MonoBehaviour>())
                    if (behaviour.started && behaviour.isActiveAndEnabled)
                        Call(behaviour, "OnRenderImage", cameraFrame, camera.targetTexture);

            foreach (var due in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(due);
                DestroyNow(due.obj);
            }

            var loaded = sceneToLoad;
            if (loaded != null)
            {
                sceneToLoad = null;
                foreach (var root in scene.Where(g => g.transform.parent == null).ToList())
                    DestroyNow(root);
                SceneManager.Loaded(loaded);
            }

            Input.EndFrame();
            return loaded != null;
        }

        // Вызывает OnDisable у тех, кто был активен до изменения и перестал быть после
        internal static void Change(GameObject root, Action change)
        {
            var live = root.GetComponentsInChildren<Behaviour>(true).Where(b => b.isActiveAndEnabled).ToList();
            change();
            foreach (var behaviour in live)
                if (!behaviour.isActiveAndEnabled)
                    Call(behaviour, "OnDisable");
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is GameObject gameObject && !obj.destroyed)
            {
                Change(gameObject, () =>
                {
                    foreach (var g in gameObject.Subtree().ToList())
                    {
                        g.destroyed = true;
                        scene.Remove(g);
                    }
                });
                gameObject.transform.SetParent(null);
            }
            obj.destroyed = true;
        }

        private static void Call(Behaviour target, string name, params object[] args)
        {
            var key = (target.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        B, C, V, X, Escape, LeftAlt
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static bool mouseHeld, mouseDown, mouseUp;

        /// <summary>
        /// The pointer always sits at the origin; the host picks what it hits through
        /// Physics.pointed.
        /// </summary>
        public static Vector3 mousePosition => new Vector3();

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        // Для хоста: нажатия, которые увидит следующий кадр
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void SetMouseButton(bool held)
        {
            mouseDown = held && !mouseHeld;
            mouseUp = !held && mouseHeld;
            mouseHeld = held;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer, Android, IPhonePlayer
    }

    public static class Application
    {
        // Задаёт хост при запуске
        public static bool isEditor { get; set; }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        public static event Action quitting;

        // Как у Unity на Linux: $XDG_CONFIG_HOME/unity3d/<компания>/<продукт>
        public static string persistentDataPath
        {
            get
            {
                var config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                if (string.IsNullOrEmpty(config))
                    config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config");
                return Directory.CreateDirectory(Path.Combine(config, "unity3d", "DefaultCompany", "crazyvhs")).FullName;
            }
        }

        /// <summary>
        /// Quit only raises quitting and leaves the process running, unlike a Unity player, which
        /// exits.
        /// </summary>
        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            return assets.GetValueOrDefault(path) as T;
        }

        // Для хоста: ассет по пути; префаб не принадлежит сцене
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
            if (asset is GameObject prefab)
                PlayerLoop.scene.RemoveAll(prefab.Subtree().ToList().Contains);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json also writes public properties and ignores private fields marked
        /// SerializeField, while Unity's JsonUtility does neither.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint = false)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json)
        {
            var obj = JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
            Serialization.FillNulls(obj);
            return obj;
        }
    }
}
