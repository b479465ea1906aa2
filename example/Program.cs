// The start: does Unity's part for the game's scripts. It builds the demo scene in code, then reads
// mouse clicks from standard input, one "x y" pair of screen pixels a line, and runs the frames.
// At the end of input, or once the game has quit, it quits, which saves the visible objects, and exits 0.
// Usage: dotnet run --project example [persistent-data-folder]
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    private const float FrameTime = 1f / 30f;

    public static int Main(string[] args)
    {
        if (args.Length > 0) Application.persistentDataPath = args[0];
        Host.RegisterScene(DemoScene.Name, DemoScene.Build);
        Application.LoadLevel(DemoScene.Name);
        Host.Frames(3, FrameTime);

        string line;
        while (!Application.isQuitting && (line = Console.ReadLine()) != null)
        {
            string[] xy = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (xy.Length < 2) continue;
            Host.Click(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), FrameTime);
            Host.Frames(30, FrameTime);
        }
        Application.Quit();
        return 0;
    }
}
