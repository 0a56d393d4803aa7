/*
 * Resets the game's static state, runs Host command lines and looks up drawn GUI names, scene
 * objects by name and log lines for the test classes.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's commands on a fresh game: no prefs, the first helicopter, nothing held.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test; statics and
    /// prefs would otherwise carry over, which is also why parallel runs are turned off.
    /// </summary>
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        AppLevelData.PlayerHelicopter = 0;
        Helicopter_Script.moveForward = Helicopter_Script.moveBackward = false;
        Helicopter_Script.main_Rotor_Active = Helicopter_Script.tail_Rotor_Active = true;
        Helicopter_Weapon_Script.fireBullets = Helicopter_Weapon_Script.fireRockets = false;
    }

    protected static string Run(params string[] commands)
    {
        // All the commands write to one writer, so the returned text covers every one of them.
        StringWriter output = new StringWriter();
        foreach (string command in commands)
            Commands.Run(command, output);
        return output.ToString();
    }

    protected static bool Shown(string name) => Engine.Draws.Any(d => d.Name == name);

    protected static GameObject Obj(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    protected static bool Logged(string line) => Engine.Log.Contains(line);
}
