using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It loads the first scene, runs frames and feeds the input
/// lines, each "SECONDS WORD [NAME] [VALUE]", at their time.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        Run(Console.In);
    }

    public static void Start(string scene)
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.Load(scene);
    }

    // Stops at quit, at Application.Quit or, with neither, at the last line's time.
    public static void Run(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
                continue;
            RunUntil(Number(words[0]));
            if (Application.quit || words[1] == "quit")
                return;
            switch (words[1])
            {
                case "press":
                    Input.Press(words[2]);
                    break;
                case "release":
                    Input.Release(words[2]);
                    break;
                case "axis":
                    Input.SetAxis(words[2], Number(words[3]));
                    break;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                    break;
                case "click":
                    GameObject.Find(words[2])?.GetComponent<Button>()?.onClick.Invoke();
                    break;
            }
        }
    }

    public static void RunUntil(double seconds)
    {
        while (Engine.realtime < seconds - 1e-6 && !Application.quit)
            Engine.Frame();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
