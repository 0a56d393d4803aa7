/*
 * Rebuilds one of six named scenes in code: it resets the engine to a 1000 by 500 screen, sets the
 * build index and then creates the scene's objects. Make places a named object with an optional
 * tag, box collider and audio source, and Add attaches a script and fills its empty asset fields
 * with named blanks. The scene builders then wire the scripts' object and transform fields to
 * further Make'd objects, so the scripts find their references when their first frame runs.
 */
using System;
using System.Reflection;
using Host;
using UnityEngine;

/// <summary>
/// Builds the game's scenes as their scene files would: objects, their scripts and the references
/// between them, with blank textures, styles and sounds named after the fields that hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Build checks names against this list, and Program prints it as usage.
    /// </summary>
    public static readonly string[] Names = { "video", "intro", "menu", "menunew", "level", "showcase" };

    /// <summary>Empties the engine and builds the named scene at the given build index; false for an unknown name.</summary>
    public static bool Build(string name, int level = 1)
    {
        // The check comes before Reset, so an unknown name leaves the current scene and log
        // untouched.
        if (Array.IndexOf(Names, name) < 0)
            return false;
        Engine.Reset(1000, 500);
        // Set after Reset, so scripts read this index from their first frame.
        Application.loadedLevel = level;
        switch (name)
        {
            case "video":
                Add<skipVedio>(Make("Video", 0, 0, 0));
                break;
            case "intro":
                Intro();
                break;
            case "menu":
                Add<MainMenu>(Make("Menu", 0, 0, 0, sound: true));
                break;
            case "menunew":
                Add<MainMenuNew>(Make("Menu", 0, 0, 0, sound: true));
                break;
            case "level":
                Level();
                break;
            case "showcase":
                // The model gets a collider box, and its AudioSource a clip named "crash"; Add
                // only fills the script's own fields, so this clip is kept.
                GameObject model = Make("Model", 0, 20, 0, box: new Vector3(4, 3, 10), sound: true);
                model.GetComponent<AudioSource>().clip = new AudioClip { name = "crash" };
                model.AddComponent<Animation>();
                Add<playerShowCase>(model);
                Make("Terrain", 0, -1, 0, box: new Vector3(1000, 2, 1000));
                Add<rotateCamerScript>(Make("Camera", 0, 10, -30));
                break;
        }
        return true;
    }

    static void Intro()
    {
        // The helicopter starts at height 50; the four Pos objects are points spread along x and
        // z.
        HelicopterAnim anim = Add<HelicopterAnim>(Make("Helicopter", 0, 50, 0));
        anim.Pos1 = Make("Pos1", 0, 50, 1000);
        anim.Pos2 = Make("Pos2", 1000, 80, 2000);
        anim.Pos3 = Make("Pos3", 2000, 80, 1000);
        anim.Pos4 = Make("Pos4", 3000, 50, 0);
        anim.MainRotor = Make("MainRotor", 0, 53, 0).transform;
        anim.TailRotor = Make("TailRotor", 0, 51, -7).transform;
        // The rocket objects are inactive, so the engine runs none of their scripts and they act
        // as templates.
        anim.RocketPrefabR = Make("RocketR", 0, 0, 0, active: false);
        anim.RocketPrefabL = Make("RocketL", 0, 0, 0, active: false);
        anim.RightWeapon = Make("RightWeapon", 2, 49, 1).transform;
        anim.LeftWeapon = Make("LeftWeapon", -2, 49, 1).transform;
    }

    static void Level()
    {
        // The player is tagged "Player" and has a 4 by 3 by 10 collider box.
        GameObject player = Make("Player", 0, 50, 0, "Player", new Vector3(4, 3, 10));
        Helicopter_Script heli = Add<Helicopter_Script>(player);
        Helicopter_Weapon_Script weapons = Add<Helicopter_Weapon_Script>(player);
        // One inactive explosion object is shared by both rotors.
        GameObject explosion = Make("Explosion", 0, 0, 0, active: false);
        heli.main_Rotor_GameObject = Rotor("MainRotor", 53, 0, player, explosion);
        heli.tail_Rotor_GameObject = Rotor("TailRotor", 51, -7, player, explosion);
        GamePlayGUI hud = Add<GamePlayGUI>(Make("GUI", 0, 0, 0, sound: true));
        hud.HelicopterScript = heli;
        hud.HelicopterWeaponScript = weapons;
        // Target1 and Target2 lie on the z axis at the player's height of 50, and Target3 lies to
        // the side on the ground. Helicopter_Weapon_Script collects all three by their tag when it
        // starts.
        Make("Target1", 0, 50, 60, "Target", new Vector3(6, 6, 6));
        Make("Target2", 0, 50, 120, "Target", new Vector3(6, 6, 6));
        Make("Target3", 40, 0, 150, "Target", new Vector3(6, 6, 6));
        StaticEnemyAI1 turret = Add<StaticEnemyAI1>(Make("Turret", -40, 0, 100, box: new Vector3(4, 4, 4), sound: true));
        turret.model = Make("TurretModel", -40, 2, 100).transform;
        turret.flamePos = Make("Muzzle", -40, 3, 102).transform;
        // Bullets leave from the same muzzle transform as the flame.
        turret.bulletPosition = turret.flamePos;
        turret.flame = Make("Flame", 0, 0, 0, active: false);
        turret.bullet = Make("Bullet", 0, 0, 0, box: new Vector3(1, 1, 1), active: false).transform;
        Make("Ground", 0, -1, 0, box: new Vector3(4000, 2, 4000));
    }

    /// <summary>
    /// Builds a rotor with an 8 by 1 by 1 collider at x 0, links it to the body and the explosion,
    /// and returns its object for the helicopter's rotor field.
    /// </summary>
    static GameObject Rotor(string name, float y, float z, GameObject body, GameObject explosion)
    {
        Rotor_Destruction_Script rotor = Add<Rotor_Destruction_Script>(Make(name, 0, y, z, box: new Vector3(8, 1, 1)));
        rotor.rotor_Name = name;
        rotor.main_Body = body;
        rotor.explosion_Prefab = explosion;
        return rotor.gameObject;
    }

    /// <summary>
    /// By default an object is untagged, active and has neither a collider nor a sound source.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, string tag = "Untagged", Vector3? box = null, bool sound = false, bool active = true)
    {
        GameObject obj = new GameObject(name) { tag = tag, activeSelf = active };
        obj.transform.position = new Vector3(x, y, z);
        if (box is Vector3 size)
            obj.AddComponent<Collider>().size = size;
        if (sound)
            obj.AddComponent<AudioSource>();
        return obj;
    }

    /// <summary>Adds the script with each texture, sound, style and skin it leaves empty set to a blank of the field's name.</summary>
    static T Add<T>(GameObject obj) where T : Component
    {
        T script = obj.AddComponent<T>();
        // Only public instance fields are looked at; static and non-public fields stay as they
        // are.
        foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Any field whose type is a Texture or derives from it gets a Texture2D named after
            // the field.
            object blank = type == typeof(GUIStyle) ? new GUIStyle { name = field.Name }
                : type == typeof(GUISkin) ? new GUISkin { name = field.Name }
                : type == typeof(AudioClip) ? new AudioClip { name = field.Name }
                : typeof(Texture).IsAssignableFrom(type) ? new Texture2D { name = field.Name } : null;
            // Only null fields are filled, so values set by the script's constructor are kept. The
            // scene builders assign their own references after Add, so those references replace
            // any blank.
            if (blank != null && field.GetValue(script) == null)
                field.SetValue(script, blank);
        }
        return script;
    }
}
