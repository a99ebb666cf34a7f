// Plays the host's part that Unity plays in the game: builds the two menu scenes as the game's scene
// files hold them, sets the screen, opens the main menu and runs one command a line from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void RegisterScenes()
    {
        // The ad object is switched off before CallUnityAd is added, so AddComponent skips its
        // OnEnable and no ad prints while the scene is built.
        Engine.Register("main manu", () =>
        {
            var ad = new GameObject("UnityAd");
            ad.SetActive(false);
            ad.AddComponent<CallUnityAd>();
            var menu = new GameObject("MainMenu");
            menu.AddComponent<AudioSource>();
            // The menu script gets the ad object while it is inactive, and GameObject.Find cannot
            // see it until it is activated.
            menu.AddComponent<MainMenuNew>().UnityAdGameObj = ad;
        });
        Engine.Register("levelmenu", () =>
        {
            var menu = new GameObject("LevelsMenu");
            menu.AddComponent<AudioSource>();
            menu.AddComponent<LevelsMenuScript>();
        });
    }

    public static void Main(string[] args)
    {
        RegisterScenes();
        // Width and height are taken only when both arguments are given; with fewer than two the
        // screen is 800 by 480.
        bool sized = args.Length >= 2;
        Engine.Start(sized ? int.Parse(args[0]) : 800, sized ? int.Parse(args[1]) : 480, "main manu");
        string line;
        // The loop ends when Application.Quit sets Engine.quit or when standard input runs out and
        // ReadLine returns null.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so extra spaces do not shift the arguments, and a blank
            // line has no words and falls to the help text.
            string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (word.Length > 0 ? word[0] : "")
            {
                case "click":
                    // The tap is queued and then one frame runs, because buttons only see a tap
                    // during a frame's GUI pass and the frame clears it afterwards.
                    Engine.Tap(Number(word[1]), Number(word[2]));
                    Engine.Frame();
                    break;
                case "key":
                    // Parsing ignores case, so "key escape" gives KeyCode.Escape.
                    Engine.Press(Enum.Parse<KeyCode>(word[1], true));
                    Engine.Frame();
                    break;
                case "wait":
                    // One frame is 0.1 s of game time, so "wait 1" runs ten frames and "wait 0"
                    // still runs one.
                    Engine.Wait(Number(word[1]));
                    break;
                case "show":
                    Engine.Frame();
                    // Engine.drawn is refilled only by a frame's GUI pass, so a frame runs before
                    // the list is printed.
                    Engine.drawn.ForEach(Console.WriteLine);
                    break;
                default:
                    Console.WriteLine("commands: click X Y, key escape, wait S, show");
                    break;
            }
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" parse the same whatever the machine's locale.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
