// Stand-in for the Unity player loop, renderer and input device: the scene's objects, Awake/Start/Update,
// coroutines, deferred Destroy, Instantiate's copying, the screen print and the typed commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        static List<GameObject> roots = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Object> to_destroy = new List<Object>();
        static List<Component> controls = new List<Component>();
        internal static bool loading;
        public static float settle_seconds = 6;

        // builds a scene: objects made inside build get Awake once the whole scene stands, as a loaded scene does
        public static void load(Action build)
        {
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (GameObject root in roots.ToArray()) wake(root);
        }
        public static void reset()
        {
            foreach (GameObject root in roots.ToArray()) mark_destroyed(root);
            roots.Clear(); coroutines.Clear(); to_destroy.Clear(); controls.Clear();
            Time.time = 0; Input.scroll = 0; Input.touches.Clear();
        }
        // a prefab asset: kept out of the running scene
        public static void asset(GameObject go) { go.asset = true; roots.Remove(go); }

        internal static void add_root(GameObject go) { if (!go.asset && !roots.Contains(go)) roots.Add(go); }
        internal static void remove_root(GameObject go) { roots.Remove(go); }

        public static IEnumerable<GameObject> scene_objects()
        {
            foreach (GameObject root in roots.ToArray())
                foreach (GameObject go in tree(root)) yield return go;
        }
        static IEnumerable<GameObject> tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in tree(child.gameObject)) yield return g;
        }

        internal static void wake(GameObject go)
        {
            if (loading || !go.in_scene) return;
            foreach (GameObject g in tree(go))
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToArray()) awake(c);
        }
        internal static void awake(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null || mb.awoken) return;
            mb.awoken = true;
            call(mb, "Awake");
        }

        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static MethodInfo find_method(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            if (m == null && args == 1) m = find_method(type, name, 0);
            methods[key] = m;
            return m;
        }
        static void call(MonoBehaviour mb, string name)
        {
            MethodInfo m = find_method(mb.GetType(), name, 0);
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        internal static Coroutine start_coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            advance(co);
            return co;
        }
        static void advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.Log(e); more = false; }
            if (!more) { co.done = true; return; }
            object y = co.routine.Current;
            co.waiting = null;
            co.resume_at = Time.time + 0.0001f;
            if (y is WaitForSeconds w) co.resume_at = Time.time + w.seconds - 0.0001f;
            else if (y is AsyncOperation || y is Coroutine) co.waiting = y;
            else if (y is IEnumerator e) co.waiting = start_coroutine(co.owner, e);
        }
        static void step(Coroutine co)
        {
            if (co.done) return;
            if (!co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (co.waiting is AsyncOperation op && !op.isDone) return;
            if (co.waiting is Coroutine c && !c.done) return;
            if (Time.time < co.resume_at) return;
            advance(co);
        }
        internal static void stop_coroutines(GameObject go)
        {
            foreach (Coroutine co in coroutines)
                for (Transform t = co.owner.transform; t != null; t = t.parent)
                    if (t.gameObject == go) { co.done = true; break; }
        }

        internal static void destroy_later(Object o) { if (!to_destroy.Contains(o)) to_destroy.Add(o); }
        static void mark_destroyed(GameObject go)
        {
            foreach (GameObject g in tree(go))
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        // one frame: Start, Update, coroutines, then the frame's Destroy calls
        public static void frame()
        {
            // Unlike Unity's player loop, which never waits on the network, each frame first
            // blocks on pending web requests, so a request a coroutine waits on is finished by
            // that coroutine's next step.
            AsyncOperation.finish_pending();
            // Game time grows by Time.deltaTime on every call, not with the real clock as in
            // Unity, where scripts cannot set Time.time.
            Time.time += Time.deltaTime;
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in scene_objects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is MonoBehaviour mb && mb.enabled) behaviours.Add(mb);
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.started && !mb.destroyed) { mb.started = true; call(mb, "Start"); }
            foreach (MonoBehaviour mb in behaviours)
                if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) call(mb, "Update");
            foreach (Coroutine co in coroutines.ToArray()) step(co);
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in to_destroy.ToArray())
            {
                if (o is GameObject go)
                {
                    if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                    roots.Remove(go);
                    stop_coroutines(go);
                    mark_destroyed(go);
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            to_destroy.Clear();
        }
        public static void run(float seconds)
        {
            for (float t = 0; t < seconds; t += Time.deltaTime) frame();
        }
        // after a command: until the server's answer is laid out and the animations have played (bounded game time)
        public static void settle()
        {
            while (AsyncOperation.pending()) frame();
            run(settle_seconds);
        }

        // the renderer: what is on screen, with a number for each control that input can reach
        public static string screen()
        {
            controls.Clear();
            var sb = new StringBuilder();
            foreach (GameObject root in roots.ToArray()) print(root, 0, sb);
            return sb.ToString();
        }
        static void print(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            var parts = new List<string>();
            foreach (Component c in go.components)
            {
                if (c is Behaviour b && !b.enabled && !(c is Button)) continue;
                if (c is TMPro.TextMeshProUGUI tmp && tmp.text != string.Empty) parts.Add(quote(tmp.text));
                else if (c is Text txt && txt.text != string.Empty) parts.Add(quote(txt.text));
                else if (c is Image img && ((img.overrideSprite ?? img.sprite) != null || img.fillAmount < 1))
                    parts.Add("<" + (img.overrideSprite ?? img.sprite)?.name + (img.fillAmount < 1 ? " fill " + img.fillAmount.ToString(CultureInfo.InvariantCulture) : "") + ">");
            }
            string control = null;
            if (go.GetComponent<Button>() is Button button && button.enabled) control = "";
            else if (go.GetComponent<InputBase>() != null)
                control = " input " + quote(((InputBase)go.GetComponent<TMPro.TMP_InputField>() ?? go.GetComponent<InputBase>()).text);
            else if (go.GetComponent<Slider>() is Slider slider) control = " slider " + slider.value.ToString(CultureInfo.InvariantCulture);
            else if (go.GetComponent<IPointerDownHandler>() != null) control = " hold";
            if (control != null)
            {
                controls.Add(go.transform);
                parts.Insert(0, "[" + controls.Count + control + "]");
            }
            if (parts.Count > 0) sb.Append(new string(' ', depth * 2)).Append(go.name).Append(": ").AppendLine(string.Join(" ", parts));
            foreach (Transform child in go.transform.children.OrderBy(t => -t.position.y).ToArray()) print(child.gameObject, depth + 1, sb);
        }
        static string quote(string s) { return "\"" + s.Replace("\n", "\\n") + "\""; }

        // the input device: one typed command; false at quit
        public static bool command(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            GameObject target = null;
            if (words.Length > 1 && int.TryParse(words[1], out int n) && n >= 1 && n <= controls.Count) target = controls[n - 1].gameObject;
            float number = 0;
            if (words.Length > 1) float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
            switch (words[0])
            {
                case "quit": return false;
                case "click":
                    Button button = target == null ? null : target.GetComponent<Button>();
                    if (button != null && button.enabled && target.activeInHierarchy) handle(button.onClick.Invoke);
                    else Debug.Log("nothing to click there");
                    break;
                case "type":
                    string text = words.Length > 2 ? words[2] : string.Empty;
                    InputBase[] inputs = target == null ? new InputBase[0] : target.GetComponents<InputBase>();
                    foreach (InputBase input in inputs) handle(() => { input.text = text; input.onEndEdit.Invoke(text); });
                    if (inputs.Length == 0) Debug.Log("no input there");
                    break;
                case "slide":
                    if (target != null && target.GetComponent<Slider>() is Slider slider) handle(() => slider.value = number);
                    else Debug.Log("no slider there");
                    break;
                case "press":
                    if (target == null) { Debug.Log("nothing to press there"); break; }
                    foreach (IPointerDownHandler h in target.components.OfType<IPointerDownHandler>().ToArray()) handle(() => h.OnPointerDown(new PointerEventData()));
                    run(number);
                    foreach (IPointerUpHandler h in target.components.OfType<IPointerUpHandler>().ToArray()) handle(() => h.OnPointerUp(new PointerEventData()));
                    break;
                case "scroll":
                    Input.scroll = number;
                    frame();
                    Input.scroll = 0;
                    break;
                case "wait":
                    run(number);
                    break;
                default:
                    Debug.Log("commands: click N, type N TEXT, slide N VALUE, press N SECONDS, scroll AMOUNT, wait SECONDS, quit");
                    return true;
            }
            settle();
            return true;
        }
        // the event system logs an exception in a listener and goes on
        static void handle(Action listener)
        {
            try { listener(); }
            catch (Exception e) { Debug.Log(e is TargetInvocationException t ? t.InnerException : e); }
        }
    }

    // Instantiate's copying, as Unity's serializer does it
    internal static class Cloner
    {
        static readonly HashSet<string> bookkeeping = new HashSet<string> { "destroyed", "gameObject", "awoken", "started", "parent_t", "children" };
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static GameObject copy_tree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, true);
            copy.active = source.active;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            copy.transform = (Transform)map[source.transform];
            copy.transform.parent_t = parent;
            if (parent != null) parent.children.Add(copy.transform);
            else Engine.add_root(copy);
            foreach (Transform child in source.transform.children) copy_tree(child.gameObject, copy.transform, map);
            return copy;
        }
        internal static void fill_fields(Dictionary<Object, Object> map)
        {
            foreach (var pair in map.ToArray())
            {
                if (!(pair.Key is Component)) continue;
                for (Type t = pair.Key.GetType(); t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (serialized(f)) f.SetValue(pair.Value, copy_value(f.GetValue(pair.Key), map));
            }
        }
        static bool serialized(FieldInfo f)
        {
            if (bookkeeping.Contains(f.Name) || f.GetCustomAttribute<NonSerializedAttribute>() != null) return false;
            if (f.DeclaringType.Assembly == stubs) return true;
            return (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.Name.StartsWith("<");
        }
        static object copy_value(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            // A material that lies outside the copied tree becomes a new Material with the same
            // name and color, whereas Unity's Instantiate keeps referring to the same material
            // asset.
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o is Material m ? new Material { name = m.name, color = m.color } : o;
            if (v is UnityEventBase e) return e.copy(map);
            if (v is Array a)
            {
                Array na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(copy_value(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) nl.Add(copy_value(x, map));
                return nl;
            }
            return v;
        }
        // Unity's serializer never leaves a public string, list or array field of a script null
        internal static void serialized_defaults(Component c)
        {
            if (c.GetType().Assembly == stubs) return;
            // Only public fields get defaults here; Unity's serializer also fills [SerializeField]
            // private fields and creates instances for fields of serializable classes.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, string.Empty);
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }
}
