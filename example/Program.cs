/*
 * Runs the game outside Unity for a scene named on the command line: the arguments become a first
 * "scene" command, and each line of standard input is then run as one more command. Commands.Run
 * splits a line into words and hands them to Do, which drives the Engine (frames, input, contacts)
 * or prints its state. It catches any failure as a one-line message and then prints the log lines
 * the command added.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part for one scene, reads commands from standard input, one a
/// line, and prints what the game logs as it runs them.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With no arguments it only prints the scene names and exits.
        if (args.Length == 0)
        {
            Console.WriteLine("usage: SCENE [LEVEL], SCENE one of " + string.Join(", ", Scenes.Names));
            return;
        }
        // The arguments go through the same path as a typed command, so "level 3" builds the level
        // scene at build index 3, and a bad name is reported rather than thrown.
        Commands.Run("scene " + string.Join(" ", args), Console.Out);
        // The loop ends when ReadLine returns null at the end of input.
        for (string line; (line = Console.ReadLine()) != null;)
            Commands.Run(line, Console.Out);
    }
}

public static class Commands
{
    /// <summary>Runs one command, then writes what it shows and the log lines it added, each once with its count.</summary>
    public static void Run(string line, TextWriter output)
    {
        // RemoveEmptyEntries lets words be split by any run of spaces; a blank line gives no words
        // and prints nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        // Building a scene resets the engine, which clears the log, so every line is new. Other
        // commands skip what was logged before: with 5 lines logged and 2 added, Skip(5) leaves
        // the 2.
        int logged = w[0] == "scene" ? 0 : Engine.Log.Count;
        try
        {
            Do(w, output);
        }
        catch (Exception e)
        {
            // A missing word (an index error) or bad number lands here too; the inner exception's
            // message is shown when one wraps the cause.
            output.WriteLine($"cannot run '{line}': {(e.InnerException ?? e).Message}");
        }
        // GroupBy keeps first-appearance order and merges equal lines even when apart: "a", "b",
        // "a" prints "a (x2)" then "b".
        foreach (var same in Engine.Log.Skip(logged).GroupBy(l => l))
            output.WriteLine(same.Key + (same.Count() > 1 ? $" (x{same.Count()})" : ""));
    }

    static void Do(string[] w, TextWriter output)
    {
        switch (w[0])
        {
            case "scene":
                // The level defaults to 1; a level that is not an integer throws and is reported
                // by Run.
                if (!Scenes.Build(w[1], w.Length > 2 ? int.Parse(w[2]) : 1))
                    throw new ArgumentException("unknown scene " + w[1]);
                output.WriteLine($"scene {w[1]}, level {Application.loadedLevel}");
                break;
            case "frames":
                Engine.Frames(int.Parse(w[1]));
                break;
            case "wait":
                Engine.Wait(Number(w[1]));
                break;
            case "click":
                Engine.Click(Number(w[1]), Number(w[2]));
                break;
            case "key":
                // Key names match without regard to case.
                Engine.Press(Enum.Parse<KeyCode>(w[1], true));
                break;
            case "axis":
                Engine.SetAxis(w[1], Number(w[2]));
                break;
            case "touch":
                Engine.Touch(int.Parse(w[1]), Number(w[2]), Number(w[3]));
                break;
            case "lift":
                Engine.Lift(int.Parse(w[1]));
                break;
            case "hit":
                Engine.Collide(Find(w[1]), Find(w[2]));
                break;
            case "trigger":
                Engine.Trigger(Find(w[1]));
                break;
            case "screen":
                foreach (GuiDraw draw in Engine.Draws)
                    output.WriteLine(draw);
                break;
            case "objects":
                foreach (GameObject obj in Engine.Objects)
                    output.WriteLine($"{obj.name} {obj.tag} at {obj.transform.position} turned {obj.transform.eulerAngles}" + (obj.activeSelf ? "" : " inactive"));
                break;
            case "prefs":
                foreach (var pref in Engine.Prefs)
                    output.WriteLine($"{pref.Key} = {pref.Value}");
                break;
            case "pref":
                // A value that parses as an integer is stored as an int, any other as a string:
                // "pref coins 5" stores the int 5.
                if (int.TryParse(w[2], out int value))
                    PlayerPrefs.SetInt(w[1], value);
                else
                    PlayerPrefs.SetString(w[1], w[2]);
                break;
            case "heli":
                AppLevelData.PlayerHelicopter = int.Parse(w[1]);
                break;
            case "banner":
                (Top(w[1]) ? (Action)startapp.bannertop : startapp.bannerbottom)();
                break;
            case "hidebanner":
                (Top(w[1]) ? (Action)startapp.hidebannertop : startapp.hidebannerbottom)();
                break;
            default:
                throw new ArgumentException("unknown command " + w[0]);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under every locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static bool Top(string position) =>
        position == "top" || (position == "bottom" ? false : throw new ArgumentException("top or bottom, not " + position));

    /// <summary>
    /// With duplicate names, the earliest object in Engine.Objects is chosen.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("unknown object " + name);
}
