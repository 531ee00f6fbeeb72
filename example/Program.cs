using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the engine's part for each scene: builds it from the scripts, feeds input, runs frames and
/// prints what each job produced. One scene is named on the command line; with none, all run.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["demon"] = DemonScene.Run,
        ["ball"] = BallScene.Run,
        ["fractal"] = FractalScene.Run,
        ["wave"] = WaveScene.Run,
        ["grid"] = GridScene.Run,
        ["bezier"] = BezierScene.Run,
        ["screenshot"] = ScreenshotScene.Run,
        ["scrabble"] = ScrabbleScene.Run,
    };

    public static int Main(string[] args)
    {
        if (args.Length > 0 && !scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("Unknown scene " + args[0] + ". Scenes: " + string.Join(", ", scenes.Keys));
            return 1;
        }
        foreach (KeyValuePair<string, Action> scene in scenes)
            if (args.Length == 0 || args[0] == scene.Key)
            {
                Console.WriteLine("== " + scene.Key);
                Engine.Clear();
                UnityEngine.Random.InitState(1);
                scene.Value();
            }
        return 0;
    }

    /// <summary>Runs frames of frameTime seconds for the given game time.</summary>
    public static void RunFor(float seconds, float frameTime = 0.02f)
    {
        for (float t = 0f; t < seconds - 1e-4f; t += frameTime)
            Engine.Frame(frameTime);
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        return gameObject.AddComponent<T>();
    }
}
