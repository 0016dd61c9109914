using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static (PlayerPrefs, the active scene, the scripts' ads), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the example host, as a player would, from a fresh install.
public abstract class Play
{
    protected Host host;
    protected string screen;

    protected Play()
    {
        // xUnit makes a new instance for each test, so the static state a test left behind is
        // cleared here.
        PlayerPrefs.DeleteAll();
        Advertisement.result = ShowResult.Finished;
        Advertisement.ready = true;
    }

    // Starts the program at the menu, then runs the commands.
    protected string Start(params string[] commands)
    {
        // A new host restarts the program but keeps PlayerPrefs, as a second launch would.
        host = new Host();
        screen = host.Screen();
        return Do(commands);
    }

    protected string Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            screen = host.Do(command);
        }
        return screen;
    }

    // The screen's line for an object ("[name] ..." for a button that can be clicked), or null where it is not shown.
    protected string Line(string name) => screen.Split('\n').LastOrDefault(l => l.Split(' ')[0].Trim('[', ']') == name);

    protected bool Shown(string name) => Line(name) != null;

    /// <summary>
    /// The text between the first pair of quotes; fails if the object is not shown.
    /// </summary>
    protected string Text(string name) => Line(name).Split('"')[1];

    protected int Number(string name) => int.Parse(Text(name));

    /// <summary>
    /// Names in screen order; an empty `with` matches every line with the prefix.
    /// </summary>
    protected string[] Names(string prefix, string with) => screen.Split('\n').Where(l => l.Split(' ')[0].Trim('[', ']').StartsWith(prefix) && l.Contains(with)).Select(l => l.Split(' ')[0].Trim('[', ']')).ToArray();
}
