// Stand-in for the Unity engine: the scene, the frame loop and a plain text renderer, driven by a
// host program (the example) in place of the engine's player.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        // One frame is one fixed step.
        public const float step = 0.02f;
        // Half the width and height of what the camera ("Main Camera") sees.
        public static readonly Vector2 view = new Vector2(8.9f, 5);

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static readonly List<(AudioSource source, AudioClip clip)> playing = new List<(AudioSource, AudioClip)>();
        static readonly List<string> heard = new List<string>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static Vector2? click;

        internal static IEnumerable<GameObject> Live() => objects.Where(o => o.activeInHierarchy);

        internal static IEnumerable<Collider2D> Colliders() => Live().SelectMany(o => o.components.OfType<Collider2D>());

        // Empties the scene and the input, for a new start.
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            playing.Clear();
            heard.Clear();
            touching.Clear();
            click = null;
            Input.pressed.Clear();
            Input.down.Clear();
            Input.axes.Clear();
        }

        // Takes an object that was built for copying (a prefab) out of the scene, with its children.
        public static void Prefab(GameObject root) => Remove(root);

        static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            foreach(Transform child in obj.transform.children)
                Remove(child.gameObject);
        }

        public static void Press(KeyCode key) => Input.pressed.Add(key);

        public static void SetAxis(string axisName, float value) => Input.axes[axisName] = value;

        // A click at a point of the screen, in world units, taken in the next frame.
        public static void Click(Vector2 point) => click = point;

        public static bool InView(Vector3 position)
        {
            Vector3 camera = GameObject.Find("Main Camera").transform.position;
            return System.Math.Abs(position.x - camera.x) <= view.x && System.Math.Abs(position.y - camera.y) <= view.y;
        }

        public static void Frame()
        {
            Input.down = Input.pressed;
            Input.pressed = new HashSet<KeyCode>();
            List<MonoBehaviour> scripts = Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach(MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            scripts.ForEach(s => Send(s, "FixedUpdate"));
            Physics2D.Step(step);
            Triggers();
            if(click != null)
            {
                // The front-most collider that holds the point takes the click.
                Collider2D hit = Colliders().Where(c => c.Contains(click.Value)).OrderBy(c => c.transform.position.z).FirstOrDefault();
                if(hit != null)
                    Send(hit.gameObject, "OnMouseDown");
                click = null;
            }
            scripts.Where(s => s.gameObject.activeInHierarchy).ToList().ForEach(s => Send(s, "Update"));
            foreach(GameObject obj in destroyed)
            {
                Remove(obj);
                obj.transform.parent = null;
            }
            destroyed.Clear();
            heard.AddRange(playing.Select(p => p.clip.name));
            playing.Clear();
        }

        // Trigger messages go to the scripts of both objects while a trigger overlaps another collider;
        // one of the two must have a Rigidbody2D.
        static void Triggers()
        {
            List<Collider2D> colliders = Colliders().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for(int i = 0; i < colliders.Count; i++)
                for(int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 depth = a.Overlap(b);
                    if(a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && depth.x > 0 && depth.y > 0
                        && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null))
                        now.Add((a, b));
                }
            foreach((Collider2D a, Collider2D b) in now)
                Pair(a, b, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p) && objects.Contains(p.Item1.gameObject) && objects.Contains(p.Item2.gameObject)))
                Pair(a, b, "OnTriggerExit2D");
            touching = now;
        }

        static void Pair(Collider2D a, Collider2D b, string message)
        {
            Send(a.gameObject, message, b);
            Send(b.gameObject, message, a);
        }

        static void Send(GameObject obj, string message, params object[] args) =>
            obj.components.OfType<MonoBehaviour>().ToList().ForEach(s => Send(s, message, args));

        // Messages are the scripts' own methods, found by name.
        static void Send(MonoBehaviour script, string message, params object[] args) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);

        // Lists what the camera sees: each live, active object in view with an enabled SpriteRenderer or a
        // TextMesh, then the sounds played since the last list.
        public static string Show()
        {
            StringBuilder list = new StringBuilder();
            foreach(GameObject obj in Live().Where(o => InView(o.transform.position)))
            {
                SpriteRenderer sprite = obj.GetComponent<SpriteRenderer>();
                TextMesh text = obj.GetComponent<TextMesh>();
                if((sprite == null || !sprite.enabled) && text == null)
                    continue;
                list.Append(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}) scale {3:0.##}",
                    obj.name, obj.transform.position.x, obj.transform.position.y, obj.transform.localScale.x));
                if(sprite != null && sprite.enabled)
                    list.Append(string.Format(CultureInfo.InvariantCulture, " sprite {0} alpha {1:0.00}", sprite.sprite?.name, sprite.color.a));
                if(text != null)
                    list.Append($" text \"{text.text}\" size {text.fontSize}");
                list.AppendLine();
            }
            list.AppendLine("sounds: " + string.Join(", ", heard));
            heard.Clear();
            return list.ToString();
        }
    }
}
