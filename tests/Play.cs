using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as `dotnet run --project host` does, with the saved values given, and plays typed commands.
public static class Play
{
    /// <summary>
    /// Tests run one at a time because they share this console capture and the game's static state.
    /// </summary>
    static StringWriter output = new StringWriter();
    static int seen;

    public static void Start(string prefs = "")
    {
        // Prefs are given space-separated but stored one per line.
        File.WriteAllText("PlayerPrefs.txt", prefs.Replace(' ', '\n'));
        output.GetStringBuilder().Clear();
        // Clearing the capture and the read position makes Do return only this game's output.
        seen = 0;
        Console.SetOut(output);
        Game.Start();
    }

    public static void Menu(string prefs = "")
    {
        Start(prefs);
        Do("click SkipIntro", "wait 0.1");
    }

    public static void Level(string prefs = "")
    {
        Menu(prefs);
        Do("click Start", "wait 0.1");
    }

    // Runs the commands and returns what was printed since the last call.
    public static string Do(params string[] commands)
    {
        foreach (string command in commands) Game.Run(command);
        // Only the text past seen is new since the last call.
        string printed = output.ToString().Substring(seen);
        seen += printed.Length;
        return printed;
    }

    public static GameObject Find(string name) => Engine.Find(name);
    public static GameObject[] All(string name) => Engine.Scene(false).Where(go => go.name == name).ToArray();
    public static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
    public static string Text(string name) => Find(name).GetComponentInChildren<Text>().text;
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
