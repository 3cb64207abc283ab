// Starts the server stand-ins on free ports and the client from the start scene, as the player does, for every job test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One instance is shared by every test class in the "game" collection, and the assembly turns off
/// test parallelization, so tests run one at a time against the same client, server and PlayerData.
/// A test sees whatever earlier tests left behind.
/// </summary>
public sealed class GameSession : IDisposable
{
    public readonly GameServer Server;
    public readonly List<string> Errors = new List<string>();
    public readonly string Root;
    public readonly string[] StartErrors;
    public readonly string StartName;
    public readonly string[] StartTopBar; // diamonds, ore, gas, oil as the main screen showed them once it was up

    public GameSession()
    {
        Root = FindRoot();
        // The streaming assets are copied into a new temp directory, so the Setting.txt handed to
        // the server and the url2.txt written below live in that copy rather than under src.
        var tmp = Directory.CreateTempSubdirectory("game-test-").FullName;
        var streaming = Path.Combine(tmp, "StreamingAssets");
        Directory.CreateDirectory(streaming);
        foreach (var f in Directory.GetFiles(Path.Combine(Root, "src/Assets/StreamingAssets")))
            File.Copy(f, Path.Combine(streaming, Path.GetFileName(f)));
        // The gate port is read back from Server.GatePort after the server starts, so the server
        // has to be up before url2.txt can be written with it.
        Server = GameServer.Start(0, 0, Path.Combine(Root, "stubs/GameServer/world.json"), Path.Combine(streaming, "Setting.txt"));
        File.WriteAllText(Path.Combine(streaming, "url2.txt"), "127.0.0.1\n" + Server.GatePort + "\n");
        // The host is reset and its paths point at the temp copy before the start scene loads, so
        // the client starts from this setup and not from an earlier one.
        EngineHost.Reset();
        EngineHost.DataPath = Path.Combine(Root, "src/Assets");
        EngineHost.StreamingAssetsPath = streaming;
        EngineHost.PersistentDataPath = Path.Combine(tmp, "persistent");
        // Only messages of type "Exception" are kept. The lock serializes additions to the list,
        // which tests read by count.
        EngineHost.LogMessageReceived += (type, message) => { if (type == "Exception") lock (Errors) Errors.Add(message); };
        StartScene.Load();
        // Waits until the main and bottom screens exist and the login screen is gone, allowing
        // 3000 frames instead of the default 600.
        RunUntil(() => UIFactory.FindUI<UI_Main_New>() != null && UIFactory.FindUI<UI_Bottom>() != null && UIFactory.FindUI<UI_Login>() == null, 3000);
        // This snapshot holds only start-up errors, taken before any test adds to the shared list.
        StartErrors = Errors.ToArray();
        var main = UIFactory.FindUI<UI_Main_New>();
        StartName = PlayerData.RoleInfo.name;
        StartTopBar = new[] { "dingbu/huobi/zuanshi/neir1ong1", "dingbu/ziyuan/diamond/d_neirong", "dingbu/ziyuan/qiti/qt_neirong", "dingbu/ziyuan/qiyou/qy_neirong" }
            .Select(p => main.transform.Find(p).GetComponent<UILabel>().text).ToArray();
    }

    static string FindRoot()
    {
        // Walks up from the test binary's directory to the first one that holds Game.csproj. If no
        // such directory exists, d ends up null and the return line throws.
        var d = new DirectoryInfo(AppContext.BaseDirectory);
        while (d != null && !File.Exists(Path.Combine(d.FullName, "Game.csproj"))) d = d.Parent;
        return d.FullName;
    }

    public void Frames(int n)
    {
        // Each frame is followed by a 2 ms sleep, so real time passes too: Frames(10) takes at
        // least 20 ms.
        for (int i = 0; i < n; i++) { EngineHost.RunFrame(); Thread.Sleep(2); }
    }

    public void RunUntil(Func<bool> done, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            // The condition is checked before each frame, so a condition that already holds costs
            // no frame. It is not checked again after the last frame.
            if (done()) return;
            EngineHost.RunFrame();
            Thread.Sleep(2);
        }
        // Lists at most the first five collected errors.
        Assert.Fail("not reached in " + maxFrames + " frames; errors: " + string.Join("\n", Errors.Take(5)));
    }

    public static GameObject Find(MonoBehaviour ui, string path) => ui.transform.Find(path).gameObject;

    /// <summary>
    /// Calls the click handler directly, as a tap would, with no hit test.
    /// </summary>
    public static void Tap(GameObject go) => UIEventListener.Get(go).onClick(go);

    public static void Tap(MonoBehaviour ui, string path) => Tap(Find(ui, path));

    public static string Text(Component ui, string path) => ui.transform.Find(path).GetComponent<UILabel>().text;

    public T WaitUI<T>(int maxFrames = 300) where T : MonoBehaviour
    {
        // FindUI is called again after the wait, so the caller gets the instance that satisfied
        // the condition.
        RunUntil(() => UIFactory.FindUI<T>() != null, maxFrames);
        return UIFactory.FindUI<T>();
    }

    public void Dispose() => Server.Stop();
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<GameSession> { }
