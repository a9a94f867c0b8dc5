using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The one level, built in code as its scene would hold it: MC on the ground at the left, the
/// lever and its platforms, the smashing block, the box trap and the room.
/// </summary>
public static class Level {

    public const string Name = "Level1";

    // Hands the level to the stand-in's SceneManager and loads it.
    public static void Start () {
        SceneManager.scenes[Name] = Build;
        Engine.Load(Name);
    }

    static void Build () {
        Color orange = new Color(1f, 0.5f, 0f, 1f);

        GameObject mc = Place("MC", 0, 1);
        mc.tag = "MC";
        mc.AddComponent<PlayerWalk>();
        mc.AddComponent<PlayerNav>();
        mc.AddComponent<SpriteRenderer>().color = orange;
        // Small enough that the lever's ray, cast from one unit below, passes under it.
        mc.AddComponent<Collider>().size = new Vector3(0.8f, 0.8f, 1);

        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 1, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowPlayer>();

        // The lever stands on its pivot at foot height; its art leans left unturned.
        GameObject pivot = Place("Pivot", 5, 0);
        GameObject lever = Place("Lever", 5, 0.2f);
        lever.AddComponent<SpriteRenderer>().color = orange;
        lever.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 1);
        SwitchFlip flip = lever.AddComponent<SwitchFlip>();
        flip.rotAround = pivot;
        flip.colorFactor = true;
        flip.p1 = Place("P1", 7, -1.95f);
        flip.p2 = Place("P2", 8, -0.95f);
        flip.p3 = Place("P3", 9, 0.05f);
        flip.p4 = Place("P4", 10, 1.05f);

        // Placeholders for the prefabs the traps make.
        GameObject smear = new GameObject("Smear");
        GameObject boneSound = new GameObject("BoneSound");

        GameObject block = Place("Block", 12, 4);
        TrapSmashDown smash = block.AddComponent<TrapSmashDown>();
        smash.upSpeed = 0.1f;
        smash.downSpeed = 0.2f;
        smash.shouldPause = true;
        block.AddComponent<Collider>().isTrigger = true;
        TrapKillMC kill = block.AddComponent<TrapKillMC>();
        kill.smear = smear;
        kill.boneSound = boneSound;

        GameObject box = Place("BoxTrap", 16, 1);
        box.AddComponent<Collider>().isTrigger = true;
        TrapBoxKill boxKill = box.AddComponent<TrapBoxKill>();
        boxKill.smear = smear;
        boxKill.boneSound = boneSound;

        RoomReset room = Place("Room", 0, 0).AddComponent<RoomReset>();
        room.roomObjects = new List<GameObject> { lever, block, null, box };
    }

    static GameObject Place (string name, float x, float y) {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }
}

/// <summary>
/// Plays the level: a line of held KeyCode names a frame from standard input, and a line of
/// what a player would see for each.
/// </summary>
public static class Program {

    static void Main () {
        Run(Console.In, Console.Out);
    }

    public static void Run (TextReader input, TextWriter output) {
        Level.Start();
        GameObject mc = GameObject.Find("MC");
        string line;
        while ((line = input.ReadLine()) != null)
        {
            var keys = new List<KeyCode>();
            string unknown = "";
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (Enum.TryParse(word, out KeyCode key) && Enum.IsDefined(key))
                    keys.Add(key);
                else
                    unknown += " unknown key: " + word;
            }
            Engine.Frame(keys);
            GameObject now = GameObject.Find("MC");
            output.WriteLine(See(now) + unknown + (now != mc ? " | level loaded again" : ""));
            mc = now;
        }
    }

    static string See (GameObject mc) {
        string platforms = string.Join(" ", new[] { "P1", "P2", "P3", "P4" }.Select(p => GameObject.Find(p).transform.position.y.ToString("F2")));
        return "t " + Time.time.ToString("F2")
            + " | MC " + mc.transform.position + (mc.GetComponent<PlayerWalk>().facingRight ? " right" : " left")
            + (mc.GetComponent<SpriteRenderer>().enabled ? " shown" : " hidden")
            + " | camera " + Camera.main.transform.position
            + " | lever " + GameObject.Find("Lever").transform.eulerAngles.z.ToString("F0")
            + " | platforms " + platforms
            + " | block " + GameObject.Find("Block").transform.position.y.ToString("F2")
            + (GameObject.Find("Smear(Clone)") != null ? " | smear" : "")
            + (GameObject.Find("BoneSound(Clone)") != null ? " | bone sound" : "");
    }
}
