/*
 * Runs the game without a screen. Start resets the engine, registers the scene builders by name,
 * loads the menu and steps once. Execute must come after Start: it parses one text command at a
 * time, then presses buttons or moves the pointer over objects found by name, stepping the engine
 * after each input. The two instance fields carry pointer state from one command to the next, so
 * that release can end the press that stick began. show prints the scene name, the enabled texts,
 * the belt star counts, the GUI labels, and the positions of tanks, bases, shots and moving
 * objects.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the game: registers the scenes, loads the menu and plays typed commands
/// (click, tap, stick, release, wait, show, quit) on the loaded scene.
/// </summary>
public class Host
{
    /// <summary>
    /// Maps a stick's name to the screen point where its drag ended. Sticking the same name again
    /// overwrites the entry, and release removes it.
    /// </summary>
    readonly Dictionary<string, Vector2> held = new Dictionary<string, Vector2>();
    /// <summary>
    /// Names the stick whose press is still down; release compares it with the name it is given. A
    /// tap presses and lifts elsewhere, so it clears this.
    /// </summary>
    string pressed;

    /// <summary>Registers the menu (index 0) and the level scene under every level's name and MultiplayerLevel, then loads the menu.</summary>
    public static void Start(string dataPath)
    {
        Engine.Reset();
        Engine.ClearScenes();
        if (dataPath != null)
            Application.persistentDataPath = dataPath;
        // A fixed seed makes Random give the same values from run to run when the commands are the
        // same.
        Random.InitState(1);
        // LoadScene(0) below depends on Menu being registered first.
        Engine.RegisterScene("Menu", Scenes.Menu);
        // Every level's scene name maps to the same builder, Scenes.Level.
        foreach (ZoneBox zone in LevelsContainer.I.Zones)
            foreach (LevelEntity level in zone.Levels)
                Engine.RegisterScene(level.SceneName, Scenes.Level);
        Engine.RegisterScene("MultiplayerLevel", Scenes.Level);
        Engine.LoadScene(0);
        Engine.Step();
    }

    /// <summary>Runs one command line and returns what it prints; null for quit.</summary>
    public string Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces make no difference. rest joins the words
        // again with single spaces, so a name that holds two spaces in a row can never match.
        string[] words = line.Trim().Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return "";
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "quit":
                return null;
            case "wait":
                // words[1] must exist and must parse in the invariant culture; otherwise the
                // exception leaves Execute.
                Engine.Run(Number(words[1]));
                return "";
            case "show":
                return Show();
            case "click":
                // Takes the first active match that has an enabled Button. Invoking onClick
                // directly skips the pointer hit test, so a button covered by another rect still
                // fires.
                Button button = Named(rest).Select(go => go.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
                if (button == null)
                    return "no button " + rest;
                button.onClick.Invoke();
                Engine.Step();
                return "";
            case "tap":
                int k = 0;
                // A trailing integer picks the k-th match. For example, "tap Select 2" gives rest
                // "Select" and k 2, the third active Select. "tap 3" has only two words, so "3"
                // stays the name.
                if (words.Length > 2 && int.TryParse(words[words.Length - 1], out k))
                    rest = string.Join(" ", words.Skip(1).Take(words.Length - 2));
                GameObject target = Named(rest).ElementAtOrDefault(k);
                if (target == null)
                    return "no object " + rest;
                Vector2 point = ScreenPoint(target);
                // A tap ends any press, so a stick held before it must be pressed again on
                // release.
                pressed = null;
                Pointer.Down(point);
                Engine.Step();
                // Down and up each get their own step, so the press and the lift land on separate
                // steps.
                Pointer.Up(point);
                Engine.Step();
                return "";
            case "stick":
                GameObject stick = Named(words[1]).FirstOrDefault();
                if (stick == null)
                    return "no object " + words[1];
                Vector2 centre = ScreenPoint(stick);
                // The offsets are screen pixels: "stick LeftJoystick 50 0" drags to the centre
                // plus (50, 0). words[2] and words[3] must both be present.
                held[words[1]] = centre + new Vector2(Number(words[2]), Number(words[3]));
                pressed = words[1];
                Pointer.Down(centre);
                Engine.Step();
                // The move comes a step after the down, so the press is seen before the drag.
                Pointer.Move(held[words[1]]);
                Engine.Step();
                return "";
            case "release":
                if (!held.TryGetValue(rest, out Vector2 at))
                    return "not held: " + rest;
                held.Remove(rest);
                if (pressed != rest)
                {
                    // The pointer went elsewhere since: press the held point again to let go there.
                    Pointer.Down(at);
                    Pointer.Move(at);
                }
                // The pointer is about to be lifted, so no stick stays pressed.
                pressed = null;
                Pointer.Up(at);
                Engine.Step();
                return "";
        }
        return "unknown command: " + words[0];
    }

    static float Number(string s)
    {
        // The invariant culture makes "0.5" parse the same way under any system culture.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>Active objects of that name (an instantiated copy's name ends in "(Clone)").</summary>
    static IEnumerable<GameObject> Named(string name)
    {
        // Instantiate appends "(Clone)" to a copy's name, so both a placed object and a spawned
        // one match. Results keep the order of Engine.Objects.
        return Engine.Objects.Where(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"));
    }

    /// <summary>The screen point of a UI object's rect centre, or of a world object through Camera.main.</summary>
    static Vector2 ScreenPoint(GameObject go)
    {
        var rt = go.transform as RectTransform;
        // The object needs both a RectTransform and a Canvas above it. The world point is then
        // used as pixels, which matches the canvas that Scenes.Canvas places at (640, 360) with a
        // size of 1280x720.
        if (rt != null && go.GetComponentInParent<Canvas>() != null)
            return rt.TransformPoint(rt.rect.center);
        // Needs a camera tagged MainCamera. The depth component is dropped in the conversion to
        // Vector2.
        return Camera.main.WorldToScreenPoint(go.transform.position);
    }

    static string Show()
    {
        var sb = new StringBuilder("scene: " + Application.loadedLevelName);
        // Taken once as an array, so both passes below see the same objects.
        GameObject[] live = Engine.Objects.Where(go => go.activeInHierarchy).ToArray();
        foreach (GameObject go in live)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
                sb.Append("\n" + go.name + ": " + text.text);
            LevelsBelt belt = go.GetComponent<LevelsBelt>();
            if (belt != null)
                sb.Append("\n" + go.name + ": " + go.GetComponentsInChildren<Image>().Count(star => star.sprite != null && star.sprite.name == belt.Active.name) + " stars");
        }
        foreach (string label in Engine.GuiLabels)
            sb.Append("\ngui: " + label);
        foreach (GameObject go in live)
        {
            Vehicle vehicle = go.GetComponent<Vehicle>();
            EnemyBase enemyBase = go.GetComponent<EnemyBase>();
            bool shot = go.GetComponent<ProjectileBase>() != null;
            // Only vehicles, enemy bases, projectiles and MoveObject holders are listed.
            if (vehicle == null && enemyBase == null && !shot && go.GetComponent<MoveObject>() == null)
                continue;
            Vector3 p = go.transform.position;
            // Base wins over shot, and shot wins over tank; an object with only a MoveObject
            // prints as tank. For example, F1 turns (3.04, 0, -12.5) into (3.0, 0.0, -12.5).
            sb.Append(string.Format(CultureInfo.InvariantCulture, "\n{0} {1} at ({2:F1}, {3:F1}, {4:F1})", enemyBase != null ? "base" : shot ? "shot" : "tank", go.name, p.x, p.y, p.z));
            if (vehicle != null)
                sb.Append(" lives " + vehicle.Lives);
            if (enemyBase != null)
                sb.Append(" hp " + enemyBase.hp);
        }
        return sb.ToString();
    }
}
