// The engine's part and no more: the start scene, the frames, and Android's UnitySendMessage.
using System;
using UnityEngine;

public static class Example
{
    public static void Main(string[] args)
    {
        GameObject game = Start(args.Length > 0 ? args[0] : "LinuxPlayer");
        string line;
        while (Engine.scene.Count > 0 && (line = Console.ReadLine()) != null)
        {
            Send(game, line);
        }
        Application.Quit();
        Engine.RunFrame();
    }

    // The start scene, then two seconds of game time for start-up.
    public static GameObject Start(string platform)
    {
        Application.platform = Enum.Parse<RuntimePlatform>(platform);
        GameObject game = new GameObject("Game");
        game.AddComponent<Initializer>();
        RunFor(2);
        return game;
    }

    public static void RunFor(float seconds)
    {
        for (float end = Time.realtimeSinceStartup + seconds; Time.realtimeSinceStartup < end;)
        {
            Engine.RunFrame();
        }
    }

    // A key name presses that key for a frame; else "Method [argument]" is sent.
    public static void Send(GameObject game, string line)
    {
        KeyCode key;
        string[] parts = line.Split(' ', 2);
        if (Enum.TryParse(line, out key))
        {
            Input.keyDown = key;
        }
        else
        {
            game.SendMessage(parts[0], parts.Length > 1 ? parts[1] : null);
        }
        Engine.RunFrame();
    }
}
