// Stand-in for the Unity player: it registers the scenes and prefabs (built in code, with blank
// placeholder art, since the scene files are not here), loads "Menu", then takes typed commands,
// one a line, from standard input, runs the frames and prints what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Player
{
    public static void Main()
    {
        Start(Console.Out);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Execute(line);
    }

    /// <summary>A launch: the engine's world anew, the scenes and prefabs registered, the menu loaded.</summary>
    public static void Start(TextWriter output)
    {
        Engine.Reset(output);
        Scenes.Register();
        Engine.LoadScene("Menu");
    }

    /// <summary>Runs one command; each runs at least one frame.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "tap":
                Point(rest);
                Frame(true);
                Frame(false);
                break;
            case "press":
                Point(rest);
                Frame(true);
                break;
            case "move":
                Point(rest);
                Frame(Input.pointerHeld);
                break;
            case "release":
                Frame(false);
                break;
            case "key":
                if (rest != "escape")
                {
                    Engine.Print("unknown key: " + rest);
                    break;
                }
                Input.key = KeyCode.Escape;
                Frame(Input.pointerHeld);
                break;
            case "wait":
                int frames = (int)Math.Round(Number(words[1]) * 50);
                for (int i = 0; i < Math.Max(1, frames) && !Engine.quit; i++) Frame(Input.pointerHeld);
                break;
            case "screen":
                Screen.width = (int)Number(words[1]);
                Screen.height = (int)Number(words[2]);
                Frame(Input.pointerHeld);
                break;
            case "show":
                Frame(Input.pointerHeld);
                Show();
                break;
            default:
                Engine.Print("unknown command: " + words[0]);
                break;
        }
    }

    private static void Frame(bool held)
    {
        if (Engine.quit) return;
        Input.pointerHeld = held;
        Engine.Step();
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>Puts the pointer on world point "X Y", or on the centre of the active object of that name.</summary>
    private static void Point(string target)
    {
        string[] xy = target.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float x, y;
        Vector3 world;
        if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            world = new Vector3(x, y);
        else if (GameObject.Find(target) != null)
            world = GameObject.Find(target).transform.position;
        else
        {
            Engine.Print("no object " + target);
            return;
        }
        Input.mousePosition = Camera.main.WorldToScreenPoint(world);
        Input.mousePosition.z = 0;
    }

    private static string F(float f)
    {
        return f.ToString("0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>The scene, then a line for each active object.</summary>
    private static void Show()
    {
        Engine.Print("scene " + Engine.sceneName);
        foreach (GameObject go in Engine.SceneObjects)
        {
            StringBuilder line = new StringBuilder(go.name + " " + F(go.transform.position.x) + " " + F(go.transform.position.y));
            TextMesh text = go.GetComponent<TextMesh>();
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            Renderer renderer = go.GetComponent<Renderer>();
            MButton button = go.GetComponent<MButton>();
            if (text != null) line.Append(" text=\"" + text.text + "\"");
            float alpha = sprite != null ? sprite.color.a : text != null ? text.color.a : 1;
            if (alpha != 1) line.Append(" alpha=" + F(alpha));
            if (button != null && !button.enable) line.Append(" disabled");
            if (renderer != null && !renderer.enabled) line.Append(" hidden");
            Engine.Print(line.ToString());
        }
    }
}
