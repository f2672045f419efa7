// The host's part: builds the dive scene, then runs frames from typed input (README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    //  Scene

    static readonly Dictionary<string, string> AXES = new() { ["wheel"] = "Mouse ScrollWheel", ["x"] = "Mouse X", ["y"] = "Mouse Y" };
    /// <summary>
    /// Build replaces these on every run, and Main and the tests read the sub's widgets and the
    /// catalogue through them between steps.
    /// </summary>
    public static PlayerScript Player;
    public static ActMasterScript AMS;
    public static GameMasterScript GMS;
    /// <summary>
    /// Kept only so that Main can print the surface's position after each line.
    /// </summary>
    static SurfaceScript Surface;


    /// <summary>
    /// The new GameObject adds itself to Engine.Objects and starts active, so the next frame
    /// reaches the returned component.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();


    // kinds: those placed in the water, all if none; the catalogue keeps all three.
    public static void Build(params string[] kinds)
    {
        // Engine.Reset drops the earlier scene's objects, invokes and clock but leaves Global
        // alone, so an ended game's DoNotRun flag and the old creatures' Acts are cleared here.
        Engine.Reset();
        Global.DoNotRun = false;
        Global.Acts.Clear();

        // The catalogue must exist before the first frame, because each creature's Awake finds it
        // and looks up its index by tag: Shark 0, Turtle 1, Squid 2.
        AMS = Make<ActMasterScript>("ActMaster");
        foreach (string kind in new[] { "Shark", "Turtle", "Squid" })
        {
            AMS.ActPrefabs.Add(new ActMasterScript.ActPrefab { animalName = kind, image = Make<Image>(kind + " log"), named = new Sprite { name = kind + " named" }, discovered = new Sprite { name = kind + " discovered" } });
        }

        foreach (var (kind, x, z) in new[] { ("Shark", 0f, 10f), ("Shark", 0f, 20f), ("Turtle", 10f, 0f), ("Squid", 0f, -10f) })
        {
            // Build("Squid") skips both sharks and the turtle and leaves one creature; Build()
            // keeps all four.
            if (kinds.Length > 0 && !kinds.Contains(kind)) continue;
            // The tag has to equal a catalogue animalName, or the creature's FindIndex gives -1.
            GameObject creature = new GameObject(kind) { tag = kind };
            creature.transform.position = new Vector3(x, 20f, z);
            creature.AddComponent<SphereCollider>();
            creature.AddComponent<ActAnimalScript>();
        }

        Player = Make<PlayerScript>("Sub");
        // With zero angles transform.forward is (0,0,1), so the camera's ray starts out aimed
        // along +z at the shark ten units ahead.
        Player.transform.position = new Vector3(0f, 20f, 0f);
        Player.gameObject.AddComponent<Rigidbody>();
        Player.playerCamera = Player.gameObject.AddComponent<Camera>();
        Player.nameDropdown = Make<Dropdown>("Names");
        // Hidden at the start; Main prints names=open or closed from this flag.
        Player.nameDropdown.gameObject.SetActive(false);
        Player.DepthText = Make<Text>("Depth");
        Player.commText = Make<Text>("Comm");
        Player.throttleSlider = Make<Slider>("Throttle");
        Player.pitchSlider = Make<Slider>("Pitch");

        GMS = Make<GameMasterScript>("GameMaster");
        GMS.endText = Make<Text>("End");
        Surface = Make<SurfaceScript>("Surface");
        SoundBackgroundScript sound = Make<SoundBackgroundScript>("Sound");
        sound.AS_Sound1 = Make<AudioSource>("Sound1");
        sound.Sound1 = new() { new AudioClip { name = "whale", length = 3f }, new AudioClip { name = "bubbles", length = 1.5f } };
        sound.AS_Sound2 = Make<AudioSource>("Sound2");
        sound.Sound2 = new() { new AudioClip { name = "sonar", length = 2f } };
    }


    //  Input

    // name=N is chosen before the frames, as the dropdown's value-changed event would.
    public static void Step(string line)
    {
        int frames = 1;
        bool space = false;
        // Each axis lasts only for the frames of the line that sets it: "wheel=0.25 6" scrolls
        // 0.25 for six frames, and the next line reads 0 unless it sets the wheel again.
        Input.Axes.Clear();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // A bare word such as "6" has no '=', fails the tests below and is read as the frame
            // count; a word that is not a number makes int.Parse throw.
            string[] pair = word.Split('=');
            if (word == "space") space = true;
            else if (AXES.ContainsKey(pair[0])) Input.Axes[AXES[pair[0]]] = float.Parse(pair[1], System.Globalization.CultureInfo.InvariantCulture);
            else if (pair[0] == "name")
            {
                // Nothing raises the dropdown's event here, so NameSelection is called directly
                // while the line is parsed, before any of its frames.
                Player.nameDropdown.value = int.Parse(pair[1]);
                Player.NameSelection(Player.nameDropdown.value);
            }
            else frames = int.Parse(word);
        }

        for (int i = 0; i < frames; i++)
        {
            // Engine.Frame clears KeysDown at the end of each frame, so Space reads as pressed in
            // the first frame only.
            if (space && i == 0) Input.KeysDown.Add(KeyCode.Space);
            Engine.Frame();
        }
    }


    static void Main(string[] args)
    {
        // Command-line arguments pick the kinds placed in the water.
        Build(args);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Step(line);
            Vector3 surface = Surface.transform.position;
            // Kinds are listed in catalogue order, e.g. "Shark=DEAD Turtle=DEAD Squid=DEAD" before
            // anything is found.
            string states = string.Join(" ", AMS.ActPrefabs.Select(p => p.animalName + "=" + p.state));
            // Invariant formatting keeps '.' as the decimal point whatever the culture.
            Console.WriteLine(FormattableString.Invariant($"t={Time.time:F2} depth={Player.DepthText.text} throttle={Player.throttleSlider.value:F2} pitch={Player.pitchSlider.value:F1} heading={Player.transform.eulerAngles.y:F1} surface={surface.x:F2},{surface.y:F2},{surface.z:F2} names={(Player.nameDropdown.gameObject.activeSelf ? "open" : "closed")} comm=\"{Player.commText.text}\" {states} end=\"{GMS.endText.text}\""));
        }
    }
}
