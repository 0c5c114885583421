using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one player per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new run of the host would and plays it with the host's commands.
/// </summary>
public static class Game
{
    static string prefsFile;

    /// <summary>
    /// A first launch on a phone set to the culture's language, with no saved settings.
    /// </summary>
    public static void Launch(string culture = "en-US", int seed = 1)
    {
        prefsFile = Path.GetTempFileName();
        Relaunch(culture, seed);
    }

    /// <summary>
    /// Starts the game again with the settings saved so far, as a restart of the app would.
    /// </summary>
    public static void Relaunch(string culture = "en-US", int seed = 1)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(culture);
        Engine.echo = false;
        Engine.Reset();
        foreach (Type type in new[] { typeof(TipsManager), typeof(LanguageManager), typeof(ADManager), typeof(IapAdapter), typeof(AnalyAdapter) })
        {
            type.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        GameHost.Launch(prefsFile, seed);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            GameHost.Run(command);
        }
    }

    public static GameObject Find(string path)
    {
        return GameObject.Find(path);
    }

    public static string TextAt(string path)
    {
        return Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Whether the game logged a line holding the fragment since the launch.
    /// </summary>
    public static bool Logged(string fragment)
    {
        return Engine.log.Any(line => line.Contains(fragment));
    }

    /// <summary>
    /// How often the game asked Resources for the path since the launch.
    /// </summary>
    public static int Asked(string path)
    {
        return Resources.requests.Count(request => request == path);
    }

    public static void NoExceptions()
    {
        Assert.Empty(Engine.exceptions);
    }
}
