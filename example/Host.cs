using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// What Unity does around the scripts: loads the scenes, runs the frames and passes the player's input on.
public static class Host
{
    /// <summary>
    /// Computed once, when the class is first used. Every tap and swipe starts from this point, and
    /// a swipe moves 600 pixels from it.
    /// </summary>
    static readonly Vector2 centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
    const string Usage = "commands: left right up x back tap swipe DIR drag DX wait N click Type.Method [words] pause resume quit";

    // a fresh engine with build index 0 loaded
    public static string Start()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Step();
        return Report();
    }

    public static string Run(string line)
    {
        // Empty entries are dropped, so extra spaces between words do no harm.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return Report();
        // a command that takes a word, or a number, and lacks it
        if (words.Length < 2 && new[] { "swipe", "drag", "wait", "click" }.Contains(words[0])) return Usage;
        switch (words[0])
        {
            case "left": Key(KeyCode.LeftArrow); break;
            case "right": Key(KeyCode.RightArrow); break;
            case "up": Key(KeyCode.UpArrow); break;
            case "x": Key(KeyCode.X); break;
            case "back":
                Input.keysDown.Add(KeyCode.Escape);
                Engine.Step();
                break;
            case "tap":
                Touch(centre, TouchPhase.Began);
                Touch(centre, TouchPhase.Ended);
                break;
            case "swipe":
                Vector2 end = centre;
                // Any word other than up, down or left swipes right; "swipe foo" ends at centre.x
                // + 600.
                if (words[1] == "up") end.y += 600;
                else if (words[1] == "down") end.y -= 600;
                else if (words[1] == "left") end.x -= 600;
                else end.x += 600;
                Touch(centre, TouchPhase.Began);
                Touch(end, TouchPhase.Moved);
                Touch(end, TouchPhase.Ended);
                break;
            case "drag":
                // Parsed with the invariant culture, so "1.5" reads the same on every machine. The
                // mouse is held for the frame with dx as its horizontal movement.
                if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float dx)) return Usage;
                Input.mouseButton = true;
                Input.mouseX = dx;
                Engine.Step();
                break;
            case "wait":
                // A zero or negative count steps no frame but still reports.
                if (!int.TryParse(words[1], out int frames)) return Usage;
                for (int i = frames; i > 0; i--) Engine.Step();
                break;
            case "click":
                // The click is queued on Engine.clicks and runs inside the step, not at once.
                // Every word after the target is joined back with single spaces as its argument.
                Engine.clicks.Add(() => Click(words[1], string.Join(" ", words.Skip(2))));
                Engine.Step();
                break;
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                Engine.Step();
                break;
            default:
                return Usage;
        }
        return Report();
    }

    static void Key(KeyCode key)
    {
        // A key press is fed in as a key released in that frame.
        Input.keysUp.Add(key);
        Engine.Step();
    }

    static void Touch(Vector2 position, TouchPhase phase)
    {
        Input.touches.Add(new Touch { position = position, phase = phase });
        Engine.Step();
    }

    // a button or an animation event: the public method of the first active component of that type
    static void Click(string target, string words)
    {
        string[] parts = target.Split('.');
        // The name is looked up as a full type name in GameMode's assembly.
        Type type = typeof(GameMode).Assembly.GetType(parts[0]);
        object component = type == null ? null : typeof(UnityEngine.Object).GetMethod("FindObjectOfType").MakeGenericMethod(type).Invoke(null, null);
        // Among methods of that name, prefers the overload whose parameter count is nearest to one
        // when words were given, or to zero when none were. With "click T.M hi", M(string) wins
        // over M().
        MethodInfo method = type?.GetMethods().Where(m => m.Name == parts[1])
            .OrderBy(m => Math.Abs(m.GetParameters().Length - (words.Length > 0 ? 1 : 0))).FirstOrDefault();
        if (component == null || method == null)
        {
            Debug.Log("nothing to click: " + target);
            return;
        }
        // Each parameter receives the same words, converted to its own type.
        object[] args = method.GetParameters().Select(p => Argument(p.ParameterType, words)).ToArray();
        method.Invoke(method.IsStatic ? null : component, args);
    }

    static object Argument(Type type, string words)
    {
        if (type == typeof(Text)) return new Text { text = words };
        if (type == typeof(string)) return words;
        if (type == typeof(bool)) return bool.Parse(words);
        // Any other type goes through Convert.ChangeType with the invariant culture, so "2.5"
        // becomes 2.5 for a float.
        return Convert.ChangeType(words, type, CultureInfo.InvariantCulture);
    }

    // the scene, every active Text's name and value, and the open panels
    public static string Report()
    {
        // Disabled Text components are left out. Each line is indented two spaces as name: value.
        string texts = string.Concat(UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => "  " + t.name + ": " + t.text + "\n"));
        string panels = string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name).Where(n => n.EndsWith("Panel")));
        return "scene: " + SceneManager.GetActiveScene().name + "\n" + texts + "panels: " + panels;
    }
}
