// Stand-in for the Unity host (not Unity's code): it makes the scene's one object, MainGO with the
// Main component, then runs frames from typed commands: click X Y, type TEXT, key NAME, wait S,
// screen, quit.
using System;
using System.Globalization;
using ChartboostSDK;
using UnityEngine;

public static class Player
{
    public static void MakeScene()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Chartboost.Reset();
        new GameObject("MainGO").AddComponent<Main>();
    }

    // Runs one command; false once the game has quit.
    public static bool Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : string.Empty;
        try
        {
            switch (words[0])
            {
                case "click":
                    string[] xy = rest.Split(' ');
                    Engine.Click(float.Parse(xy[0]), float.Parse(xy[1]));
                    break;
                case "type": Engine.TypeText(rest); break;
                case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
                case "wait": Engine.Wait(float.Parse(rest)); break;
                case "screen": Engine.Out.WriteLine(Engine.Listing()); break;
                case "quit": return false;
                case "": break;
                default: Engine.Out.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Engine.Out.WriteLine("bad command: " + line);
        }
        return !Engine.Quitting;
    }

    static void Main()
    {
        MakeScene();
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }
}
