// The host (Unity's part): sets up the scene, starts R, runs frames and passes the player's commands from stdin.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;

public static class Program
{
    static readonly Vector3 centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

    public static void Main(string[] args)
    {
        // --desktop switches Host.platform from its Android default to LinuxPlayer before the
        // scene is built, so code that reads the platform during setup already sees the change.
        if (args.Contains("--desktop"))
            Host.platform = RuntimePlatform.LinuxPlayer;
        // Setup must come first: it calls Host.Reset and builds the objects and prefabs that exist
        // before Start adds the R component to the object named R.
        Scene.Setup();
        Scene.Start();
        string line;
        // Reads commands until input ends or Host.quit turns true; a line of only spaces gives no
        // words and is skipped.
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0)
                continue;
            // Any failing command is printed as an error and the loop goes on to the next line,
            // e.g. "wait" with no seconds throws IndexOutOfRangeException at w[1], and "wait x"
            // throws FormatException.
            try
            {
                if (w[0] == "quit")
                    break;
                string said = Do(w);
                if (said != "")
                    Console.WriteLine(said);
            }
            catch (Exception e)
            {
                // Press calls methods through reflection, which wraps a script's exception in
                // TargetInvocationException; unwrapping it prints the script's own exception type
                // and message.
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
            }
        }
    }

    static string Do(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                // Host.Run turns seconds into ceil(seconds * 60) frames, so "wait 0.5" runs 30
                // frames.
                Host.Run(Num(w[1]));
                return "";
            case "tap":
                // A press frame then a release frame, so scripts see the pointer held for exactly
                // one frame.
                Pointer(centre, true);
                Pointer(centre, false);
                return "";
            // The mouse messages go straight to the named object rather than to whatever is under
            // the pointer: OnMouseDown and OnMouseOver after the press frame, OnMouseUp after the
            // release frame.
            case "click":
                GameObject go = Find(w[1]);
                Pointer(centre, true);
                Host.Send(go, "OnMouseDown");
                Host.Send(go, "OnMouseOver");
                Pointer(centre, false);
                Host.Send(go, "OnMouseUp");
                return "";
            case "drag":
                Vector3 move = new Vector3(Num(w[1]), Num(w[2]), 0);
                Pointer(centre, true);
                // Twenty equal steps, one frame each, with the pointer held; "drag 100 0" moves 5
                // pixels a frame and releases at centre + (100, 0), 22 frames in all.
                for (int i = 1; i <= 20; i++)
                    Pointer(centre + move * (i / 20f), true);
                Pointer(centre + move, false);
                return "";
            case "swipe":
                return Swipe(Find(w[1]), Num(w[2]));
            case "key":
                // Enum.Parse is case-sensitive, so the name must match a KeyCode exactly; the key
                // stays in keysDown for this one frame only, because Host.Frame clears the list at
                // its end.
                Host.keysDown.Add(Enum.Parse<KeyCode>(w[1]));
                Host.Frame();
                return "";
            case "press":
                return Press(w);
            case "look":
                return Look();
        }
        // Unknown commands are not errors: the reply lists the commands and their arguments.
        return "unknown command: " + w[0] + " (wait S, tap, click PATH, drag DX DY, swipe PATH DX, key NAME, press TYPE METHOD [ARG...], look, quit)";
    }

    /// <summary>
    /// Sets the pointer state and runs one frame, so that frame's scripts read the new position and
    /// button state.
    /// </summary>
    static void Pointer(Vector3 pos, bool held)
    {
        Host.mousePosition = pos;
        Host.mouseHeld = held;
        Host.Frame();
    }

    static float Num(string s)
    {
        // Invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string path)
    {
        // A null from Host.Lookup becomes an exception that names the path, so a wrong path fails
        // here with a readable message instead of later.
        GameObject go = Host.Lookup(path);
        if (go == null)
            throw new ArgumentException("no object " + path);
        return go;
    }

    static string Swipe(GameObject go, float dx)
    {
        // Only the object's own MonoBehaviours receive the drag calls, not its children's, and
        // they are called directly rather than through an event system.
        MonoBehaviour[] handlers = go.transform.GetComponents<MonoBehaviour>();
        PointerEventData data = new PointerEventData();
        data.position = centre;
        data.delta = Vector2.zero;
        foreach (IBeginDragHandler h in handlers.OfType<IBeginDragHandler>())
            h.OnBeginDrag(data);
        // Ten drag steps of dx / 10 with a frame after each: "swipe P 200" gives ten OnDrag calls
        // with delta (20, 0), ending at x = centre.x + 200. The same PointerEventData is changed
        // in place and passed to every call.
        for (int i = 0; i < 10; i++)
        {
            data.delta = new Vector2(dx / 10, 0);
            data.position = new Vector2(data.position.x + dx / 10, data.position.y);
            foreach (IDragHandler h in handlers.OfType<IDragHandler>())
                h.OnDrag(data);
            Host.Frame();
        }
        foreach (IEndDragHandler h in handlers.OfType<IEndDragHandler>())
            h.OnEndDrag(data);
        Host.Frame();
        return "";
    }

    // A UI button or slider of the scene: TYPE METHOD [ARG...]; an argument is a number or a PATH whose component
    // the method takes; a number after a PATH whose component has a value (a slider) sets that value first.
    static string Press(string[] w)
    {
        // Type.GetType on an assembly needs the full name, so a type inside a namespace must be
        // given with its namespace.
        Type type = typeof(R).Assembly.GetType(w[1]) ?? throw new ArgumentException("no type " + w[1]);
        // The target is the first matching component found across the roots in order, each with
        // its children; any further instance is never used.
        object target = Host.Roots.SelectMany(g => g.transform.GetComponentsInChildren<MonoBehaviour>())
            .FirstOrDefault(c => type.IsInstanceOfType(c)) ?? throw new ArgumentException("no " + w[1] + " in the scene");
        // Methods are matched by name only; with overloads, the first one GetMethods returns is
        // called, whatever its parameters.
        MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == w[2]) ?? throw new ArgumentException("no method " + w[1] + "." + w[2]);
        ParameterInfo[] ps = method.GetParameters();
        object[] call = new object[ps.Length];
        int n = 0;
        for (int i = 3; i < w.Length; i++)
        {
            // Each word fills the next parameter: a primitive parameter from a number, any other
            // from the first component on the PATH object that fits the parameter's type. A number
            // right after a filled component that has a "value" property sets that property
            // instead, e.g. "press T M P 0.3" passes P's component and sets its value to 0.3. In
            // the filling branches, ps[n - 1] is read after n++, so it names the parameter just
            // filled.
            if (n > 0 && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out float v) && call[n - 1] is Component c && c.GetType().GetProperty("value") != null)
                c.GetType().GetProperty("value").SetValue(c, v);
            else if (n >= ps.Length)
                throw new ArgumentException("too many arguments");
            else if (ps[n].ParameterType.IsPrimitive)
                call[n++] = Convert.ChangeType(Num(w[i]), ps[n - 1].ParameterType, CultureInfo.InvariantCulture);
            else
                call[n++] = Find(w[i]).transform.GetComponents<Component>().FirstOrDefault(ps[n - 1].ParameterType.IsInstanceOfType)
                    ?? throw new ArgumentException(w[i] + " has no " + ps[n - 1].ParameterType.Name);
        }
        // Too few words is an error too, so every parameter gets a value.
        if (n < ps.Length)
            throw new ArgumentException(w[2] + " takes " + ps.Length + " argument(s)");
        method.Invoke(target, call);
        // One frame after the call, so its effects show in the next look.
        Host.Frame();
        return "";
    }

    /// <summary>
    /// Builds one status line from the state that R.get exposes: the current object's name and
    /// rotation, the current palette, the camera's background as hex, and the screens that are
    /// open.
    /// </summary>
    static string Look()
    {
        R r = R.get;
        ObjectBase o = r.objHolder.currentObject;
        Color bg = Camera.main.backgroundColor;
        // "loading" shows only while the overlay is on and okEndLoading is still false; null
        // entries are dropped when the line is joined.
        string[] open =
        {
            r.overlayQuad.enabled && !r.okEndLoading ? "loading" : null,
            r.okEndLoading ? "tap to start" : null,
            o.onFocus ? "focus" : null,
            r.map.isOn ? "map" : null,
            r.uiManager.cadreOpen ? "frames" : null,
            r.uiManager.secretOpen ? "secrets" : null,
            r.uiManager.settingsOpen ? "settings" : null,
        };
        string menus = string.Join(", ", open.Where(s => s != null));
        Vector3 e = o.transform.rotation.eulerAngles;
        // Angles are rounded to whole degrees and colour channels are truncated to 0-255 before
        // hex, so a background of (1, 0.5, 0) prints #ff7f00.
        return string.Format(CultureInfo.InvariantCulture, "look: {0} rotation ({1:0}, {2:0}, {3:0}) | palette {4} background #{5:x2}{6:x2}{7:x2} | {8}",
            o.name, e.x, e.y, e.z, r.paletteManager.currentPalette, (int)(bg.r * 255), (int)(bg.g * 255), (int)(bg.b * 255),
            menus == "" ? "no menu" : menus);
    }
}
