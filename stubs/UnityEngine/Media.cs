// Простая замена (plain stand-in) движка Unity: камеры, свет, звук, текстуры и лучи; без рендера, звукового устройства и физики.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Nothing is drawn, heard or hit here: Camera.main takes any enabled camera without Unity's
    /// MainCamera tag check, Blit copies no pixels, and Raycast ignores its ray and reports the
    /// collider the host points at.
    /// </summary>
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);

        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public class Light : Behaviour
    {
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        private bool played;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// isPlaying stays true after a non-looping clip ends, unlike Unity, which stops it.
        /// </summary>
        public bool isPlaying => played && isActiveAndEnabled;

        public void Play()
        {
            played = true;
        }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
        }
    }

    public enum FilterMode
    {
        Point, Bilinear
    }

    public class RenderTexture : Object
    {
        private bool released;

        public int width { get; }
        public int height { get; }
        public FilterMode filterMode { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public bool IsCreated() => !released;

        public void Release()
        {
            released = true;
        }
    }

    public static class Graphics
    {
        // Для тестов: последняя текстура, выведенная на экран
        public static RenderTexture screen { get; private set; }

        public static void Blit(RenderTexture source, RenderTexture dest)
        {
            if (dest == null)
                screen = source;
        }
    }

    public class Sprite : Object
    {
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
    }

    public struct Ray
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // Для хоста: коллайдер под указателем
        public static Collider pointed;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if (pointed != null && pointed.gameObject.activeInHierarchy)
                hitInfo.collider = pointed;
            return hitInfo.collider != null;
        }
    }
}
