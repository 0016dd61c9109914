// The example host: does Unity's part for the game's scripts. It builds each scene's objects in code,
// runs the frames as the engine does and turns typed commands into button presses (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the scene that is loaded now: Load clears and refills all four collections, Frame walks
/// scripts and started, Do looks buttons up in clicks, and Screen prints objects.
/// </summary>
public class Host
{
    /// <summary>
    /// Kept in creation order, which is the order Screen prints. Do picks the last match, so a
    /// later button shadows an earlier one of the same name: in scene 0, game5 to game7 are made
    /// twice, and click game5 reaches the locked copy from UnlockLevels while that copy is active
    /// and interactable.
    /// </summary>
    readonly List<GameObject> objects = new List<GameObject>();
    readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// Scripts whose Start has run since the last Load, so each gets Start once per scene, in the
    /// first frame its object is active in the hierarchy.
    /// </summary>
    readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();

    public static void Main()
    {
        var host = new Host();
        Console.Write(host.Screen());
        // Reads until input ends, then writes the saved values to disk.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.Write(host.Do(line));
        }
        PlayerPrefs.Save();
    }

    public Host()
    {
        // One frame runs before the first screen, so the scripts of scene 0 have had Start and one
        // Update.
        Load(0);
        Frame();
    }

    // Runs one command: click NAME, tap or wait SECONDS; returns the screen after it.
    public string Do(string command)
    {
        // The appended empty word makes words[1] exist for a one-word command: a lone "wait"
        // parses "" as no number and gets the help text, and an empty line just prints the screen.
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        if (words[0] == "click")
        {
            // Only a registered button that is active in the hierarchy and interactable can be
            // clicked.
            var button = objects.LastOrDefault(o => o.name == words[1] && clicks.ContainsKey(o) && o.activeInHierarchy && o.GetComponent<Button>().interactable);
            if (button == null)
            {
                return "no button " + words[1] + " to click\n";
            }
            // The click runs outside a frame, as a UI event does, and the frame after it lets the
            // scripts react.
            Run(clicks[button]);
            Frame();
        }
        else if (words[0] == "tap")
        {
            // Frame clears the flag after Update, so a tap is seen by exactly one frame.
            Input.mouseDown = true;
            Frame();
        }
        else if (words[0] == "wait" && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            // Each frame is 0.1 s, so the count is seconds times ten, rounded: wait 1.26 gives
            // 12.6, so 13 frames; zero or negative seconds run none.
            for (int n = (int)Math.Round(seconds * 10); n > 0; n--)
            {
                Frame();
            }
        }
        else if (words[0] != "")
        {
            return "commands: click NAME, tap, wait SECONDS\n";
        }
        return Screen();
    }

    // Start for each script that has become active, then Update for each active one; then a requested scene and its first frame.
    void Frame()
    {
        Time.deltaTime = 0.1f;
        // Filtering a copy keeps the loop valid if the list changes during a call. Start goes
        // first, so a script started here also gets its first Update in this same frame.
        foreach (var script in scripts.ToList().Where(s => !started.Contains(s) && s.gameObject.activeInHierarchy))
        {
            started.Add(script);
            Call(script, "Start");
        }
        foreach (var script in scripts.ToList().Where(s => started.Contains(s) && s.gameObject.activeInHierarchy))
        {
            Call(script, "Update");
        }
        Input.mouseDown = false;
        // A scene requested by a script during this frame is built now. Load sets requested back
        // to -1, and the recursive Frame gives the new scene its first frame; a request made in
        // that frame loads in turn.
        if (SceneManager.requested >= 0)
        {
            Load(SceneManager.requested);
            Frame();
        }
    }

    static void Call(MonoBehaviour script, string name)
    {
        // Start and Update are found by name on the script's own type, public or private, as Unity
        // finds them.
        var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        Run(() => method.Invoke(script, null));
    }

    static void Run(Action action)
    {
        try
        {
            action();
        }
        catch (Exception e)
        {
            // Invoke wraps a script's exception in TargetInvocationException, so the inner one is
            // logged. A direct click action has no wrapper, so e itself is logged. Either way the
            // host logs to standard error and goes on.
            Debug.LogError(e.InnerException ?? e);
        }
    }

    // A line for each object that shows something: its name ([name] for a button), text, sprite, colour, turn and width.
    public string Screen()
    {
        var screen = new StringBuilder("scene " + SceneManager.GetActiveScene().buildIndex + "\n");
        foreach (var o in objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Button button = o.GetComponent<Button>();
            // Objects with neither text nor image, such as the root and the objects that only hold
            // scripts, get no line. Their active children are still printed.
            if (text == null && image == null)
            {
                continue;
            }
            // Brackets mark only buttons that can be clicked now, so a disabled button shows its
            // bare name.
            screen.Append(button != null && button.interactable ? "[" + o.name + "]" : o.name);
            if (text != null)
            {
                screen.Append(" \"" + text.text + "\"");
            }
            if (image != null && image.sprite != null)
            {
                screen.Append(" " + image.sprite.name);
            }
            if (image != null && !image.color.Equals(Color.white))
            {
                Color c = image.color;
                // Other colours are hex with each channel truncated: (0.5, 0.25, 1) gives 127, 63,
                // 255, so #7F3FFF. Alpha is not shown.
                screen.Append(c.Equals(Color.red) ? " red" : c.Equals(Color.cyan) ? " cyan" : string.Format(" #{0:X2}{1:X2}{2:X2}", (int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255)));
            }
            // eulerAngles is wrapped to 0 up to 360, so a turn of -90 prints as 270.
            if (o.transform.eulerAngles.z != 0)
            {
                screen.Append(" turn " + Math.Round(o.transform.eulerAngles.z));
            }
            if (o.transform.localScale.x != 1)
            {
                // A scale of 0.333 prints as 0.33 and 0.5 as 0.5.
                screen.Append(" width " + o.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture));
            }
            screen.Append('\n');
        }
        return screen.ToString();
    }

    // Builds a scene by its build index, with the objects and field values that its scripts use.
    void Load(int index)
    {
        // Clearing all four collections drops the old scene's objects from the screen, from the
        // frames and from clicks.
        SceneManager.active = index;
        SceneManager.requested = -1;
        objects.Clear();
        scripts.Clear();
        started.Clear();
        clicks.Clear();
        GameObject root = Make("scene", null, true);
        GameObject[] levels;
        switch (index)
        {
            case 0:
                var menu = Add<Menu>(root);
                menu.txt = Enumerable.Range(1, 7).Select(g => Label("record" + g, root, "")).ToArray();
                for (int g = 1; g <= 8; g++)
                {
                    // The for variable is shared by every closure, so without this copy every game
                    // button would load scene 9.
                    int game = g;
                    Btn("game" + g, root, () => menu.LoadScene(game));
                }
                Btn("daily", root, menu.DailyChallenge);
                Btn("info", root, menu.Info);
                menu.text = Panel("message", root, "Today's challenge is done: come back tomorrow");
                menu.info = Panel("about", root, "Eight games to train memory, attention and counting");
                var unlock = Add<UnlockLevels>(root);
                // Select's index k (0 to 2) goes to Unlock, while the game number only names the
                // button.
                unlock.btn = new[] { 5, 6, 7 }.Select((g, k) => Btn("game" + g, root, () => unlock.Unlock(k), new Sprite { name = "lock" })).ToArray();
                break;
            case 1:
                // With the well-done panel there are three entries for two levels, so nextlvl is
                // level2 for the first level and welldone for the second.
                levels = Levels(root, 2, true);
                for (int l = 0; l < 2; l++)
                {
                    var s = Add<script1>(levels[l]);
                    s.back = new Sprite { name = "back" };
                    s.sprite = Enumerable.Range(0, 2 + l).Select(f => new Sprite { name = "face" + f }).ToArray();
                    // Card c shows face c / 2, so cards come in pairs: level 1 has faces 0 0 1 1
                    // and level 2 has 0 0 1 1 2 2, with 2 + l faces for 4 + 2l cards.
                    s.A = Enumerable.Range(0, 4 + 2 * l).Select(c => c / 2).ToArray();
                    s.btn = s.A.Select((_, c) => Btn("card" + c, levels[l], () => s.open(c), s.back)).ToArray();
                    s.t = 30;
                    s.panel = levels[l];
                    s.nextlvl = levels[l + 1];
                    Btn("pause", levels[l], s.pauseAct);
                    Hud(s, levels[l], s.ReplayLevel, s.BackToMenu);
                    s.pause = Panel("paused", levels[l], "Paused");
                }
                break;
            case 2:
            case 3:
                levels = Levels(root, 2, false);
                levels[0].SetActive(false); // restart shows the level that the player has reached
                if (index == 2)
                {
                    Add<restart>(root).pnl = levels;
                }
                else
                {
                    Add<restart3>(root).pnl = levels;
                }
                for (int l = 0; l < 2; l++)
                {
                    // dynamic lets one block fill the same-named fields of script2 or script3.
                    // Those members are bound only at run time.
                    dynamic s = index == 2 ? Add<script2>(levels[l]) : (MonoBehaviour)Add<script3>(levels[l]);
                    // Level 1 gets 9 tiles and level 2 gets 16.
                    s.btn = Enumerable.Range(0, 9 + 7 * l).Select(i => Btn("tile" + i, levels[l], () => s.select(i))).ToArray();
                    s.say = 3 + l;
                    s.t = 2;
                    if (index == 3)
                    {
                        s.panel = levels[l];
                    }
                    // A method group cannot be taken from a dynamic value, so Retry and BackToMenu
                    // are wrapped in lambdas. The cast binds the Hud call statically.
                    Hud((MonoBehaviour)s, levels[l], () => s.Retry(), () => s.BackToMenu());
                }
                break;
            case 4:
                levels = Levels(root, 2, true);
                for (int l = 0; l < 2; l++)
                {
                    var s = Add<script4>(levels[l]);
                    s.btn = Enumerable.Range(0, 4 + 2 * l).Select(i => Btn("num" + i, levels[l], () => s.select(i), null, "0")).ToArray();
                    s.t = 10;
                    s.panel = levels[l];
                    s.nextlvl = levels[l + 1];
                    Hud(s, levels[l], s.Retry, s.BackToMenu);
                }
                break;
            case 5:
                levels = Levels(root, 1, false);
                var s5 = Add<script5>(levels[0]);
                s5.btn = Enumerable.Range(0, 6).Select(i => Btn("tile" + i, levels[0], () => s5.select(i), null, "")).ToArray();
                s5.text = Label("target", levels[0], "");
                s5.say = 2;
                s5.time = 10;
                Hud(s5, levels[0], s5.Retry, s5.BackToMenu);
                break;
            case 6:
                levels = Levels(root, 1, false);
                var s6 = Add<script6>(levels[0]);
                // The arrows are panels, not buttons: they are shown but cannot be clicked. The
                // player answers with the four direction buttons below, which pass 0 for up
                // through 3 for left.
                s6.btn = Enumerable.Range(0, 8).Select(i => Panel("arrow" + i, levels[0], null, true)).ToArray();
                s6.time = 5;
                var arrows = new[] { "up", "right", "down", "left" };
                for (int d = 0; d < 4; d++)
                {
                    int direction = d;
                    Btn(arrows[d], levels[0], () => s6.Select(direction));
                }
                Hud(s6, levels[0], s6.Retry, s6.BackToMenu);
                break;
            case 7:
                levels = Levels(root, 1, false);
                var s7 = Add<script7>(levels[0]);
                s7.sahe = new GameObject[0];
                s7.red = new GameObject[0];
                s7.txt = new[] { "first", "second", "result" }.Select(n => Label(n, levels[0], "")).ToArray();
                s7.ilk = s7.toplama = s7.cixma = 10;
                s7.vurma = s7.bolme = 5;
                s7.time = 10;
                var operators = new[] { "plus", "minus", "times", "divide" };
                for (int o = 0; o < 4; o++)
                {
                    int op = o;
                    Btn(operators[o], levels[0], () => s7.Select(op));
                }
                Hud(s7, levels[0], s7.Retry, s7.BackToMenu);
                break;
            case 8:
                // This scene has no level panels and no Hud, so its objects sit directly under the
                // root.
                var s8 = Add<script8>(root);
                s8.btn = Enumerable.Range(0, 5).Select(i => Btn("num" + i, root, () => s8.select(i), null, "0")).ToArray();
                Btn("replay", root, s8.Retry);
                Btn("menu", root, s8.BackToMenu);
                s8.win = Panel("win", root, "You win!");
                break;
        }
    }

    // What each level of games 1 to 7 has beside its tiles: score, timer, buttons (next where the script has one), Ads,
    // and win and lose panels, handed to the script's fields by their names as Unity's inspector does.
    void Hud(MonoBehaviour script, GameObject level, Action replay, Action menu)
    {
        var ads = Add<Ads>(level);
        // Label returns a Text, so only Text fields with one of these names receive it. A
        // GameObject field named score is left as it is.
        Give(script, Label("score", level, ""), "score", "txt", "rekord");
        Give(script, Panel("timer", level, null, true), "timer");
        Give(script, Btn("replay", level, replay), "replay", "retry", "reply");
        Btn("menu", level, menu);
        // Only a public field named next counts. Scripts without one get no next button at all.
        if (script.GetType().GetField("next") != null)
        {
            Give(script, Btn("next", level, ads.NextLevel), "next");
        }
        Give(script, Panel("win", level, "You win! Tap to go on"), "win", "finish");
        var lose = Panel("lose", level, "You lose");
        Give(script, lose, "lose", "lost");
        // The watch button is a child of the lose panel, so it is shown only while that panel is
        // active. It is also given to Ads before the script.
        Give(script, ads.watch = Btn("watch", lose, ads.ShowVideo2x), "watch");
    }

    static void Give(MonoBehaviour script, object value, params string[] fields)
    {
        // Every public field whose name is listed and whose type accepts the value is set. A
        // script with both win and finish fields gets the panel in both.
        foreach (var field in script.GetType().GetFields().Where(f => fields.Contains(f.Name) && f.FieldType.IsInstanceOfType(value)))
        {
            field.SetValue(script, value);
        }
    }

    // The level panels, all hidden but the first, then a "well done" panel after the last.
    GameObject[] Levels(GameObject root, int count, bool done)
    {
        // Only level1 starts active.
        var levels = Enumerable.Range(1, count).Select(l => Panel("level" + l, root, null, l == 1)).ToList();
        if (done)
        {
            levels.Add(Panel("welldone", root, "Well done: every level is played"));
        }
        return levels.ToArray();
    }

    GameObject Make(string name, GameObject parent, bool active)
    {
        var o = new GameObject(name);
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        objects.Add(o);
        return o;
    }

    /// <summary>
    /// Registering the script is what makes Frame call its Start and Update. Text, Image and Button
    /// are added straight to the object and are never called.
    /// </summary>
    T Add<T>(GameObject o) where T : MonoBehaviour, new()
    {
        var script = o.AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    Text Label(string name, GameObject parent, string text)
    {
        // A label has a Text but no Image and is always active.
        var label = Make(name, parent, true).AddComponent<Text>();
        label.text = text;
        return label;
    }

    GameObject Panel(string name, GameObject parent, string text, bool active = false)
    {
        // Panels start hidden unless asked otherwise. Each gets a white Image, so Screen lists it
        // even without text.
        var panel = Make(name, parent, active);
        panel.AddComponent<Image>();
        if (text != null)
        {
            panel.AddComponent<Text>().text = text;
        }
        return panel;
    }

    GameObject Btn(string name, GameObject parent, Action click, Sprite sprite = null, string text = null)
    {
        // A button is an active panel plus a Button, interactable by default. Its image has no
        // sprite unless one is given, and adding a button of the same object again replaces its
        // action in clicks.
        var button = Panel(name, parent, text, true);
        button.AddComponent<Button>();
        button.GetComponent<Image>().sprite = sprite;
        clicks[button] = click;
        return button;
    }
}
