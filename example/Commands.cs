// The host's part: the player's hand, as typed commands (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns typed lines into actions on Host and into queries of the scene. Every command goes through
/// Do, which echoes it, and object paths are resolved by Find from the scene roots.
/// </summary>
public static class Commands
{
    // the frames that an action of the hand takes to land
    const int settle = 2;

    /// <summary>
    /// Host.Reset comes first, then buildScene is set, so the scene that LoadScene opens is filled
    /// by Scenes.Build under that scene's name. The host then runs 0.1 seconds of game time before
    /// any command.
    /// </summary>
    public static void Start(string scene)
    {
        Host.Reset();
        Host.buildScene = Scenes.Build;
        SceneManager.LoadScene(scene);
        Host.Run(0.1f);
    }

    public static void Do(string line)
    {
        // The count of 2 keeps everything after the first word as one argument, so "press
        // GameUI/towel/icon" gives "press" and the path.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing and are not echoed.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        Host.Print("> " + line.Trim());
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            // press, move and click look the object up by path, act on it, then run the settle
            // frames.
            case "press": Act(arg, Host.Press); break;
            case "move": Act(arg, Host.Move); break;
            case "click": Act(arg, Host.Click); break;
            // release takes no path: it acts wherever the hand is, then settles like the others.
            case "release": Host.Release(); Settle(); break;
            case "wait":
                // The invariant culture reads "0.5" the same on every machine, and a bad number
                // runs no time.
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Host.Run(seconds);
                else Host.Print("not a number of seconds: " + arg);
                break;
            // show only reads, so it passes false and runs no frames.
            case "show": Act(arg, go => Host.Print(Show(go)), false); break;
            case "tree": Tree(Host.Roots, ""); break;
            case "pref":
                // what an earlier play left in the stored preferences
                string[] pref = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // The value is stored as an int when it parses as one, else as a string. "pref
                // illnessType 3" gives the int that ItemManager.Awake reads with GetInt, and "pref
                // sickManTag girl" gives the string that SickMan.Awake reads. A value containing a
                // space makes three words and is refused.
                if (pref.Length != 2) Host.Print("pref takes a key and a value");
                else if (int.TryParse(pref[1], out int number)) PlayerPrefs.SetInt(pref[0], number);
                else PlayerPrefs.SetString(pref[0], pref[1]);
                break;
            default: Host.Print("unknown command: " + words[0]); break;
        }
    }

    // a path of names from a scene root, joined by '/'
    public static GameObject Find(string path)
    {
        // The first name picks a root and the rest goes to Transform.Find as a relative path:
        // "GameUI/towel/icon" finds root GameUI, then its child towel, then that one's child icon.
        // Only the first root with that name is tried, and a missing root or child gives null.
        string[] names = path.Split('/', 2);
        GameObject root = Host.Roots.FirstOrDefault(go => go.name == names[0]);
        return names.Length == 1 || root == null ? root : root.transform.Find(names[1])?.gameObject;
    }

    /// <summary>
    /// A missing object prints a message and returns before the action, so no frames run for it.
    /// </summary>
    static void Act(string path, Action<GameObject> action, bool settles = true)
    {
        GameObject go = Find(path);
        if (go == null)
        {
            Host.Print("no object: " + path);
            return;
        }
        action(go);
        if (settles) Settle();
    }

    static void Settle()
    {
        for (int i = 0; i < settle; i++) Host.Frame();
    }

    /// <summary>
    /// Walks depth first, printing each object with its full path, e.g. "SickBed/boy/红眼睛左边". The
    /// inactive mark uses activeSelf, so the child of an inactive parent prints without the mark.
    /// </summary>
    static void Tree(IEnumerable<GameObject> objects, string prefix)
    {
        foreach (GameObject go in objects)
        {
            Host.Print(prefix + go.name + (go.activeSelf ? "" : " (inactive)"));
            Tree(Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject), prefix + go.name + "/");
        }
    }

    public static string Show(GameObject go)
    {
        // Unlike Tree, this uses activeInHierarchy, so an object under an inactive parent reads as
        // inactive.
        var parts = new List<string> { go.name, go.activeInHierarchy ? "active" : "inactive", "position " + go.transform.position, "scale " + go.transform.localScale };
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        Image image = go.GetComponent<Image>();
        // Each component that is present adds its own part, in this fixed order, and the parts are
        // joined with "; ".
        if (renderer != null) parts.Add("alpha " + renderer.color.a.ToString("0.00") + ", sprite " + renderer.sprite?.name);
        if (go.GetComponent<MeshRenderer>() != null) parts.Add("alpha " + go.GetComponent<MeshRenderer>().material.color.a.ToString("0.00"));
        // The height comes from the sprite's rect, e.g. 300px for the drip liquid that Scenes
        // makes.
        if (image != null) parts.Add("image " + (image.enabled ? "shown" : "hidden") + ", sprite " + image.sprite?.name + " " + image.sprite?.rect.height + "px high, alpha " + image.material.color.a.ToString("0.00"));
        if (go.GetComponent<UnityArmatureComponent>() is UnityArmatureComponent armature) parts.Add("armature " + (armature.animation.isPlaying ? "plays " + armature.animation.state.name : "still") + (armature.armature.disposed ? ", disposed" : ""));
        if (go.GetComponent<UnityEngine.Animation>() is UnityEngine.Animation animation) parts.Add("animation " + animation.playing);
        if (go.GetComponent<ParticleSystem>() is ParticleSystem particles) parts.Add(particles.isPlaying ? "particles play" : "particles still");
        if (go.GetComponent<Animator>() is Animator animator) parts.Add("animator " + animator);
        if (go.GetComponent<Text>() is Text text) parts.Add("text \"" + text.text + "\"");
        if (go.GetComponent<Camera>() is Camera camera) parts.Add("orthographic size " + camera.orthographicSize.ToString("0.00"));
        if (go.GetComponent<Button>() != null) parts.Add("button");
        return string.Join("; ", parts);
    }
}
