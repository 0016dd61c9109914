/*
 * Drives games 1 to 3 and the ad second chance through the Play helpers, which send commands to
 * the host and read back the printed screen. Small helpers turn the screen into moves: they learn
 * the card faces, take the red tiles' names before they whiten, and find a tile that is not red.
 * Each test starts at the menu, plays, then checks screen lines and saved PlayerPrefs values.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class Games1To3Tests : Play
{
    // Turns every card once to learn the faces, then opens each pair that is still face down.
    void FindThePairs(int cards)
    {
        var faces = new string[cards];
        for (int i = 0; i < cards; i++)
        {
            Do("click card" + i, "wait 0.5");
            // The face is the second space-separated word of the card's line, read while the card
            // is turned up.
            faces[i] = Line("card" + i).Split(' ')[1];
            // After each odd index, the second card of a turn, another 1.5 s passes before the
            // next card is clicked.
            Do(i % 2 == 1 ? "wait 1.5" : "");
        }
        // Grouping the indices by face gives each pair, and a group whose first card still reads
        // back was not matched during the scan. Faces A,B,A,B give groups {0,2} and {1,3}, and
        // both are clicked again; faces A,A,B,B were matched during the scan and are skipped here.
        foreach (var pair in Enumerable.Range(0, cards).GroupBy(i => faces[i]).Where(p => Line("card" + p.First()).Contains("back")))
        {
            Do("click card" + pair.First(), "wait 1", "click card" + pair.Last(), "wait 1");
        }
    }

    /// <summary>
    /// Parses the line's last word with the invariant culture, so a value like 0.95 reads the same
    /// under any locale.
    /// </summary>
    double Width(string name) => double.Parse(Line(name).Split(' ').Last(), CultureInfo.InvariantCulture);

    // Picks the tiles that show red, once they have turned white (and the board has stopped turning).
    void PickTheRedTiles()
    {
        // The names are taken while the tiles still show red, before the wait that turns them
        // white.
        var red = Names("tile", " red");
        Do("wait 5");
        Do(red.Select(t => "click " + t).ToArray());
    }

    /// <summary>
    /// First throws if every tile shown is red.
    /// </summary>
    string WrongTile() => Names("tile", "").Except(Names("tile", " red")).First();

    [Fact]
    public void Game1FindsEveryPairThenOpensTheNextLevel()
    {
        Start("click game1");
        FindThePairs(4);
        Assert.True(Shown("win"));
        Do("tap", "wait 0.1");
        Assert.Equal("Level: 2", Text("score"));
        Assert.True(Shown("card5"));
        Do("click pause", "wait 2");
        string timer = Line("timer");
        // The timer line after two more paused seconds must match the one read before them.
        Assert.Equal(timer, Do("wait 2").Split('\n').First(l => l.StartsWith("timer")));
        // Unpaused, 31 s is enough for the clock to run out.
        Do("click pause", "wait 31");
        Assert.True(Shown("lose"));
        Do("click menu");
        Assert.Equal("Record: 2", Text("record1"));
        Assert.Equal(0, PlayerPrefs.GetInt("level1"));
    }

    [Fact]
    public void Game2WinsByPickingTheRedTiles()
    {
        Start("click game2");
        PickTheRedTiles();
        Assert.True(Shown("win"));
        Do("tap");
        Assert.Equal("Score 1", Text("score"));
        Assert.False(Shown("win"));
        Do("click menu");
        Assert.Equal("Record: 2", Text("record2"));
    }

    [Fact]
    public void Game2SWrongPickLoses()
    {
        Start("click game2");
        string wrong = WrongTile();
        Do("wait 3", "click " + wrong);
        Assert.True(Shown("lose"));
        // After the loss, the clicked tile's line carries red.
        Assert.Contains(" red", Line(wrong));
    }

    [Fact]
    public void Game2OpensTheLargerBoardOnTheThirdWin()
    {
        Start("click game2");
        for (int win = 1; win <= 3; win++)
        {
            // None of the first three boards has a tile9, and after the third win a tile15 is
            // shown.
            Assert.False(Shown("tile9"));
            PickTheRedTiles();
            Do("tap");
        }
        Assert.True(Shown("tile15"));
    }

    [Fact]
    public void ARecordIsOnlyRaised()
    {
        Start("click game3");
        PickTheRedTiles();
        Do("tap", "click replay");
        Assert.Equal(2, PlayerPrefs.GetInt("levelmax2"));
        // The first replay came after the best level of 2 was saved, and a second replay must not
        // lower the record the menu shows.
        Do("click replay", "click menu");
        Assert.Equal("Record: 2", Text("record3"));
    }

    [Fact]
    public void Game3TurnsTheBoardBeforeATileCanBePicked()
    {
        Start("click game3");
        var red = Names("tile", " red");
        // At 2.5 s the board is still turning, so this click must leave no tile cyan.
        Do("wait 2.5", "click " + red[0]);
        Assert.DoesNotContain("cyan", screen);
        Do("wait 2.5");
        // By 5 s the level1 object's last word is a quarter-turn angle, never 0.
        Assert.Contains(Line("level1").Split(' ').Last(), new[] { "90", "180", "270" });
        Do(red.Select(t => "click " + t).ToArray());
        Assert.True(Shown("win"));
    }

    [Fact]
    public void AWatchedAdGivesASecondChance()
    {
        Start("click game1", "wait 31");
        Advertisement.ready = false;
        Do("click watch");
        // With no ad ready, the watch button stays on screen.
        Assert.Contains("[watch]", screen);
        Advertisement.ready = true;
        Advertisement.result = ShowResult.Skipped;
        Do("click watch");
        Assert.True(Shown("lose"));
        // A skipped ad keeps both the loss and the button.
        Assert.Contains("[watch]", screen);
        Advertisement.result = ShowResult.Finished;
        Do("click watch");
        Assert.False(Shown("lose"));
        // A finished ad clears the loss, and the timer's width comes back above 0.9.
        Assert.True(Width("timer") > 0.9);

        Do("click menu", "click game2");
        PickTheRedTiles();
        Do("tap");
        // A wrong pick after one win, then the watch button, and the score of 1 survives.
        Do("wait 3", "click " + WrongTile(), "click watch");
        Assert.Equal("Score 1", Text("score"));
        Do("wait 3", "click " + WrongTile());
        Assert.True(Shown("lose"));
        // The second loss in that game offers no watch button.
        Assert.False(Shown("watch"));

        // Game 4 runs out within 11 s, and the ad brings its timer back the same way.
        Do("click menu", "click game4", "wait 11", "click watch");
        Assert.False(Shown("lose"));
        Assert.True(Width("timer") > 0.9);
    }
}
