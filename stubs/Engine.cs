// Stand-in for the Unity engine (UnityEngine): objects, components, the script lifecycle,
// coroutines, scenes and time, as ../shared/design.md lists them, plus a small host API (Engine)
// through which a start program or a test loads scenes, runs frames and clicks. Not Unity's code:
// written from what the game's scripts call. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string nome;
        internal bool destroyed;

        public virtual string name { get => nome; set => nome = value; }

        internal static bool Alive(Object o) => o is not null && !o.destroyed;

        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject origem = original is Component c ? c.gameObject : (GameObject)(Object)original;
            var mapa = new Dictionary<Object, Object>();
            GameObject copia = Engine.Clone(origem, mapa);
            copia.name = origem.name + "(Clone)";
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            Engine.Fixup(mapa);
            Engine.AwakeTree(copia);
            return (T)mapa[original];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (Alive(obj)) Engine.destroyQueue.Add((obj, Time.fixedTime + t, t > 0));
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, isPrefab;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only Awake is called here, and only for components not yet awoken. Unity also calls
            // OnEnable on enabled scripts, and OnDisable on SetActive(false); this stub calls
            // neither.
            if (value && !Engine.building && !isPrefab) Engine.AwakeTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is Behaviour b && !isPrefab) Engine.behaviours.Add(b);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            Attach(c);
            if (!Engine.building && !isPrefab && activeInHierarchy) Engine.Awake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(f => f.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SendMessage(string methodName) => Engine.Send(this, methodName, new object[0]);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, new[] { value });

        /// <summary>
        /// Matches only the whole name. Unity also reads a name containing / as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => Alive(o) && o.activeInHierarchy && o.name == name);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
        internal bool awoken, started;
        public bool isActiveAndEnabled => enabled && Alive(go) && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Engine.Step(co);
            return co;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float until;
        internal int frame;
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// Plain writable fields, unlike Unity's read-only deltaTime and fixedTime. Here fixedTime
        /// also grows by every frame's deltaTime instead of in fixed-timestep steps.
        /// </summary>
        public static float deltaTime, fixedTime, timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// A writable field that defaults to the current directory, unlike Unity's read-only,
        /// platform-chosen path.
        /// </summary>
        public static string persistentDataPath = ".";
        /// <summary>
        /// Only sets Engine.QuitRequested, whereas Unity closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public class AsyncOperation
    {
        public bool isDone;
        public float progress;
        /// <summary>
        /// Never read: scenes load fully either way, unlike Unity, where false holds the load at
        /// progress 0.9.
        /// </summary>
        public bool allowSceneActivation = true;
    }

    /// <summary>The host's side of the engine: scenes, frames, clicks and prefabs (not Unity's API).</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<(Object obj, float at, bool timed)> destroyQueue = new List<(Object, float, bool)>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static string pendingScene;
        static AsyncOperation pendingOperation;
        static int frame;
        internal static bool building;

        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static event Action<string> SceneLoaded;

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;

        public static IEnumerable<GameObject> ActiveObjects =>
            objects.Where(o => Object.Alive(o) && o.activeInHierarchy).ToList();

        /// <summary>Clears every object, scene, time and flag, as a fresh start of the program.</summary>
        public static void Reset()
        {
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); coroutines.Clear(); scenes.Clear();
            pendingScene = null; SceneName = null; QuitRequested = false; SceneLoaded = null; frame = 0;
            Time.deltaTime = Time.fixedTime = 0; Time.timeScale = 1; AudioListener.volume = 1;
            Input.mousePosition = Vector3.zero; LeanTween.tweens.Clear();
        }

        internal static AsyncOperation RequestScene(string name)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene not registered: " + name);
                return new AsyncOperation();
            }
            pendingScene = scenes.Keys.First(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>Marks an object and its children as an asset: outside the scene, its scripts never run.</summary>
        public static GameObject MarkPrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
            objects.Remove(prefab);
            foreach (var c in prefab.components) if (c is Behaviour b) behaviours.Remove(b);
            foreach (Transform filho in prefab.transform.children) MarkPrefab(filho.gameObject);
            return prefab;
        }

        /// <summary>Runs one frame that lasts the given seconds of unscaled time.</summary>
        public static void Frame(float seconds)
        {
            if (pendingScene != null) LoadPending();
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.fixedTime += Time.deltaTime;

            foreach (var b in behaviours.ToList())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in behaviours.ToList())
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");

            foreach (var co in coroutines.ToList())
            {
                if (!Object.Alive(co.owner) || !co.owner.go.activeInHierarchy) coroutines.Remove(co);
                else if (co.frame < frame && co.until <= Time.fixedTime) Step(co);
            }
            LeanTween.update();

            foreach (var d in destroyQueue.ToList())
                if (!d.timed || d.at <= Time.fixedTime)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.obj);
                }
        }

        /// <summary>Clicks an object: a clickable Button's onClick, else OnMouseDown of its scripts.</summary>
        public static void Click(GameObject alvo)
        {
            var botao = alvo.GetComponent<UI.Button>();
            var escala = alvo.transform.localScale;
            if (botao != null && botao.isActiveAndEnabled && (escala.x != 0 || escala.y != 0))
                botao.onClick.Invoke();
            else if (botao == null && alvo.activeInHierarchy)
                foreach (var s in alvo.GetComponents<MonoBehaviour>()) Call(s, "OnMouseDown");
        }

        static void LoadPending()
        {
            string nome = pendingScene;
            pendingScene = null;
            foreach (var o in objects.ToList()) DestroyNow(o);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); LeanTween.tweens.Clear();
            building = true;
            scenes[nome]();
            building = false;
            SceneName = nome;
            foreach (var o in objects.ToList()) if (o.activeInHierarchy) foreach (var c in o.components) Awake(c);
            pendingOperation.isDone = true;
            pendingOperation.progress = 1f;
            SceneLoaded?.Invoke(nome);
        }

        internal static void Awake(Component c)
        {
            if (c is Behaviour b && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject raiz)
        {
            if (!raiz.activeInHierarchy) return;
            foreach (var c in raiz.components.ToList()) Awake(c);
            foreach (Transform filho in raiz.transform.children.ToList()) AwakeTree(filho.gameObject);
        }

        internal static void Step(Coroutine co)
        {
            coroutines.Remove(co);
            if (!co.routine.MoveNext()) return;
            co.frame = frame;
            co.until = co.routine.Current is WaitForSeconds w ? Time.fixedTime + w.seconds : 0f;
            coroutines.Add(co);
        }

        static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                foreach (var c in g.components) Forget(c);
                foreach (Transform filho in g.transform.children.ToList()) DestroyNow(filho.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Component c)
            {
                Forget(c);
                c.go.components.Remove(c);
            }
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Method(Type tipo, string nome, int argumentos)
        {
            if (!methods.TryGetValue((tipo, nome, argumentos), out var metodo))
                methods[(tipo, nome, argumentos)] = metodo = tipo.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == nome && m.GetParameters().Length == argumentos);
            return metodo;
        }

        static void Call(Component c, string nome) => Method(c.GetType(), nome, 0)?.Invoke(c, null);

        internal static void Send(GameObject alvo, string nome, object[] argumentos)
        {
            bool achou = false;
            foreach (var s in alvo.GetComponents<MonoBehaviour>())
            {
                var m = Method(s.GetType(), nome, argumentos.Length);
                if (m == null) continue;
                achou = true;
                Invoke(m, s, argumentos);
            }
            if (!achou) Debug.LogError("SendMessage " + nome + " has no receiver on " + alvo.name);
        }

        static void Invoke(MethodInfo m, object alvo, object[] argumentos)
        {
            try { m.Invoke(alvo, argumentos); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static GameObject Clone(GameObject origem, Dictionary<Object, Object> mapa)
        {
            var copia = new GameObject(origem.name) { tag = origem.tag, layer = origem.layer, activeSelf = origem.activeSelf };
            mapa[origem] = copia;
            foreach (var c in origem.components)
            {
                if (c is Transform t)
                {
                    copia.transform.position = t.position;
                    copia.transform.rotation = t.rotation;
                    copia.transform.localScale = t.localScale;
                    mapa[t] = copia.transform;
                    continue;
                }
                // MemberwiseClone copies every field, private and non-serialized ones included,
                // and the copy shares any list or array that Fixup does not replace. Unity's
                // Instantiate copies only serialized fields and gives the copy its own arrays.
                var nova = (Component)memberwiseClone.Invoke(c, null);
                if (nova is Behaviour b) b.awoken = b.started = false;
                copia.Attach(nova);
                mapa[c] = nova;
            }
            foreach (Transform filho in origem.transform.children)
                Clone(filho.gameObject, mapa).transform.SetParent(copia.transform);
            return copia;
        }

        /// <summary>Points the copies' references into the copied hierarchy at the copies.</summary>
        internal static void Fixup(Dictionary<Object, Object> mapa)
        {
            foreach (var copia in mapa.Values.OfType<Component>().Where(c => c is not Transform))
                for (var tipo = copia.GetType(); tipo != typeof(Component); tipo = tipo.BaseType)
                    foreach (var f in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var valor = f.GetValue(copia);
                        if (valor is Object o && mapa.TryGetValue(o, out var novo)) f.SetValue(copia, novo);
                        else if (valor is Object[] lista && lista.Any(e => e is not null && mapa.ContainsKey(e)))
                        {
                            var nova = (Object[])lista.Clone();
                            for (int i = 0; i < nova.Length; i++)
                                if (nova[i] is not null && mapa.TryGetValue(nova[i], out var n)) nova[i] = n;
                            f.SetValue(copia, nova);
                        }
                    }
        }
    }
}
