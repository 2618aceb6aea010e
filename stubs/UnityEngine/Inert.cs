// Stand-in for the Unity engine: attributes, screen, application, input and the inert parts (camera, physics, renderers, animation).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public static class ColorUtility
    {
        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.white;
            var h = htmlString?.TrimStart('#');
            if (h == null || (h.Length != 6 && h.Length != 8) || !uint.TryParse(h, System.Globalization.NumberStyles.HexNumber, null, out var v)) return false;
            if (h.Length == 6) v = v << 8 | 0xFF;
            color = new Color((v >> 24) / 255f, (v >> 16 & 0xFF) / 255f, (v >> 8 & 0xFF) / 255f, (v & 0xFF) / 255f);
            return true;
        }
    }

    public enum SystemLanguage { Chinese = 6 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static void Quit() => EngineHost.Quit = true;
        public static void OpenURL(string url) => EngineHost.Show("[url] " + url);
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, rawPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Vector2 pos;
        internal static bool up;
        static bool down, held;
        static Vector2 last;
        static Touch? touch;

        internal static void Press(Vector2 p)
        {
            pos = p;
            down = true;
        }

        internal static void Update()
        {
            var t = new Touch { position = pos, rawPosition = pos };
            bool moved = pos != last;
            (last, touch) = (pos, null);
            if (down) (down, held, t.phase) = (false, true, TouchPhase.Began);
            else if (held && up) (up, held, t.phase) = (false, false, TouchPhase.Ended);
            else if (held) t.phase = moved ? TouchPhase.Moved : TouchPhase.Stationary;
            else
            {
                up = false;
                return;
            }
            touch = t;
        }

        internal static void Reset() => (pos, last, up, down, held, touch) = (default, default, false, false, false, null);

        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch GetTouch(int index) => touch ?? throw new ArgumentException("Index out of bounds.");
        public static Vector3 mousePosition => pos;
        public static bool GetMouseButton(int button) => button == 0 && touch is { phase: not TouchPhase.Ended };
        public static bool GetMouseButtonDown(int button) => button == 0 && touch is { phase: TouchPhase.Began };
        public static bool GetMouseButtonUp(int button) => button == 0 && touch is { phase: TouchPhase.Ended };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5)
        {
            hitInfo = default;
            foreach (var go in EngineHost.objects.Where(g => g.Live && g.activeInHierarchy && (layerMask >> g.layer & 1) != 0).ToList())
                foreach (var c in go.comps.OfType<BoxCollider>())
                {
                    Vector3 o = c.transform.TransformPoint(c.center) - ray.origin, h = Vector3.Scale(c.size, c.transform.lossyScale) / 2;
                    float near = 0, far = maxDistance;
                    for (int i = 0; i < 3; i++)
                    {
                        float d = At(ray.direction, i), lo = At(o, i) - Math.Abs(At(h, i)), hi = At(o, i) + Math.Abs(At(h, i));
                        if (Math.Abs(d) < 1e-6f)
                        {
                            if (lo > 0 || hi < 0) near = float.PositiveInfinity;
                            continue;
                        }
                        near = Math.Max(near, Math.Min(lo / d, hi / d));
                        far = Math.Min(far, Math.Max(lo / d, hi / d));
                    }
                    if (near > far) continue;
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
                }
            return hitInfo.collider is not null;
        }
    }

    public class Camera : Behaviour
    {
        const float k = 10f / 1920;
        public static Camera main => EngineHost.objects.Find(g => g.Live && g.activeInHierarchy && g.tag == "MainCamera")?.GetComponent<Camera>();
        public Ray ScreenPointToRay(Vector3 pos) => new(transform.position + transform.rotation * new Vector3((pos.x - Screen.width / 2f) * k, (pos.y - Screen.height / 2f) * k), transform.forward);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new(d.x / k + Screen.width / 2f, d.y / k + Screen.height / 2f, d.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public void Play() { }
        public void Stop() { }
        public void Pause() { }
        public void UnPause() { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Animator : Behaviour
    {
        public void SetInteger(string name, int value) { }
        public void SetBool(string name, bool value) { }
        public void SetTrigger(string name) { }
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }
    public class MeshRenderer : Renderer { }
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }
    public class Collider2D : Behaviour { }

    /// <summary>
    /// A box in its object's space. Two that begin to overlap send OnTriggerEnter2D to the enabled behaviours of both
    /// objects, each with the other's collider, as a trigger does; no physics, stay or exit.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1), offset;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new();

        (float x0, float y0, float x1, float y1) Bounds()
        {
            Vector3 a = transform.TransformPoint((Vector3)offset - (Vector3)size / 2), b = transform.TransformPoint((Vector3)offset + (Vector3)size / 2);
            return (Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Max(a.x, b.x), Math.Max(a.y, b.y));
        }

        internal static void Contacts()
        {
            var boxes = EngineHost.objects.Where(g => g.Live && g.activeInHierarchy).SelectMany(g => g.comps.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var bounds = boxes.Select(c => c.Bounds()).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (bounds[i], bounds[j]);
                    if (a.x0 > b.x1 || b.x0 > a.x1 || a.y0 > b.y1 || b.y0 > a.y1) continue;
                    now.Add((boxes[i], boxes[j]));
                    if (touching.Contains((boxes[i], boxes[j])) || touching.Contains((boxes[j], boxes[i]))) continue;
                    Enter(boxes[i], boxes[j]);
                    Enter(boxes[j], boxes[i]);
                }
            touching = now;
        }

        static void Enter(BoxCollider2D self, BoxCollider2D other)
        {
            foreach (var b in self.go.comps.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled && !b.dead) EngineHost.Call(b, "OnTriggerEnter2D", other);
        }
    }
    public class Collision2D { }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 at, dest;
        double last;
        bool placed;
        public float speed = 3.5f;
        public bool isStopped, updateRotation = true;

        public Vector3 nextPosition
        {
            get
            {
                if (!placed) (placed, at, dest, last) = (true, transform.position, transform.position, EngineHost.time);
                if (!isStopped) at = Vector3.MoveTowards(at, dest, speed * (float)(EngineHost.time - last));
                last = EngineHost.time;
                return at;
            }
        }

        public bool SetDestination(Vector3 target)
        {
            _ = nextPosition;
            dest = target;
            return true;
        }
    }
}

namespace UnityEngine.Scripting
{
    public sealed class PreserveAttribute : Attribute { }
}
