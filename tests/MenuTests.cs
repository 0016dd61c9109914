/*
 * Tests the menu's records, daily challenge, info panel and ad unlocks, mostly through the Play
 * helpers. One test instead starts the example program twice as a separate process in a temporary
 * folder, to check that a record is still read back on the second start. The daily-challenge tests
 * set PlayerPrefs keys directly before starting.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Play
{
    // Runs the example program in a folder of its own, as `dotnet run --project example` does, and returns what it printed.
    static string Run(string folder, string input)
    {
        // Example.dll is started from the test's output folder, with the given folder as its
        // working directory and all three streams redirected.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll")) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        using var program = Process.Start(start);
        program.StandardInput.Write(input);
        // Closing standard input ends the program's list of commands.
        program.StandardInput.Close();
        // Standard error is read asynchronously and dropped, so the child can't block on a full
        // error pipe while standard output is read to the end, which happens before the wait for
        // exit.
        program.ErrorDataReceived += (_, _) => { };
        program.BeginErrorReadLine();
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        return output;
    }

    [Fact]
    public void RecordsShowAndLastToTheNextStart()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        screen = Run(folder, "click game4\nclick menu\n");
        // Keeps only the output from the last scene header on, which is the screen printed after
        // click menu.
        screen = screen.Substring(screen.LastIndexOf("scene"));
        Assert.Equal("Record: 1", Text("record4"));
        // A second run in the same folder, with no commands, must still show the record from the
        // first run.
        screen = Run(folder, "");
        Assert.Equal("Record: 1", Text("record4"));
        // Game 1 was never played, so its record is 0.
        Assert.Equal("Record: 0", Text("record1"));
        Directory.Delete(folder, true);
    }

    [Fact]
    public void AGameButtonOpensTheGameWithDailyOff()
    {
        Start("click game2");
        Assert.StartsWith("scene 2", screen);
        Assert.True(Shown("replay"));
        Assert.False(Shown("next"));
        // Console.Error is swapped for a StringWriter during the two clicks and put back before
        // the asserts, and the interstitial's log text is expected in it.
        var error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        Do("click menu", "click game8");
        Console.SetError(error);
        Assert.StartsWith("scene 8", screen);
        Assert.Contains("An ad was shown", log.ToString());
    }

    [Fact]
    public void TheDailyChallengeGoesFromGameToGame()
    {
        Start("click daily");
        Assert.StartsWith("scene 1", screen);
        Assert.True(Shown("next"));
        Assert.False(Shown("replay"));
        Do("click next");
        Assert.StartsWith("scene 2", screen);
        // Next raises the saved mission to 2, and the daily game leaves level1 at 0.
        Assert.Equal(2, PlayerPrefs.GetInt("dailymission"));
        Assert.Equal(0, PlayerPrefs.GetInt("level1"));
        Do("click menu", "click daily");
        // Back at the menu, daily opens scene 3.
        Assert.StartsWith("scene 3", screen);
    }

    [Fact]
    public void AFinishedChallengeShowsTheMessage()
    {
        PlayerPrefs.SetInt("dailymission", 7);
        Start("click daily", "click menu");
        // Leaving a daily game through the menu raises the mission from 7 to 8.
        Assert.Equal(8, PlayerPrefs.GetInt("dailymission"));
        Do("click daily");
        Assert.StartsWith("scene 0", screen);
        // At 8, daily stays on the menu and shows the message.
        Assert.True(Shown("message"));
    }

    [Fact]
    public void TheMissionGoesBackToGameOneOnlyAfterAFullDay()
    {
        PlayerPrefs.SetInt("dailymission", 4);
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddHours(-23)));
        Start();
        // With the saved play date 23 hours back the mission is kept; at 25 hours, daily starts
        // again from scene 1.
        Assert.Equal(4, PlayerPrefs.GetInt("dailymission"));
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddHours(-25)));
        Start("click daily");
        Assert.StartsWith("scene 1", screen);
    }

    [Fact]
    public void InfoShowsAndHidesItsPanel()
    {
        Assert.Contains("about", Start("click info"));
        Assert.DoesNotContain("about", Do("click info"));
    }

    [Fact]
    public void AWatchedAdUnlocksAGameForGood()
    {
        Start("click game6");
        // The first click plays the ad, which is set to finish, and it unlocks game 6 alone.
        Assert.DoesNotContain("game6] lock", screen);
        Assert.Contains("game7] lock", screen);
        Do("click game6");
        Assert.StartsWith("scene 6", screen);
        Do("click menu");
        Assert.DoesNotContain("game6] lock", screen);
        Assert.Equal("1/", PlayerPrefs.GetString("unlock"));
    }

    [Fact]
    public void ASkippedAdUnlocksNothing()
    {
        // A skipped ad leaves game 5 locked even after two clicks.
        Advertisement.result = ShowResult.Skipped;
        Start("click game5", "click game5");
        Assert.StartsWith("scene 0", screen);
        Assert.Contains("[game5] lock", screen);
    }
}
