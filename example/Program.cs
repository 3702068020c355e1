// The start: plays the Unity player's part, as README.md tells.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input, one per line; each accepted command is followed by advancing
/// simulated time and printing every object.
/// </summary>
public static class Program
{
    /// <summary>
    /// Number of level scenes; they take build indices 1 to Levels, after the menu at index 0.
    /// </summary>
    public const int Levels = 10;
    /// <summary>
    /// Seconds per simulated frame; Wait turns any duration into a whole number of steps of this
    /// length.
    /// </summary>
    public const float Frame = 0.02f;

    public static void Main()
    {
        Start();
        Print();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Every accepted command advances one frame unless it is a wait with a parsable
            // number.
            float seconds = Frame;
            // Matches the first word and the word count together, so a known verb with the wrong
            // number of words falls to default; "wait 0.1" passes 0.1 to Wait, which is five
            // frames.
            switch ((w.FirstOrDefault(), w.Length))
            {
                case ("click", 2): Click(w[1]); break;
                case ("send", 4): GameObject.Find(w[1])?.SendMessage(w[2], w[3]); break;
                // Searches Engine.Objects directly, since GameObject.Find would miss the inactive
                // objects this command is meant for.
                case ("enable", 2): Engine.Objects.FirstOrDefault(g => g.name == w[1])?.SetActive(true); break;
                case ("wait", 2) when float.TryParse(w[1], out seconds): break;
                // continue skips Wait and Print, so an unrecognised line does not advance time.
                default: Console.WriteLine("unknown line: " + line); continue;
            }
            Wait(seconds);
            Print();
        }
    }

    public static void Start()
    {
        // Index 0 is the menu, then Level1 to Level10, which all share BuildLevel and so get
        // identical content.
        SceneManager.BuildOrder = [("MainMenu", BuildMenu), .. Enumerable.Range(1, Levels).Select(i => ("Level" + i, (Action)BuildLevel))];
        SceneManager.LoadScene(0);
        // One frame lets the new scene's scripts run Awake, OnEnable and Start before anything is
        // printed or clicked.
        Wait(Frame);
    }

    public static void Wait(float seconds)
    {
        // Rounds to the nearest frame count: 0.5 s gives 25 steps, 0.52 s gives 26, and anything
        // under half a frame gives none.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
    }

    public static void Click(string name)
    {
        var button = GameObject.Find(name)?.GetComponent<Button>();
        // Find sees only active objects, so a hidden, missing or non-interactable button is
        // reported and not clicked.
        if (button?.interactable != true) Console.WriteLine($"click {name}: no such button on screen");
        else
        {
            // Selection is set before the handler runs, because the shared handlers get no
            // argument telling which button fired.
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            button.onClick();
        }
    }

    static GameObject Add(string name, Transform parent, params Type[] types)
    {
        var g = new GameObject(name, types);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Each space-separated name in materials becomes one blank Standard material, so "Stone Moss"
    /// gives two.
    /// </summary>
    static GameObject Mesh(string name, Transform parent, string materials, params Type[] types)
    {
        var g = Add(name, parent, types.Append(typeof(MeshRenderer)).ToArray());
        g.GetComponent<MeshRenderer>().materials = materials.Split(' ').Select(Blank).ToArray();
        return g;
    }

    static T Add<T>(string name, Transform parent = null) => Add(name, parent, typeof(T)).GetComponent<T>();
    /// <summary>
    /// Every material gets its own Shader instance, so no two materials share a shader reference.
    /// </summary>
    static Material Blank(string name) => new() { name = name, shader = new() { name = "Standard" } };

    static void BuildMenu()
    {
        Add<EventSystem>("EventSystem");
        var menu = Add<MainMenu>("MainMenu");
        menu.Menu = Add<RectTransform>("Menu", menu.transform);
        menu.LevelSelection = Add<RectTransform>("LevelSelection", menu.transform);
        menu.LevelParent = Add("LevelParent", menu.LevelSelection);
        for (int i = 1; i <= Levels; i++)
        {
            var level = Add<Button>("Level" + i, menu.LevelParent.transform);
            (level.interactable, level.onClick) = (false, menu.LevelPlay);
            // Label must be added before Lock, because the tests reach them as child 0 and child
            // 1.
            Add<Text>("Label", level.transform);
            Add("Lock", level.transform);
        }
        Add("UnlockPanel", menu.transform).SetActive(false);
        Add<Button>("Play", menu.Menu).onClick = menu.PlayButton;
        Add<Button>("Privacy", menu.Menu).onClick = menu.Privacy;
        Add<Button>("Back", menu.LevelSelection).onClick = menu.BackButton;
        Add<Admanager>("Admanager");
    }

    static void BuildLevel()
    {
        Add<EventSystem>("EventSystem");
        Add("JumpPanel", Add("InGameUI", null).transform).SetActive(false);
        Add<Text>("Boss");
        Add<GameManager>("GameManager").TochangeShader = new() { name = "Fade" };
        var tiles = Add<ApplyMaterial>("Tiles");
        (tiles.Mats, tiles.Isrot, tiles.scale, tiles.r) = (new[] { Blank("Light"), Blank("Dark") }, true, true, new(0, 5, 0));
        for (int i = 0; i < 5; i++) Mesh("Tile" + i, tiles.transform, "Plain");
        var swing = Add<TrignometricRotation>("Swing");
        (swing.transform.localEulerAngles, swing.AngleLimit, swing.RotationFrequency) = (new(0, 0, 20), new(10, 0, 30), new(1, 0, 2));
        // Built inactive, so its scripts are left out of every frame until something enables it.
        Mesh("Obstacle", Add("Obstacles", null).transform, "Stone Moss", typeof(Collider), typeof(ObstacleDestroy)).SetActive(false);
        var treasure = Add<TreasureEffect>("Treasure");
        treasure.meshesh = [Mesh("Chest", treasure.transform, "Gold"), Mesh("Lid", treasure.transform, "Gold")];
        treasure.gameObject.SetActive(false);
        Add<Admanager>("Admanager");
    }

    public static void Print()
    {
        // Only keys Level0 to Level99 are checked; any other key set to 1 is not shown.
        var keys = Enumerable.Range(0, 100).Where(i => PlayerPrefs.GetInt("Level" + i) == 1);
        Console.WriteLine($"{SceneManager.GetActiveScene()}; Level keys at 1: {string.Join(" ", keys)}");
        foreach (var g in Engine.Objects)
        {
            var t = g.transform;
            Console.WriteLine($"  {Path(t)} {(g.activeInHierarchy ? "active" : "hidden")} position {V(t.localPosition)} rotation {V(t.localEulerAngles)} scale {V(t.localScale)}"
                + (g.GetComponent<Text>() is { } text ? $" text \"{text.text?.Replace("\n", "\\n")}\"" : "")
                + (g.GetComponent<Button>() is { } button ? $" interactable {button.interactable}" : "")
                + string.Concat(g.GetComponent<MeshRenderer>()?.materials.Select(m => $" {m.name} ({m.shader.name}, alpha {m.color.a:F2})") ?? [])
                + (g.GetComponent<Collider>() is { } collider ? $" collider {(collider.enabled ? "on" : "off")}" : ""));
        }
    }

    static string Path(Transform t) => (t.parent == null ? "" : Path(t.parent) + "/") + t.name;
    static string V(Vector3 v) => $"({v.x:F2}, {v.y:F2}, {v.z:F2})";
}
