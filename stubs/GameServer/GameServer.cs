// The game's server stand-in: the gate (HTTP) and the game server (TCP) the client logs in to, answering from world.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameServer
{
    const string Key2 = "ENCRYPT_KEY_PLACEHOLDER";
    static readonly Dictionary<string, string> Alias = new()
    {
        ["CS_Create_RoleBuilding"] = "CS_CreateBuilding", ["CS_GetIsLandList"] = "CS_GetIsLandInfoList", ["CS_Get_BagInfo"] = "CS_GetBagInfo",
        ["CS_Get_BuildingList"] = "CS_GetBuildingList", ["CS_Get_FeichuanList"] = "CS_GetFeichuanList", ["CS_Mail_DelMail"] = "CS_DelMail",
        ["CS_Mail_GetMailList"] = "CS_GetMailList", ["Get_MapList"] = "CS_GetMapPointList", ["GMCOMMAND_MSG"] = "CS_GMCommand",
        ["SC_Login_Platform"] = "SC_Login", ["SC_Item_Update_Broadcast"] = "SC_ItemUpdate_Broadcast", ["SC_New_Friend_Broadcast"] = "SC_NewFriend_Broadcast", ["DINGHAO_MSG"] = "SC_Dinghao", ["CS_RestartUnit_Broadcast"] = "SC_RestartUnit_Broadcast", ["SC_GetGuildGifInfo"] = "SC_GetGuildGiftInfo",
    };
    static readonly Dictionary<string, Type> Messages = typeof(SimpleEncrypt).Assembly.GetTypes().Where(t => t.Namespace == "com.protobuf.bean" && !t.IsNested).ToDictionary(t => t.Name);
    static readonly Dictionary<string, int> Ids = typeof(TKMsgTypeCL).GetFields().Where(f => f.IsStatic).ToDictionary(f => f.Name, f => Convert.ToInt32(f.GetValue(null)));
    static readonly Dictionary<int, string> Names = Ids.GroupBy(p => p.Value).ToDictionary(g => g.Key, g => g.First().Key);
    static readonly JsonSerializer Json = new() { MissingMemberHandling = MissingMemberHandling.Error };

    public int GatePort { get; private set; }
    public int GamePort { get; private set; }
    JObject world;
    public JObject World => world; // tests change what the server answers
    string version;
    TcpListener gate, game;
    readonly List<TcpClient> clients = new();

    public static void Main(string[] args)
    {
        var s = Start(args.Length > 0 ? int.Parse(args[0]) : 18080, args.Length > 1 ? int.Parse(args[1]) : 18081, args.Length > 2 ? args[2] : null);
        Console.WriteLine($"GameServer: gate http://127.0.0.1:{s.GatePort}/gate, game 127.0.0.1:{s.GamePort}");
        Thread.Sleep(Timeout.Infinite);
    }

    public static GameServer Start(int gatePort = 18080, int gamePort = 18081, string worldPath = null, string settingPath = null)
    {
        var s = new GameServer();
        s.world = JObject.Parse(File.ReadAllText(worldPath ?? Path.Combine(AppContext.BaseDirectory, "world.json")));
        // The world's times are written against its SC_GetTime clock: move them to now, and answer SC_GetTime with the real clock.
        long shift = Now - (long)s.world["replies"]["SC_GetTime"]["time"];
        foreach (var v in s.world.Descendants().OfType<JValue>().Where(v => v.Type == JTokenType.Integer && (long)v >= 1000000000000L).ToList()) v.Value = (long)v + shift;
        s.version = Regex.Replace(File.ReadAllText(settingPath ?? Path.Combine(AppContext.BaseDirectory, "Setting.txt")), "[\r\n ]", "");
        s.gate = s.Listen(gatePort, s.Gate);
        s.game = s.Listen(gamePort, s.Game);
        s.GatePort = ((IPEndPoint)s.gate.LocalEndpoint).Port;
        s.GamePort = ((IPEndPoint)s.game.LocalEndpoint).Port;
        return s;
    }

    public void Stop()
    {
        gate.Stop();
        game.Stop();
        lock (clients) clients.ForEach(c => c.Close());
    }

    TcpListener Listen(int port, Action<NetworkStream> serve)
    {
        var l = new TcpListener(IPAddress.Loopback, port);
        l.Start();
        Run(() =>
        {
            while (true)
            {
                var c = l.AcceptTcpClient();
                lock (clients) clients.Add(c);
                Run(() => { using (c) serve(c.GetStream()); });
            }
        });
        return l;
    }

    static void Run(Action a) => new Thread(() =>
    {
        try { a(); }
        catch (Exception e) { if (!(e is IOException || e is SocketException || e is ObjectDisposedException)) Console.Error.WriteLine($"GameServer: {e}"); }
    }) { IsBackground = true }.Start();

    static byte[] Read(Stream s, int n)
    {
        var b = new byte[n];
        for (int i = 0, r; i < n; i += r)
            if ((r = s.Read(b, i, n - i)) == 0) throw new EndOfStreamException();
        return b;
    }

    void Gate(NetworkStream s)
    {
        var head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n")) { int b = s.ReadByte(); if (b < 0) return; head.Append((char)b); }
        var h = head.ToString();
        if (Regex.IsMatch(h, @"^Expect:\s*100-continue", RegexOptions.IgnoreCase | RegexOptions.Multiline)) s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
        var len = Regex.Match(h, @"^Content-Length:\s*(\d+)", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        if (len.Success) Read(s, int.Parse(len.Groups[1].Value));
        object bean = h.Split(' ')[1] switch
        {
            "/gate/getVersion" => new ConfigBean { vs = version, pt = "", rtads = "", zbads = "" },
            "/gate/kdLogin" => new LoginBean { errorCode = 1, sbean = new ServerBean { ip = "127.0.0.1", port = GamePort, serverId = 1 } },
            _ => null,
        };
        var body = Encoding.UTF8.GetBytes(bean == null ? "" : JsonConvert.SerializeObject(bean));
        s.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {(bean == null ? "404 Not Found" : "200 OK")}\r\nContent-Type: application/json\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n"));
        s.Write(body);
    }

    void Game(NetworkStream s)
    {
        SimpleEncrypt enc = null;
        while (true)
        {
            var body = Read(s, BE(Read(s, 4), 0, 4));
            if (body.Length < 3)
            {
                var key = Guid.NewGuid().ToString("N").Substring(0, 8);
                enc = new SimpleEncrypt();
                enc.Initial(key, Key2);
                var k = Encoding.UTF8.GetBytes(key);
                Send(s, Ids["CS_SimpleEncrypt"], 0, ToBE(k.Length, 4).Concat(k).ToArray());
                continue;
            }
            int id = BE(body, 0, 2), flags = body[2];
            var payload = body.Skip(3).ToArray();
            if ((flags & 1) > 0) payload = enc.decode(payload);
            if ((flags & 2) > 0) using (var z = new GZipStream(new MemoryStream(payload), CompressionMode.Decompress)) { var m = new MemoryStream(); z.CopyTo(m); payload = m.ToArray(); }
            try { Answer(s, enc, id, payload); }
            catch (Exception e) when (!(e is IOException)) { Console.Error.WriteLine($"GameServer: message {id}: {e}"); }
        }
    }

    void Answer(NetworkStream s, SimpleEncrypt enc, int id, byte[] payload)
    {
        if (!Names.TryGetValue(id, out var name)) { Console.Error.WriteLine($"GameServer: unknown message id {id}"); return; }
        var reqName = Cls(name);
        var request = Messages.TryGetValue(reqName, out var rt) ? ProtoBuf.Serializer.NonGeneric.Deserialize(rt, new MemoryStream(payload)) : null;
        Console.WriteLine($"GameServer: {name}");
        foreach (var b in (world["broadcasts"]?[name] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
            Send(s, enc, Ids[b.Name], Build(Messages[Cls(b.Name)], b.Value, request));
        if (reqName.StartsWith("CS_") && Messages.TryGetValue(Cls("SC_" + reqName.Substring(3)), out var reply))
            Send(s, enc, id, Build(reply, world["replies"]?[reply.Name], request));
    }

    static long Now => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

    static string Cls(string name) => Alias.TryGetValue(name, out var c) ? c : name;

    static long lastId = 1000000;

    // A reply: its world values, where "@name" takes the request's field of that name and "@new" a new id; then the request's fields win over
    // them by name, but for the world's top-level fields written "=name" (a result that only shares the request's name, as a count left).
    static object Build(Type t, JToken values, object request)
    {
        var o = Activator.CreateInstance(t);
        t.GetProperty("errorCode")?.SetValue(o, com.protobuf.bean.TKMsgErrorCL.msgok);
        var world = (JObject)(values ?? new JObject()).DeepClone();
        Refer(world, request);
        var kept = new JObject(world.Properties().Where(p => p.Name.StartsWith("=")).ToList().Select(p => { p.Remove(); return new JProperty(p.Name.Substring(1), p.Value); }));
        Populate(world, o);
        if (request != null) Copy(request, o);
        Populate(kept, o);
        if (t.Name == "SC_GetTime") t.GetProperty("time").SetValue(o, Now);
        return o;
    }

    static void Populate(JObject values, object o) { using (var r = values.CreateReader()) Json.Populate(r, o); }

    static void Refer(JObject values, object request)
    {
        foreach (var v in values.Descendants().OfType<JValue>().Where(v => v.Value is string s && Regex.IsMatch(s, @"^@\w+$")).ToList())
        {
            var name = ((string)v.Value).Substring(1);
            var p = request?.GetType().GetProperty(name);
            var r = name == "new" ? new JValue(Interlocked.Increment(ref lastId)) : p == null ? null : JToken.FromObject(p.GetValue(request));
            if (r != null) v.Replace(r); else (v.Parent as JProperty ?? (JToken)v).Remove();
        }
    }

    static bool Plain(Type t) => t == typeof(string) || t.IsPrimitive || t.IsEnum;

    // Fields of the same name, in nested messages and list elements too; an empty list in the request leaves the world's.
    static void Copy(object from, object to)
    {
        foreach (var p in from.GetType().GetProperties())
        {
            var q = to.GetType().GetProperty(p.Name);
            var v = p.GetValue(from);
            if (q == null || v == null || q.GetIndexParameters().Length > 0) continue;
            if (Plain(v.GetType()))
            {
                if (q.PropertyType == p.PropertyType && q.CanWrite) q.SetValue(to, v);
            }
            else if (v is System.Collections.IList list)
            {
                if (list.Count == 0 || !(q.GetValue(to) is System.Collections.IList target) || !q.PropertyType.IsGenericType) continue;
                var et = q.PropertyType.GetGenericArguments()[0];
                target.Clear();
                foreach (var e in list)
                {
                    if (Plain(et)) { if (e.GetType() == et) target.Add(e); continue; }
                    var n = Activator.CreateInstance(et);
                    Copy(e, n);
                    target.Add(n);
                }
            }
            else if (!typeof(System.Collections.IList).IsAssignableFrom(q.PropertyType) && q.PropertyType.IsClass && !Plain(q.PropertyType))
            {
                var n = q.GetValue(to) ?? Activator.CreateInstance(q.PropertyType);
                Copy(v, n);
                if (q.CanWrite) q.SetValue(to, n);
            }
        }
    }

    static void Send(NetworkStream s, SimpleEncrypt enc, int id, object msg)
    {
        var m = new MemoryStream();
        ProtoBuf.Serializer.NonGeneric.Serialize(m, msg);
        var data = m.ToArray();
        int flags = 1;
        if (data.Length > 1024)
        {
            flags |= 2;
            m = new MemoryStream();
            using (var z = new GZipStream(m, CompressionMode.Compress)) z.Write(data);
            data = m.ToArray();
        }
        Send(s, id, flags, enc.encode(data));
    }

    static void Send(NetworkStream s, int id, int flags, byte[] payload)
    {
        s.Write(ToBE(payload.Length + 3, 4).Concat(ToBE(id, 2)).Append((byte)flags).Concat(payload).ToArray());
    }

    static int BE(byte[] b, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | b[at + i]; return v; }
    static byte[] ToBE(int v, int n) { var b = new byte[n]; for (int i = n - 1; i >= 0; i--, v >>= 8) b[i] = (byte)v; return b; }
}
