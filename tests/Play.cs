using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays commands from the start, as a player types them into the example.</summary>
public static class Play
{
    /// <summary>A fresh start at the menus (quiet log), then the given commands; returns their output.</summary>
    public static string From(params string[] commands)
    {
        Debug.Echo = false;
        Program.Start();
        return Then(commands);
    }

    public static string Then(params string[] commands) { return string.Join("\n", commands.Select(Program.Run)); }

    public static GameObject Find(string path) { return Program.Find(path); }
    public static T Get<T>(string path) { return Program.Find(path).GetComponent<T>(); }
}
