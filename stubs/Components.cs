// Stand-in for Unity's built-in components and services (UnityEngine): transforms, cameras, sound,
// animation, renderers, physics, particles, input, screen, layers and Resources. Nothing is drawn,
// heard or simulated: each records what the scripts ask of it. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// localRotation here is the same as the world rotation, whatever the parent, unlike Unity,
        /// where localRotation is relative to the parent's rotation.
        /// </summary>
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 forward => rotation * Vector3.forward;

        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// This stub matches only direct children by exact name, while Unity's Find also takes a
        /// slash-separated path to reach deeper children.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        public void SetParent(Transform novo)
        {
            parent?.children.Remove(this);
            parent = novo;
            novo?.children.Add(this);
            if (novo is not null && novo.gameObject.isPrefab) Engine.MarkPrefab(gameObject);
        }
    }

    public class Camera : Behaviour
    {
        public Rect pixelRect;
    }

    public class Animation : Behaviour
    {
        /// <summary>The last clip asked for; clips have no art here, so each ends at once.</summary>
        public string clip;
        /// <summary>
        /// This is always false in the stub, unlike Unity, which reports true while a clip is
        /// playing.
        /// </summary>
        public bool isPlaying => false;

        public bool Play(string animation)
        {
            clip = animation;
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public int playCount;

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        private Material[] materiais = new Material[1];

        /// <summary>
        /// This getter returns the shared material itself; Unity's material getter instead gives
        /// the renderer its own copy on first use.
        /// </summary>
        public Material material { get => sharedMaterial; set => sharedMaterial = value; }

        /// <summary>A copy of the array, as in Unity: it must be assigned back for a change to hold.</summary>
        public Material[] materials { get => (Material[])materiais.Clone(); set => materiais = (Material[])value.Clone(); }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class ParticleSystemRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity, angularVelocity, force;

        public void AddForce(Vector3 f) => force += f;
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public Rigidbody rigidbody;
    }

    public static class Physics
    {
        /// <summary>No physics runs here, so a ray hits nothing.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            return false;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying, emissionEnabled = true;
        public Color startColor;

        public EmissionModule emission => new EmissionModule { sistema = this };

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public struct EmissionModule
        {
            internal ParticleSystem sistema;
            public bool enabled { get => sistema.emissionEnabled; set => sistema.emissionEnabled = value; }
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class LayerMask
    {
        /// <summary>Unity's built-in layers; the host adds the project's own.</summary>
        public static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5
        };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int n) ? n : -1;
    }

    public static class Resources
    {
        /// <summary>An asset named after the file when Resources/path.* lies beside the program, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string pasta = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(pasta) || Directory.GetFiles(pasta, Path.GetFileName(path) + ".*").Length == 0) return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(path);
            return asset;
        }

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
    }
}
