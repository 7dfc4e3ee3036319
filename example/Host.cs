// The start: plays Unity's part and no more. It builds each scene the scripts expect when
// SceneManager loads it (Scenes.cs), runs frames with a fixed time step, and turns typed
// commands, one a line, into input. `--news` hands news to the push stand-in.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    static void Main(string[] args)
    {
        Boot(args.Contains("--news"));
        string line;
        // Runs one command per line from standard input until Engine.quit is set or the input
        // ends.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
        // If the input ran out before anything set Engine.quit, the run still ends through
        // Application.Quit.
        if (!Engine.quit) Application.Quit();
    }

    /// <summary>Loads InitScene, which leads to the splash and the menu, and runs its first frame.</summary>
    public static void Boot(bool news = false)
    {
        ObtavelPushService.news = news;
        // Engine.Frame performs the pending load and raises sceneLoaded, so this handler must be
        // attached before that first frame, or InitScene would load with nothing built in it.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        SceneManager.LoadScene("InitScene");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        // Runs of spaces give no empty words, so a blank line returns without running a frame.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "tap":
                Vector3 p = Point(a, 1);
                // Down and up land on separate frames, so a script polling the mouse sees the
                // press in one frame and the release in the next.
                Input.SetMouse(p, true); Engine.Frame();
                Input.SetMouse(p, false); Engine.Frame();
                break;
            case "drag":
                // A start given as "X Y" takes two words, so the end begins at a[3]; a start given
                // as a name takes one, so the end is at a[2]. For example "drag 100 200 ButPlay"
                // moves from (100, 200) to ButPlay's screen point.
                Vector3 from = Point(a, 1), to = Point(a, float.TryParse(a[1], out _) ? 3 : 2);
                Input.SetMouse(from, true); Engine.Frame();
                // Ten held moves, one per frame; at i = 10 the point is exactly the end, where the
                // release then happens.
                for (int i = 1; i <= 10; i++) { Input.SetMouse(Vector3.Lerp(from, to, i / 10f), true); Engine.Frame(); }
                Input.SetMouse(to, false); Engine.Frame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(a[1])); Engine.Frame();
                break;
            case "press":
                // An unknown name prints a notice and sends nothing, but the frame still runs;
                // with no second word the message sent is Action.
                Find(a[1])?.SendMessage(a.Length > 2 ? a[2] : "Action"); Engine.Frame();
                break;
            case "swipe":
                GameObject strip = Find(a[1]);
                if (strip == null) break;
                // The strip gets pointer messages directly rather than mouse input, starting from
                // its own screen point.
                Vector2 at = ScreenPoint(strip);
                strip.SendMessage("OnPointerDown", new PointerEventData { position = at });
                for (int i = 1; i <= 5; i++)
                {
                    Engine.Frame();
                    // a[2] is the upward distance in screen units, covered in five equal parts
                    // with a frame before each: a distance of 100 drags to 20, 40, 60, 80 and 100
                    // above the start.
                    strip.SendMessage("OnDrag", new PointerEventData { position = at + Vector2.up * (float.Parse(a[2]) * i / 5) });
                }
                strip.SendMessage("OnPointerUp", new PointerEventData { position = at + Vector2.up * float.Parse(a[2]) });
                Engine.Frame();
                break;
            case "wait":
                // Engine.Run rounds seconds over the step, so with the default step of 0.02 "wait
                // 1" runs 50 frames.
                Engine.Run(float.Parse(a[1]));
                break;
            case "look":
                foreach (GameObject root in Engine.All.Where(o => o.transform.parent == null).ToList()) Look(root.transform, "");
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Find(string name)
    {
        GameObject go = Engine.Find(name);
        if (go == null) Console.WriteLine("nothing named " + name);
        return go;
    }

    static Vector2 ScreenPoint(GameObject go) => Camera.main.WorldToScreenPoint(go.transform.position);

    /// <summary>The screen point of "NAME" or "X Y" at a[i].</summary>
    static Vector3 Point(string[] a, int i)
    {
        // A number here is taken as X, and the next word must parse as Y or float.Parse throws.
        if (float.TryParse(a[i], out float x)) return new Vector3(x, float.Parse(a[i + 1]), 0);
        GameObject go = Find(a[i]);
        // An unknown name gives (-1, -1), a point off the screen, after Find has printed its
        // notice.
        return go == null ? new Vector3(-1, -1, 0) : ScreenPoint(go);
    }

    static void Look(Transform t, string path)
    {
        // An inactive object hides its whole subtree, so nothing under it is printed.
        if (!t.gameObject.activeInHierarchy) return;
        path += t.name;
        string shown = "";
        if (t.GetComponent<Text>() is Text text) shown += " \"" + text.text + "\"";
        if (t.GetComponent<Image>() is Image image && image.sprite != null) shown += " [" + image.sprite.name + "]";
        // Each line is the slash-joined path and the world position, then any text in quotes and
        // any sprite name in brackets.
        Console.WriteLine(path + " " + t.position + shown);
        foreach (Transform child in t) Look(child, path + "/");
    }
}
