/*
 * Drives the game from text: Main loads the "Start" scene, then reads standard input line by line
 * until it ends and writes what Run returns. Start registers the scenes first, because Engine.Load
 * looks the scene name up among them. Run maps each command to engine calls that advance frames,
 * press keys or click. The look command instead returns a text picture of the screen, built by
 * Look.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

// The start, doing what Unity's player does: loads the first scene, runs the frames and reads the player's commands.
public static class Program
{
    public static void Main()
    {
        Start("Start");
        string line;
        while ((line = Console.ReadLine()) != null) Console.Write(Run(line));
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.Load(scene);
    }

    // One command: wait S, press KEY [S], click X Y, button NAME, look. Returns what it prints.
    public static string Run(string line)
    {
        // A blank line gives no words, so FirstOrDefault is null and nothing prints.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return "";
                case "wait":
                    // Seconds become frames at 60 a second, with no minimum: "wait 0.5" runs 30
                    // frames, and "wait 0" runs none.
                    Frames(Number(words[1]), 0);
                    return "";
                case "press":
                    var key = Enum.Parse<KeyCode>(words[1]);
                    Engine.Press(key);
                    // The key is held for at least one frame, because Engine.Frame clears
                    // just-pressed keys at the end of each frame; later frames see it only as
                    // held.
                    Frames(words.Length > 2 ? Number(words[2]) : 0, 1);
                    Engine.Release(key);
                    return "";
                case "click":
                    Engine.Click(Number(words[1]), Number(words[2]));
                    Engine.Frame();
                    return "";
                case "button":
                    var button = GameObject.Find(words[1])?.GetComponent<Button>();
                    if (button == null) return $"no button {words[1]}\n";
                    button.Click();
                    Engine.Frame();
                    return "";
                case "look":
                    return Look();
                default:
                    return $"unknown command: {line}\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            // Only parse and missing-word errors are caught, such as "press" alone or an unknown
            // key name; any other exception leaves Main.
            return $"cannot read: {line}\n";
        }
    }

    static float Number(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);

    static void Frames(float seconds, int least)
    {
        // Rounds to the nearest frame, then lifts the count to least: 0.004 s gives 0 frames, or 1
        // when least is 1.
        for (int i = 0, n = Math.Max(least, (int)Math.Round(seconds * 60)); i < n; i++) Engine.Frame();
    }

    // The screen as text: the scene, the visible texts, images and buttons, and the world objects with a collider.
    static string Look()
    {
        var screen = new StringBuilder($"scene {SceneManager.GetActiveScene().name}\n");
        foreach (var g in Engine.Live())
        {
            var text = g.GetComponent<Text>();
            // Labels with alpha 0 are left out, such as the price and key labels a level starts
            // with.
            if (text != null && text.color.a > 0) screen.Append($"text {g.name}: {text.text}\n");
            var image = g.GetComponent<Image>();
            if (image != null && image.color.a > 0) screen.Append($"image {g.name}: {(image.sprite == null ? "none" : image.sprite.texture.name)}\n");
            if (g.GetComponent<Button>() != null) screen.Append($"button {g.name}\n");
            if (g.GetComponent<Collider2D>() == null) continue;
            Vector3 at = g.transform.position, pixel = Camera.main.WorldToScreenPoint(at);
            screen.Append(Invariant($"object {g.name} {g.tag} at {at.x:0.0},{at.y:0.0} screen {pixel.x:0},{pixel.y:0}"));
            var soldier = g.GetComponent<Soldier>();
            // "0.#" drops a zero fraction, so 20 prints as "20" and 12.5 as "12.5".
            screen.Append(soldier == null ? "\n" : Invariant($" hp {soldier.Hp:0.#}\n"));
        }
        return screen.ToString();
    }
}
