// Stand-in for the Unity engine API used by src: Input, Touch, TouchPhase, KeyCode. Not the engine.
// The host feeds the devices (SetMousePosition, SetMouseButton, SetKey, TypeText, SetTouches,
// SetAxis); the player loop turns what was fed since the last frame into this frame's edges, typed
// characters and touch phases (BeginFrame) and sends the OnMouse* messages (DispatchMouseEvents).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32,
        A = 97, Z = 122,
        UpArrow = 273,
        DownArrow = 274,
        Mouse0 = 323,
        Mouse2 = 325
    }

    public sealed class Input
    {
        const int ButtonCount = 3;

        // What the host has fed (held state) and the presses/releases fed since the last frame.
        static Vector3 s_MousePosition;
        static readonly bool[] s_ButtonHeld = new bool[ButtonCount];
        static readonly bool[] s_ButtonPressed = new bool[ButtonCount];
        static readonly bool[] s_ButtonReleased = new bool[ButtonCount];
        static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysPressed = new HashSet<KeyCode>();
        static string s_Typed = "";
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Touch[] s_FedTouches = new Touch[0];

        // This frame's view, made by BeginFrame.
        static readonly bool[] s_ButtonDown = new bool[ButtonCount];
        static readonly bool[] s_ButtonUp = new bool[ButtonCount];
        static readonly bool[] s_ButtonFrameHeld = new bool[ButtonCount];
        static readonly HashSet<KeyCode> s_KeysFrameHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
        static string s_FrameTyped = "";
        static Touch[] s_Touches = new Touch[0];

        // OnMouse* state: the object under the mouse last frame and the one the button went down on.
        static GameObject s_HoverTarget;
        static GameObject s_DownTarget;

        static bool s_MultiTouchEnabled = true;

        // ---- Host's part: feeding the devices ----

        // Host's part: the mouse position in screen pixels (origin bottom-left).
        public static void SetMousePosition(Vector3 position)
        {
            s_MousePosition = new Vector3(position.x, position.y, 0f);
        }

        // Host's part: mouse button 0 (left), 1 (right) or 2 (middle) goes down or up.
        public static void SetMouseButton(int button, bool down)
        {
            if (button < 0 || button >= ButtonCount) return;
            if (down && !s_ButtonHeld[button]) s_ButtonPressed[button] = true;
            if (!down && s_ButtonHeld[button]) s_ButtonReleased[button] = true;
            s_ButtonHeld[button] = down;
        }

        // Host's part: a key goes down or up.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && s_KeysHeld.Add(key)) s_KeysPressed.Add(key);
            if (!down) s_KeysHeld.Remove(key);
        }

        // Host's part: characters typed on the keyboard ('\b' for backspace), in order.
        public static void TypeText(string text)
        {
            s_Typed += text;
        }

        // Host's part: the fingers now on the screen, each by fingerId and position (the other
        // members are ignored). They stay down until the next call; a finger left out is lifted.
        public static void SetTouches(params Touch[] touches)
        {
            s_FedTouches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
        }

        // Host's part: the value of a named axis ("Mouse ScrollWheel"); it stays until set again.
        public static void SetAxis(string axisName, float value)
        {
            s_Axes[axisName] = value;
        }

        // ---- Unity's read API ----

        public static Vector3 mousePosition
        {
            get { return s_MousePosition; }
        }

        public static bool GetMouseButton(int button)
        {
            return button >= 0 && button < ButtonCount && s_ButtonFrameHeld[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button >= 0 && button < ButtonCount && s_ButtonDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button >= 0 && button < ButtonCount && s_ButtonUp[button];
        }

        public static bool GetKey(KeyCode key)
        {
            int button = MouseButtonOf(key);
            if (button >= 0) return GetMouseButton(button);
            return s_KeysFrameHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            int button = MouseButtonOf(key);
            if (button >= 0) return GetMouseButtonDown(button);
            return s_KeysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            if (axisName != null && s_Axes.TryGetValue(axisName, out value)) return value;
            return 0f;
        }

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static bool multiTouchEnabled
        {
            get { return s_MultiTouchEnabled; }
            set { s_MultiTouchEnabled = value; }
        }

        // The characters typed since the last frame (what the GUI's text field with the focus takes).
        internal static string TypedThisFrame
        {
            get { return s_FrameTyped; }
        }

        static int MouseButtonOf(KeyCode key)
        {
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) return key - KeyCode.Mouse0;
            return -1;
        }

        // ---- Player loop ----

        // Called by EngineHost.Reset: nothing held, nothing fed or typed, no touches, no axes.
        internal static void Reset()
        {
            s_MousePosition = Vector3.zero;
            for (int i = 0; i < ButtonCount; ++i)
            {
                s_ButtonHeld[i] = s_ButtonPressed[i] = s_ButtonReleased[i] = false;
                s_ButtonDown[i] = s_ButtonUp[i] = s_ButtonFrameHeld[i] = false;
            }
            s_KeysHeld.Clear();
            s_KeysPressed.Clear();
            s_KeysFrameHeld.Clear();
            s_KeysDown.Clear();
            s_Typed = s_FrameTyped = "";
            s_Axes.Clear();
            s_FedTouches = new Touch[0];
            s_Touches = new Touch[0];
            s_HoverTarget = null;
            s_DownTarget = null;
            s_MultiTouchEnabled = true;
        }

        // Start of each frame: Down/Up are true for exactly this frame for what was pressed or
        // released since the last one; a new finger is Began, a finger that moved is Moved, one
        // in the same place Stationary, a finger no longer fed is Ended for one frame, then gone.
        internal static void BeginFrame()
        {
            for (int i = 0; i < ButtonCount; ++i)
            {
                s_ButtonDown[i] = s_ButtonPressed[i];
                s_ButtonUp[i] = s_ButtonReleased[i];
                s_ButtonFrameHeld[i] = s_ButtonHeld[i];
                s_ButtonPressed[i] = s_ButtonReleased[i] = false;
            }

            s_KeysDown.Clear();
            s_KeysDown.UnionWith(s_KeysPressed);
            s_KeysFrameHeld.Clear();
            s_KeysFrameHeld.UnionWith(s_KeysHeld);
            s_KeysPressed.Clear();
            s_FrameTyped = s_Typed;
            s_Typed = "";

            s_Touches = NextTouches(s_Touches, s_FedTouches);
        }

        static Touch[] NextTouches(Touch[] previous, Touch[] fed)
        {
            float dt = Time.deltaTime;
            List<Touch> next = new List<Touch>();
            HashSet<int> stillDown = new HashSet<int>();
            foreach (Touch f in fed)
            {
                if (!stillDown.Add(f.fingerId)) continue;
                Touch t = new Touch();
                t.fingerId = f.fingerId;
                t.position = f.position;
                t.deltaTime = dt;
                t.tapCount = 1;
                int p = IndexOfLiveFinger(previous, f.fingerId);
                if (p < 0)
                {
                    t.phase = TouchPhase.Began;
                    t.deltaPosition = Vector2.zero;
                }
                else
                {
                    Vector2 before = previous[p].position;
                    bool moved = before.x != f.position.x || before.y != f.position.y;
                    t.phase = moved ? TouchPhase.Moved : TouchPhase.Stationary;
                    t.deltaPosition = new Vector2(f.position.x - before.x, f.position.y - before.y);
                    t.tapCount = previous[p].tapCount;
                }
                next.Add(t);
            }
            foreach (Touch p in previous)
            {
                if (p.phase == TouchPhase.Ended || p.phase == TouchPhase.Canceled) continue;
                if (stillDown.Contains(p.fingerId)) continue;
                Touch t = p;
                t.phase = TouchPhase.Ended;
                t.deltaPosition = Vector2.zero;
                t.deltaTime = dt;
                next.Add(t);
            }
            return next.ToArray();
        }

        static int IndexOfLiveFinger(Touch[] touches, int fingerId)
        {
            for (int i = 0; i < touches.Length; ++i)
            {
                if (touches[i].fingerId != fingerId) continue;
                if (touches[i].phase == TouchPhase.Ended || touches[i].phase == TouchPhase.Canceled) continue;
                return i;
            }
            return -1;
        }

        // Each frame before Update: the OnMouse* messages. The mouse ray from Camera.main (its
        // culling mask less the Ignore Raycast layer, triggers included) picks the object under
        // the mouse. Button 0: OnMouseDown to it on the press, OnMouseDrag to that same object on
        // the frames it stays held, OnMouseUp to it on the release and OnMouseUpAsButton if the
        // release is over it. Hover: OnMouseExit to the old object and OnMouseEnter to the new
        // one when it changes, OnMouseOver every frame to the one under the mouse.
        internal static void DispatchMouseEvents()
        {
            GameObject hit = ObjectUnderMouse();

            if (s_ButtonDown[0])
            {
                s_DownTarget = hit;
                Send(s_DownTarget, "OnMouseDown");
            }
            else if (s_ButtonFrameHeld[0])
            {
                Send(s_DownTarget, "OnMouseDrag");
            }
            if (s_ButtonUp[0])
            {
                GameObject target = s_DownTarget;
                s_DownTarget = null;
                Send(target, "OnMouseUp");
                if (target != null && target == hit) Send(target, "OnMouseUpAsButton");
            }

            if (hit != s_HoverTarget)
            {
                Send(s_HoverTarget, "OnMouseExit");
                s_HoverTarget = hit;
                Send(hit, "OnMouseEnter");
            }
            Send(hit, "OnMouseOver");
        }

        static GameObject ObjectUnderMouse()
        {
            Camera cam = Camera.main;
            if (cam == null) return null;
            Rect pixels = cam.pixelRect;
            Vector3 pos = s_MousePosition;
            if (pos.x < pixels.x || pos.y < pixels.y || pos.x > pixels.x + pixels.width || pos.y > pixels.y + pixels.height)
                return null;
            Ray ray = cam.ScreenPointToRay(pos);
            int mask = cam.cullingMask & ~(1 << Physics.IgnoreRaycastLayer);
            RaycastHit hit;
            if (!Physics.Raycast(ray, out hit, cam.farClipPlane - cam.nearClipPlane, mask)) return null;
            return hit.collider.gameObject;
        }

        static void Send(GameObject target, string message)
        {
            if (target == null) return;
            target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
        }
    }
}
