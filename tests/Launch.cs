using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One launch of the player, as a user starts it: a fresh process's static state, the saved
/// profile in its own file (the same file again for a restart), the menu loaded.
/// </summary>
public class Launch
{
    public readonly string prefs;
    private readonly StringWriter output = new StringWriter();

    public Launch(string prefs = null)
    {
        Engine.Reset(TextWriter.Null);
        typeof(MApplication).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        this.prefs = prefs ?? Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS", this.prefs);
        Player.Start(output);
    }

    /// <summary>Runs the commands and returns what they printed; no script may throw.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Player.Execute(command);
        string printed = output.ToString().Substring(start);
        Assert.DoesNotContain("Exception", printed);
        return printed;
    }

    /// <summary>The line that show prints for the object, or null.</summary>
    public string Shown(string name)
    {
        foreach (string line in Run("show").Split('\n'))
            if (line.StartsWith(name + " ")) return line.Trim();
        return null;
    }

    public static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
