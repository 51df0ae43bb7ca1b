using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the player: its scenes, frames and input lines. What it prints is kept.
/// </summary>
public abstract class PlayerTest
{
    readonly StringWriter output = new StringWriter();

    protected string Printed => output.ToString();

    protected void Start(string scene, int seed = 1)
    {
        // The last test's scene goes first, so its OnDestroy lines are not kept.
        Engine.Reset();
        Console.SetOut(output);
        UnityEngine.Random.InitState(seed);
        Program.Start(scene);
    }

    protected static void Play(params string[] lines) => Program.Run(new StringReader(string.Join("\n", lines)));

    protected static Transform[] Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // The game times of the printed lines that hold the text.
    protected double[] Times(string text) => Printed.Split('\n').Where(line => line.Contains(text)).Select(line => double.Parse(line.Substring(0, 7), CultureInfo.InvariantCulture)).ToArray();
}
