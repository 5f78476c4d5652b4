// Drives the plug-in as the host does. The patch's state is static, so the start and the frames
// before any limit is saved run once, before every test, and the tests hold in any order.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// Captures every Console line, including the stub's Debug messages, so tests can count what
    /// the plug-in logged.
    /// </summary>
    private static readonly StringWriter Log = new StringWriter();
    private static readonly int TargetWithoutKey;

    /// <summary>
    /// Runs once, before the first test. The second frame's result is kept so the missing-key check
    /// still holds after other tests save a limit.
    /// </summary>
    static MenuTests()
    {
        Console.SetOut(Log);
        typeof(MenuFpsUnlock.Plugin).GetMethod("Awake", Private).Invoke(new MenuFpsUnlock.Plugin(), null);
        // Starting from 30 means a result of -1 shows that the frames changed the target.
        Application.targetFrameRate = 30;
        Frame(1);
        TargetWithoutKey = Frame(1);
    }

    /// <summary>
    /// Uses a new menu object each frame, so everything the tests observe must live in static
    /// state.
    /// </summary>
    private static int Frame(float seconds)
    {
        Time.unscaledTime += seconds;
        typeof(FejdStartup).GetMethod("Update", Private).Invoke(new FejdStartup(), null);
        return Application.targetFrameRate;
    }

    /// <summary>
    /// Split yields one more piece than there are matches, so "x not found y not found" gives 3 - 1
    /// = 2.
    /// </summary>
    private static int Logged(string text) => Log.ToString().Split(text).Length - 1;

    [Fact]
    public void MissingKeyGivesMinusOneAndWarnsOnce()
    {
        Assert.Equal(-1, TargetWithoutKey);
        Assert.Equal(1, Logged("not found"));
    }

    [Fact]
    public void SavedLimitIsReadEveryHalfSecondWhileFocused()
    {
        PlayerPrefs.SetInt("FPSLimit", 60);
        Assert.Equal(60, Frame(1));
        PlayerPrefs.SetInt("FPSLimit", 0);
        // Only 0.375 s after the last read the old 60 stays; another 0.125 s reaches 0.5 s, and
        // the saved 0 gives -1.
        Assert.Equal(60, Frame(0.375f));
        Assert.Equal(-1, Frame(0.125f));
        Application.isFocused = false;
        PlayerPrefs.SetInt("FPSLimit", 30);
        int unfocused = Frame(1);
        Application.isFocused = true;
        Assert.Equal(-1, unfocused);
        Assert.Equal(30, Frame(0));
    }

    [Fact]
    public void VSyncAboveOneIsForcedToOneEachFrameAndLoggedOnce()
    {
        // Counts 2 and 3 should come back as 1 and 0 should stay 0, with only one warning for
        // both.
        foreach (int count in new[] { 2, 3, 0 })
        {
            QualitySettings.vSyncCount = count;
            Frame(0);
            Assert.Equal(Math.Min(count, 1), QualitySettings.vSyncCount);
        }
        Assert.Equal(1, Logged("forcing 1"));
    }
}
