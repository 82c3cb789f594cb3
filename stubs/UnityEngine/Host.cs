// A stand-in for the Unity engine: the host that holds the scene, loads the levels that the start
// registers, runs the frames, lists what the screen shows and takes typed input. Not Unity API.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Holds the scene as lists of objects and components, builds levels from registered builders
    /// and drives frames from typed commands; none of this is Unity API. A frame first calls Start
    /// once on each newly running behaviour, then Update, then moves the bodies and rebuilds the
    /// OnGUI listing. It then loads any level that Application.LoadLevel asked for and finally
    /// clears the one-frame input.
    /// </summary>
    public static class Host
    {
        static readonly Dictionary<int, Action> _levels = new Dictionary<int, Action>();
        static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Component> _components = new List<Component>();
        internal static readonly List<string> _drawn = new List<string>();
        internal static int? _pendingLevel;
        static GameObject _hovered;

        public static bool Quitting { get; internal set; }

        public static void Register(int buildIndex, Action builder) => _levels[buildIndex] = builder;

        // Ties PlayerPrefs to a file, one Key=Value a line.
        public static void PrefsFile(string path) => PlayerPrefs.Open(path);

        // Takes an object and its children out of the scene, to be instantiated later.
        public static GameObject Prefab(GameObject prefab)
        {
            Remove(prefab, false);
            return prefab;
        }

        // Empties the scene and clears the prefs, the input and the random seed.
        public static void Reset()
        {
            ClearScene();
            _pendingLevel = null;
            Quitting = false;
            PlayerPrefs._values.Clear();
            PlayerPrefs._file = null;
            Input._held.Clear();
            Input.ClearFrame();
            Input.mousePosition = Vector3.zero;
            Random.InitState(0);
            Application.loadedLevel = 0;
        }

        public static void LoadLevel(int buildIndex)
        {
            ClearScene();
            Application.loadedLevel = buildIndex;
            _levels[buildIndex]();
        }

        public static void Frame()
        {
            foreach (var behaviour in Live<MonoBehaviour>())
            {
                if (Running(behaviour) && !behaviour._started)
                {
                    behaviour._started = true;
                    behaviour.Call("Start");
                }
            }
            Pass("Update");
            // There is no gravity and there are no collisions here. Each body moves by velocity ×
            // 0.02 and keeps 1 - drag × 0.02 of its speed, so with drag 2 it loses 4% a frame.
            // Contacts come only from the trigger and collide commands.
            foreach (var body in Live<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
                body.velocity *= Math.Max(0, 1 - body.drag * Time.deltaTime);
            }
            _drawn.Clear();
            Pass("OnGUI");
            if (_pendingLevel is int level)
            {
                _pendingLevel = null;
                LoadLevel(level);
            }
            Input.ClearFrame();
        }

        // Each enabled GUIText and GUITexture, each UI Image, then what the last OnGUI drew.
        public static string Listing()
        {
            var lines = new List<string>();
            foreach (var item in Live<Behaviour>().Where(b => b.enabled))
            {
                if (item is GUIText text)
                    lines.Add($"{text.name}: text \"{text.text.Replace("\n", "\\n")}\" at {text.pixelOffset} {text.anchor}");
                else if (item is GUITexture texture)
                    lines.Add($"{texture.name}: texture {texture.texture?.name} at {texture.pixelInset} {texture.color}");
                else if (item is Image image)
                    lines.Add($"{image.name}: image alpha {Mathf.Text(image.color.a)}");
            }
            return string.Join(Environment.NewLine, lines.Concat(_drawn));
        }

        // The typed commands of engine.md, one a line, until the input ends or the game quits.
        public static void Run(TextReader reader)
        {
            string line;
            while (!Quitting && (line = reader.ReadLine()) != null)
            {
                try
                {
                    Command(line.Trim());
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
                {
                    Console.WriteLine("cannot read: " + line);
                }
                // A held key lasts for one command: hold keeps its key held through all its
                // frames, but GetKeyDown sees it only in the first frame.
                Input._held.Clear();
            }
        }

        static void Command(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return;
            string rest = line.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "click":
                    OnObjects(rest, o => o[0].SendMessage("OnMouseDown"));
                    break;
                case "hover":
                    OnObjects(rest, o =>
                    {
                        if (_hovered)
                            _hovered.SendMessage("OnMouseExit");
                        _hovered = o[0];
                        _hovered.SendMessage("OnMouseEnter");
                    });
                    break;
                case "key":
                    words.Skip(1).Select(Key).ToList().ForEach(Press);
                    Frame();
                    break;
                case "hold":
                    Press(Key(words[1]));
                    Frames(Number(words[2]));
                    break;
                case "type":
                    Input.inputString = rest;
                    Frame();
                    break;
                case "press":
                    Press(KeyCode.Mouse0 + int.Parse(words[1]));
                    Frame();
                    break;
                case "drag":
                case "move":
                    if (words[0] == "drag")
                        Input._held.Add(KeyCode.Mouse1);
                    Input._axes["Mouse X"] = Number(words[1]);
                    Input._axes["Mouse Y"] = Number(words[2]);
                    Frame();
                    break;
                case "scroll":
                    Input._axes["Mouse ScrollWheel"] = Number(words[1]);
                    Frame();
                    break;
                case "point":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                    break;
                case "trigger":
                    OnObjects(rest, o => o[0].SendMessage("OnTriggerEnter", o[1].GetComponent<Collider>()));
                    break;
                case "collide":
                    OnObjects(rest, o =>
                    {
                        o[0].SendMessage("OnCollisionEnter", new Collision { gameObject = o[1] });
                        o[1].SendMessage("OnCollisionEnter", new Collision { gameObject = o[0] });
                    });
                    break;
                case "wait":
                    Frames(Number(words[1]));
                    break;
                case "show":
                    Console.WriteLine(Listing());
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }

        // Finds the active objects that the names (parted by commas) name, acts on them, then runs a frame.
        static void OnObjects(string names, Action<GameObject[]> action)
        {
            var found = names.Split(',').Select(n => GameObject.Find(n.Trim())).ToArray();
            int missing = Array.FindIndex(found, o => o == null);
            if (missing >= 0)
            {
                Console.WriteLine("no active object named " + names.Split(',')[missing].Trim());
                return;
            }
            action(found);
            Frame();
        }

        /// <summary>
        /// A single digit maps to AlphaN and case is ignored, so "key 1" presses Alpha1.
        /// </summary>
        static KeyCode Key(string name) =>
            (KeyCode)Enum.Parse(typeof(KeyCode), name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name, true);

        static void Press(KeyCode key)
        {
            Input._down.Add(key);
            Input._held.Add(key);
            // As in the engine, Return also types a newline.
            if (key == KeyCode.Return)
                Input.inputString += "\n";
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        static void Frames(float seconds)
        {
            // Seconds become a rounded count of frames, so "wait 1" runs 50 frames of 0.02. The
            // loop stops early if the game quits.
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime) && !Quitting; i++)
                Frame();
        }

        static void Pass(string method)
        {
            foreach (var behaviour in Live<MonoBehaviour>())
                if (Running(behaviour) && behaviour._started)
                    behaviour.Call(method);
        }

        static bool Running(MonoBehaviour behaviour) => !behaviour._destroyed && behaviour.enabled && behaviour.gameObject.Active;

        internal static List<T> Live<T>() where T : Component => _components.OfType<T>().Where(c => c.gameObject.Active).ToList();

        internal static IEnumerable<GameObject> Objects() => _objects.Where(o => o.Active);

        internal static void Add(GameObject gameObject)
        {
            _objects.Add(gameObject);
            gameObject._inScene = true;
        }

        // Takes the object, its children and their components out of the scene, destroying them or not.
        internal static void Remove(GameObject gameObject, bool destroy)
        {
            foreach (var item in gameObject.Tree().ToList())
            {
                _objects.Remove(item);
                item._inScene = false;
                item._destroyed = destroy;
                foreach (var component in item._components)
                {
                    _components.Remove(component);
                    component._destroyed = destroy;
                }
            }
            if (destroy)
                gameObject.transform.parent?._children.Remove(gameObject.transform);
        }

        static void ClearScene()
        {
            foreach (var gameObject in _objects.ToList())
                Remove(gameObject, true);
            _drawn.Clear();
            _hovered = null;
        }
    }
}
