// The start: launches the game's scene, then turns each input line into touches and frames, as
// Unity's player would on a phone. See README.md for the commands.
using System;
using System.Globalization;
using UnityEngine;

public static class Player
{
    static readonly Vector3 centre = new Vector3(400, 640, 0);

    /// <summary>Launches the game and runs it until the main menu is ready.</summary>
    public static void Start()
    {
        Scene.Launch();
        Host.Run(1.2f);
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "wait":
                Host.Run(Seconds(words[1]));
                break;
            case "swipe":
                Host.Press(centre);
                Host.Frame();
                Host.Move(centre + new Vector3(words[1] == "left" ? -200 : 200, 0, 0));
                Host.Release();
                Host.Frame();
                break;
            case "tap":
            case "hold":
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Host.Out.WriteLine("no active object " + words[1]);
                    return;
                }
                Host.Press(Camera.main.WorldToScreenPoint(target.transform.position));
                if (words[0] == "hold") Host.Run(Seconds(words[2]));
                else Host.Frame();
                Host.Release();
                Host.Frame();
                break;
            default:
                Host.Out.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    static float Seconds(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Command(line);
    }
}
