// The engine's part, which the Unity player does itself: it creates the first scene's root object and runs
// frames, for ever or for the number of frames given on the command line (30 frames a second).
using PocketShooter;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : -1;
        new GameObject("GameController").AddComponent<GameController>();
        EngineLoop.Run(frames);
        EngineLoop.Shutdown();
    }
}
