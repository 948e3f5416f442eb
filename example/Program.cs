// The host's part (Unity's): loads the scene, runs the frame loop, and delivers the player's input
// from standard input: "tap NAME", "back" (the device's back key), "wait SECONDS". After each
// command it prints what the screen shows.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        var root = Scene.Build();
        root.SetActive(true);
        Engine.Frame();

        string line;
        while (null != (line = Console.ReadLine()))
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;

            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "tap":
                    var target = words.Length > 1 ? GameObject.Find(words[1]) : null;
                    if (null == target)
                        Console.WriteLine("Nothing on screen is named " + (words.Length > 1 ? words[1] : "that"));
                    else
                        target.SendMessage("OnClick");
                    break;
                case "back":
                    Engine.PressKey(KeyCode.Escape);
                    break;
                case "wait":
                    float seconds;
                    if (words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        Engine.Run(seconds);
                    break;
                default:
                    Console.WriteLine("Commands: tap NAME, back, wait SECONDS");
                    continue;
            }
            // A few frames pass, so what the command started shows.
            Engine.Run(0.1f);
            Console.Write(Scene.Screen(root));
        }
        Engine.Clear();
    }
}
