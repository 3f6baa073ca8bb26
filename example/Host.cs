/*
 * Plays one text command at a time on the Engine. Start resets the engine with the prefs file,
 * registers the builders for scenes 0 and 1, loads scene 0 and steps one frame, so it must run
 * before Run has a scene to act on. Run splits a line into words and dispatches tap, drag, key,
 * wait or look. Actions return an empty string on success and a one-line message otherwise. Look
 * prints the active hierarchy from Engine.Roots, depth-first.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Registers the scene builders and carries out the typed commands on the engine stand-in.
/// </summary>
public static class Host
{
    /// <summary>Starts the game on scene 0 and runs its first frame; prefsFile null keeps PlayerPrefs in memory.</summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset(prefsFile);
        // Both builders are registered before LoadScene, so index 0 already maps to
        // MenuScene.Build when it is loaded.
        Engine.RegisterScene(0, MenuScene.Build);
        Engine.RegisterScene(1, LevelScene.Build);
        Engine.LoadScene(0);
        Engine.Step();
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // Empty entries are dropped, so "tap   Play" with several spaces still gives two words.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        switch (words[0])
        {
            case "tap":
                // A wrong word count breaks out of the switch and falls through to the
                // unknown-command reply.
                if (words.Length != 2) break;
                GameObject tapped = Engine.Find(words[1]);
                if (tapped == null) return "No active object is named " + words[1] + "\n";
                return Engine.Tap(tapped) ? "" : words[1] + " does not take taps\n";
            case "drag":
                if (words.Length != 3) break;
                GameObject dragged = Engine.Find(words[1]);
                GameObject target = Engine.Find(words[2]);
                if (dragged == null) return "No active object is named " + words[1] + "\n";
                if (target == null) return "No active object is named " + words[2] + "\n";
                return Engine.Drag(dragged, target) ? "" : words[1] + " does not take taps\n";
            case "key":
                if (words.Length != 2 || words[1] != "Escape") break;
                Input.PressForNextFrame(KeyCode.Escape);
                Engine.Step();
                return "";
            case "wait":
                if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) break;
                // Seconds become whole frames by rounding, and Math.Round sends halves to the even
                // neighbour: with a FrameTime of 0.5, "wait 1.25" gives 2.5 and so 2 frames.
                int frames = (int)Math.Round(seconds / Engine.FrameTime);
                // The loop stops as soon as quitRequested is set, so no frames run after a quit.
                for (int i = 0; i < frames && !Engine.quitRequested; i++) Engine.Step();
                return "";
            case "look":
                return Look();
        }
        return "Unknown command: " + line.Trim() + "\n";
    }

    /// <summary>The active objects as an indented tree, with each shown sprite and its fill, the camera's place, the text of each Text and the clips playing.</summary>
    public static string Look()
    {
        StringBuilder tree = new StringBuilder();
        foreach (GameObject root in Engine.Roots) Look(root.transform, 0, tree);
        return tree.ToString();
    }

    private static void Look(Transform t, int depth, StringBuilder tree)
    {
        // An inactive object is skipped together with all its children, because the return comes
        // before the recursion.
        if (!t.gameObject.activeSelf) return;
        tree.Append(new string(' ', depth * 2)).Append(t.name);
        Image image = t.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null)
        {
            tree.Append(" [").Append(image.sprite.name);
            // Fill is printed only when below 1, as in " [Bar 0.25]"; a full image shows just its
            // sprite name.
            if (image.fillAmount < 1f) tree.Append(' ').Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            tree.Append(']');
        }
        if (t.GetComponent<Camera>() != null) tree.Append(" at (").Append(Math.Round(t.position.x)).Append(", ").Append(Math.Round(t.position.y)).Append(')');
        Text text = t.GetComponent<Text>();
        if (text != null && text.enabled) tree.Append(": \"").Append(text.text).Append('"');
        foreach (AudioSource source in t.GetComponents<AudioSource>())
        {
            if (source.isPlaying && source.clip != null) tree.Append(" (playing ").Append(source.clip.name).Append(')');
        }
        tree.Append('\n');
        for (int i = 0; i < t.childCount; i++) Look(t.GetChild(i), depth + 1, tree);
    }
}
