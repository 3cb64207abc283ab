// Stand-in for the Unity player: loads the start scene and runs 30 frames a second until Application.Quit().
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        StartScene.Load();
        var clock = Stopwatch.StartNew();
        long frame = 0;
        while (!EngineHost.QuitRequested)
        {
            EngineHost.RunFrame(1f / 30f);
            frame++;
            long wait = frame * 1000 / 30 - clock.ElapsedMilliseconds;
            if (wait > 0) Thread.Sleep((int)wait);
        }
        return 0;
    }
}
