using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>A command the host can't carry out (no such object, method or argument).</summary>
    public class HostException : Exception
    {
        public HostException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// The host's commands, one a line (what a player's input and the editor's events would do):
    ///   wait S                              run S seconds of frames
    ///   click PATH                          a tap: the object's IPointerClickHandlers (a Button's onClick)
    ///   down PATH / up PATH                 pointer press / release (IPointerDownHandler / IPointerUpHandler)
    ///   drag FROM TO                        drags FROM onto TO: down, drag, TO's IDropHandlers, up
    ///   key NAME                            a key press (KeyCode name, e.g. Escape)
    ///   call PATH Component.Method [args]   a public method of a component on that object, or, where no
    ///                                       object has that path, of the asset registered under that name
    ///   show PATH                           every active Text under that object, "path: text"
    ///   quit                                end
    /// PATH is like GameObject.Find's ("Canvas/inGame/btn_inven"), over active objects; a part may end
    /// in [n] to take the n-th (from 0) child of that name, e.g. "layout/ChoiceButton(Clone)[1]".
    /// A part or argument holding spaces goes in double quotes. Each command but wait runs one frame after.
    /// </summary>
    public static class Host
    {
        /// <summary>Runs one command line; false when it asks to end.</summary>
        public static bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return true;
            Console.WriteLine("> " + line);
            List<string> words = Split(line);
            string verb = words[0].ToLowerInvariant();
            try
            {
                switch (verb)
                {
                    case "quit":
                        return false;
                    case "wait":
                        Engine.Run(float.Parse(Arg(words, 1), CultureInfo.InvariantCulture));
                        return true;
                    case "click":
                        Pointer<IPointerClickHandler>(Arg(words, 1), (h, e) => h.OnPointerClick(e));
                        break;
                    case "down":
                        Pointer<IPointerDownHandler>(Arg(words, 1), (h, e) => h.OnPointerDown(e));
                        break;
                    case "up":
                        Pointer<IPointerUpHandler>(Arg(words, 1), (h, e) => h.OnPointerUp(e));
                        break;
                    case "drag":
                        Drag(Arg(words, 1), Arg(words, 2));
                        break;
                    case "key":
                        KeyCode key;
                        if (!Enum.TryParse(Arg(words, 1), true, out key))
                            throw new HostException("no key " + words[1] + " (" + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")");
                        Engine.PressKey(key);
                        break;
                    case "call":
                        Call(Arg(words, 1), Arg(words, 2), words.GetRange(3, words.Count - 3).ToArray());
                        break;
                    case "show":
                        Show(Arg(words, 1));
                        return true;
                    default:
                        Console.WriteLine("unknown command: " + verb + " (wait, click, down, up, drag, key, call, show, quit)");
                        return true;
                }
            }
            catch (HostException e)
            {
                Console.WriteLine(e.Message);
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                Console.Error.WriteLine(e.ToString());
                Engine.Errors.Add(e);
            }
            Engine.Frame();
            return true;
        }

        /// <summary>The active object at that path, or null.</summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            string first;
            int index;
            Part(parts[0], out first, out index);
            List<GameObject> starts = new List<GameObject>();
            foreach (GameObject go in Engine.AllObjects())
                if (go.transform.parent == null && go.name == first && go.activeInHierarchy)
                    starts.Add(go);
            if (index > 0)
                starts = index < starts.Count ? new List<GameObject> { starts[index] } : new List<GameObject>();
            if (starts.Count == 0)
                foreach (GameObject go in Engine.AllObjects())
                    if (go.transform.parent != null && go.name == first && go.activeInHierarchy)
                        starts.Add(go);
            foreach (GameObject start in starts)
            {
                Transform t = start.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = Child(t, parts[i]);
                if (t != null)
                    return t.gameObject;
            }
            return null;
        }

        /// <summary>The path of an object as Find reads it, with [n] where siblings share its name.</summary>
        public static string PathOf(GameObject go)
        {
            string path = null;
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                string part = t.gameObject.name;
                if (t.parent != null)
                {
                    int same = 0, position = 0;
                    foreach (Transform sibling in t.parent)
                    {
                        if (sibling.gameObject.name != part || !sibling.gameObject.activeInHierarchy)
                            continue;
                        if (sibling == t)
                            position = same;
                        same++;
                    }
                    if (same > 1)
                        part += "[" + position + "]";
                }
                path = path == null ? part : part + "/" + path;
            }
            return path;
        }

        static Transform Child(Transform parent, string part)
        {
            string name;
            int index;
            Part(part, out name, out index);
            int seen = 0;
            foreach (Transform child in parent)
            {
                if (child.gameObject.name != name || !child.gameObject.activeInHierarchy)
                    continue;
                if (seen == index)
                    return child;
                seen++;
            }
            return null;
        }

        static void Part(string part, out string name, out int index)
        {
            name = part;
            index = 0;
            int open = part.LastIndexOf('[');
            if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
                name = part.Substring(0, open);
            else
                index = 0;
        }

        static GameObject Target(string path)
        {
            GameObject go = Find(path);
            if (go == null)
                throw new HostException("no active object at " + path);
            return go;
        }

        static void Pointer<T>(string path, Action<T, PointerEventData> send)
        {
            GameObject go = Target(path);
            T[] handlers = go.GetComponents<T>();
            if (handlers.Length == 0)
            {
                Console.WriteLine("nothing at " + path + " takes that pointer event");
                return;
            }
            PointerEventData data = PressOn(go);
            foreach (T handler in handlers)
                send(handler, data);
        }

        /// <summary>A left-button pointer event at that object, which it drags.</summary>
        static PointerEventData PressOn(GameObject go)
        {
            PointerEventData data = new PointerEventData(UnityEngine.Object.FindObjectOfType<EventSystem>());
            data.position = go.transform.position;
            data.pointerDrag = go;
            data.button = PointerEventData.InputButton.Left;
            return data;
        }

        /// <summary>
        /// What the event system does for a drag: pointer down on the dragged object, a drag to the
        /// target, a drop on the target's handlers with the dragged object as pointerDrag, pointer up
        /// on the dragged object. Both are found first, as the press may move the dragged one.
        /// </summary>
        static void Drag(string from, string to)
        {
            GameObject dragged = Target(from);
            GameObject target = Target(to);
            PointerEventData data = PressOn(dragged);
            foreach (IPointerDownHandler handler in dragged.GetComponents<IPointerDownHandler>())
                handler.OnPointerDown(data);
            data.position = target.transform.position;
            foreach (IDragHandler handler in dragged.GetComponents<IDragHandler>())
                handler.OnDrag(data);
            IDropHandler[] drops = target.GetComponents<IDropHandler>();
            if (drops.Length == 0)
                Console.WriteLine("nothing at " + to + " takes a drop");
            foreach (IDropHandler handler in drops)
                handler.OnDrop(data);
            foreach (IPointerUpHandler handler in dragged.GetComponents<IPointerUpHandler>())
                handler.OnPointerUp(data);
        }

        static void Call(string path, string target, string[] args)
        {
            int dot = target.LastIndexOf('.');
            if (dot <= 0)
                throw new HostException("call wants Component.Method, not " + target);
            string typeName = target.Substring(0, dot);
            string methodName = target.Substring(dot + 1);
            GameObject go = Find(path);
            // where no object has that path, an asset the host registered by name (e.g. a dialogue graph)
            UnityEngine.Object asset = go == null ? Resources.Load(path) : null;
            if (go == null && asset == null)
                throw new HostException("no active object or registered asset at " + path);
            UnityEngine.Object component = null;
            foreach (UnityEngine.Object c in go == null ? new UnityEngine.Object[] { asset } : go.GetComponents<Component>())
                if (c.GetType().Name == typeName || c.GetType().FullName == typeName)
                {
                    component = c;
                    break;
                }
            if (component == null)
                throw new HostException("no " + typeName + " on " + path);
            MethodInfo method = null;
            foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                if (m.Name == methodName && m.GetParameters().Length == args.Length)
                {
                    method = m;
                    break;
                }
            if (method == null)
                throw new HostException("no public " + typeName + "." + methodName + " taking " + args.Length + " argument(s)");
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                try
                {
                    values[i] = Convert(args[i], parameters[i].ParameterType);
                }
                catch (FormatException)
                {
                    throw new HostException("can't pass \"" + args[i] + "\" as " + parameters[i].ParameterType.Name);
                }
                catch (ArgumentException)
                {
                    throw new HostException("can't pass \"" + args[i] + "\" as " + parameters[i].ParameterType.Name);
                }
            }
            object result = method.Invoke(component, values);
            if (method.ReturnType != typeof(void))
                Console.WriteLine("= " + result);
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(int))
                return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(float))
                return float.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(double))
                return double.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool))
                return bool.Parse(text);
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            throw new HostException("can't pass \"" + text + "\" as " + type.Name);
        }

        static void Show(string path)
        {
            GameObject go = Target(path);
            foreach (Text text in go.GetComponentsInChildren<Text>())
                Console.WriteLine(PathOf(text.gameObject) + ": " + text.text.Replace("\n", "\\n"));
        }

        static string Arg(List<string> words, int i)
        {
            if (i >= words.Count)
                throw new HostException("missing argument " + i + " of " + words[0]);
            return words[i];
        }

        /// <summary>Words split by spaces; double quotes keep spaces inside one word.</summary>
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (char ch in line)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (ch == ' ' && !quoted)
                {
                    if (any)
                        words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(ch);
                    any = true;
                }
            }
            if (any)
                words.Add(word.ToString());
            return words;
        }
    }
}
