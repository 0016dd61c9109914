/*
 * Plays games 4 to 8 by reading the numbers, tiles and arrows off the screen and choosing the move
 * that should win or lose. Games 5 to 7 are opened with two clicks: the first plays the unlocking
 * ad, which Play's constructor sets to finish, and the second opens the game. Tests of a loss
 * replay until the board offers the case they need.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Games4To8Tests : Play
{
    // Taps the numbers of game 4 or 8 from 1 up.
    void TapInOrder()
    {
        // The names are sorted by their shown numbers before the first click, because each click
        // changes the screen that Number reads.
        foreach (var button in Names("num", "").OrderBy(n => Number(n)).ToArray())
        {
            Do("click " + button);
        }
    }

    // The arrows of game 6 that point up, right, down and left.
    int[] Arrows() => new[] { " turn 90", "", " turn 270", " turn 180" }.Select(turn => Names("arrow", "").Count(a => Line(a).EndsWith(turn) && (turn != "" || !Line(a).Contains("turn")))).ToArray();

    [Fact]
    public void Game4TapsTheNumbersInOrder()
    {
        Start("click game4");
        TapInOrder();
        Assert.True(Shown("win"));
        Do("tap", "tap", "wait 0.1");
        Assert.Equal("Score 1", Text("score"));
        // The next board has 6 numbers.
        Assert.Equal(6, Names("num", "").Length);
        Do("click menu");
        Assert.Equal("Record: 2", Text("record4"));
    }

    [Fact]
    public void Game4SWrongNumberLoses()
    {
        Start("click game4");
        // The quoted text picks the button that shows 2, which is clicked before 1.
        Do("click " + Names("num", "\"2\"")[0]);
        Assert.True(Shown("lose"));
    }

    [Fact]
    public void Game5MakesTheSum()
    {
        Start("click game5", "click game5");
        var tiles = Names("tile", "");
        // Finds the first pair of different tiles whose numbers add up to the target. The name
        // comparison skips a tile paired with itself and each reversed pair. Tiles showing 3, 5
        // and 7 with a target of 10 give the 3 and the 7.
        var pair = tiles.SelectMany(a => tiles.Where(b => string.Compare(a, b) < 0 && Number(a) + Number(b) == Number("target")).Select(b => new[] { a, b })).First();
        Do("click " + pair[0], "click " + pair[1]);
        Assert.True(Shown("win"));
        Do("tap");
        Assert.Equal("Score 1", Text("score"));
        // The saved time is 0.3 after a win, and it is back to 0 once the menu is open.
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("time"));
        Do("click menu");
        Assert.Equal("Record: 2", Text("record5"));
        Assert.Equal(0, PlayerPrefs.GetFloat("time"));
    }

    [Fact]
    public void Game5LosesPastTheSum()
    {
        Start("click game5", "click game5");
        while (!Shown("lose"))
        {
            int sum = 0, target = Number("target");
            // Where is evaluated lazily, so each tile is tested against the running sum: the
            // largest go first, and any tile that would reach the target exactly is skipped. With
            // a target of 10 and tiles 6, 4 and 3, it clicks 6, skips 4 because 6+4=10, then
            // clicks 3.
            foreach (var tile in Names("tile", "").OrderByDescending(t => Number(t)).Where(t => sum + Number(t) != target))
            {
                sum += Number(tile);
                Do("click " + tile);
            }
            // A board that ends without a loss is replayed.
            Do(Shown("lose") ? "" : "click replay");
        }
        Assert.False(Shown("win"));
    }

    [Fact]
    public void Game6WinsWhereMostArrowsPoint()
    {
        Start("click game6", "click game6");
        int[] arrows = Arrows();
        // Each arrow counts in exactly one direction, eight in all.
        Assert.Equal(8, arrows.Sum());
        // Clicks the direction with the highest count, taking the first on a tie: counts of
        // [3,2,2,1] click up.
        Do("click " + new[] { "up", "right", "down", "left" }[System.Array.IndexOf(arrows, arrows.Max())]);
        Assert.True(Shown("win"));
        Do("tap");
        Assert.Equal("Score: 1", Text("score"));
        Do("click menu");
        Assert.Equal("Record: 2", Text("record6"));
    }

    [Theory]
    [InlineData("down", 2)]
    [InlineData("left", 3)]
    public void Game6RefusesDownAndLeftWhenMostArrowsPointUp(string button, int direction)
    {
        Start("click game6", "click game6");
        // Replays until up strictly outnumbers every other direction and the tested direction (2
        // for down, 3 for left) ties the highest of the other three. With direction 2, counts of
        // [4,1,3,0] end the loop and down is clicked.
        for (int[] arrows = Arrows(); !(arrows[0] > arrows.Skip(1).Max() && arrows[direction] == arrows.Skip(1).Max()); arrows = Arrows())
        {
            Do("click replay");
        }
        Do("click " + button);
        Assert.True(Shown("lose"));
    }

    [Fact]
    public void Game7PicksTheOperator()
    {
        Start("click game7", "click game7");
        int first = Number("first"), second = Number("second"), result = Number("result");
        // The operators are tried in the order plus, minus, times, then divide, so 2 and 2 giving
        // 4 clicks plus.
        Do("click " + (first + second == result ? "plus" : first - second == result ? "minus" : first * second == result ? "times" : "divide"));
        Assert.True(Shown("win"));
        Do("tap");
        Assert.Equal("Score: 1", Text("score"));
        // The saved time is 5 after this win.
        Assert.Equal(5, PlayerPrefs.GetInt("time"));
        Do("click menu");
        Assert.Equal("Record: 2", Text("record7"));
    }

    [Fact]
    public void Game7DivisionByZeroLoses()
    {
        Start("click game7", "click game7");
        // Replays until the second operand is 0.
        while (Number("second") != 0)
        {
            Do("click replay");
        }
        Do("click divide");
        Assert.True(Shown("lose"));
    }

    [Fact]
    public void Game8TapsTheNumbersWithNoClock()
    {
        // Sixty seconds pass without a loss, since game 8 has no clock.
        Start("click game8", "wait 60");
        TapInOrder();
        Assert.True(Shown("win"));
        Do("click replay");
        Assert.False(Shown("win"));
        // After a replay the win is gone and the board has 5 numbers.
        Assert.Equal(5, Names("num", "").Length);
        Do("click menu");
        Assert.StartsWith("scene 0", screen);
    }
}
