// Stand-in for the studio's game server (the other end of src/Net_ST.cs), which cannot be had.
// One TCP line a message, tokens split by '|' ('\' escapes '|' as \p, new lines as \n \r, and itself):
// the client sends MSG_TYPE|token..., the server answers each request in order with MSG_TYPE|token...
// (SERVER_MSG_* when it refuses) and pushes SERVER_ALERT / SERVER_MSG_DUPLICATE_LOGIN on its own.
// Accounts live in memory; versions, skeleton_json, items, packages, offer wall and mails come from server_data.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
    class Account
    {
        public string Uid;
        public string Device;
        public HashSet<string> Socials = new HashSet<string>();
        public Dictionary<string, string> Vals = new Dictionary<string, string>();
        public Dictionary<int, int> Inven = new Dictionary<int, int>();
        public string Val(string key) => Vals.TryGetValue(key, out var v) ? v : "";
        public int Num(string key) => int.TryParse(Val(key), out var n) ? n : 0;
    }

    class Client
    {
        public TcpClient Tcp;
        public StreamWriter Out;
        public Account Acc;
    }

    public int Port;
    public Dictionary<string, string> PublicValues = new Dictionary<string, string>();
    readonly object m_lock = new object();
    readonly List<Client> m_clients = new List<Client>();
    readonly List<Account> m_accounts = new List<Account>();
    TcpListener m_listener;
    JsonObject m_data;
    string m_blank_icon;   // art is missing: an offer wall entry without an icon shows this blank PNG (file://)

    public static GameServer Start(int port)
    {
        var server = new GameServer();
        string file = Path.Combine(Path.GetDirectoryName(typeof(GameServer).Assembly.Location), "server_data.json");
        server.m_data = JsonNode.Parse(File.ReadAllText(file)).AsObject();
        foreach (var kv in server.m_data["public"].AsObject())
            server.PublicValues[kv.Key] = kv.Value is JsonValue v && v.TryGetValue(out string s) ? s : kv.Value.ToJsonString();
        string icon = Path.Combine(Path.GetTempPath(), "gameserver-blank-icon.png");
        File.WriteAllBytes(icon, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR4nGP4DwABAQEAsTj2FAAAAABJRU5ErkJggg=="));
        server.m_blank_icon = "file://" + icon;
        server.m_listener = new TcpListener(IPAddress.Loopback, port);
        server.m_listener.Start();
        server.Port = ((IPEndPoint)server.m_listener.LocalEndpoint).Port;
        new Thread(server.AcceptLoop) { IsBackground = true }.Start();
        return server;
    }

    public void Stop()
    {
        m_listener.Stop();
        lock (m_lock)
        {
            foreach (var c in m_clients) c.Tcp.Dispose();
            m_clients.Clear();
        }
    }

    public void Alert(string text)
    {
        lock (m_lock)
        {
            foreach (var c in m_clients) Push(c, "SERVER_ALERT", text);
        }
    }

    void AcceptLoop()
    {
        try
        {
            while (true)
            {
                var tcp = m_listener.AcceptTcpClient();
                var c = new Client { Tcp = tcp, Out = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true } };
                lock (m_lock) m_clients.Add(c);
                new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
            }
        }
        catch (Exception) { }
    }

    void ReadLoop(Client c)
    {
        try
        {
            var reader = new StreamReader(c.Tcp.GetStream(), new UTF8Encoding(false));
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (m_lock)
                {
                    var reply = Handle(c, Split(line));
                    Push(c, reply);
                }
            }
        }
        catch (Exception) { }
        lock (m_lock) m_clients.Remove(c);
        c.Tcp.Dispose();
    }

    static void Push(Client c, params string[] tokens)
    {
        try { c.Out.WriteLine(string.Join("|", tokens.Select(Escape))); }
        catch (Exception) { }
    }

    static string Escape(string text) => (text ?? "").Replace("\\", "\\\\").Replace("|", "\\p").Replace("\n", "\\n").Replace("\r", "\\r");

    static List<string> Split(string line)
    {
        var tokens = new List<string>();
        var sb = new StringBuilder();
        for (int i = 0; i < line.Length; i++)
        {
            char ch = line[i];
            if (ch == '|') { tokens.Add(sb.ToString()); sb.Clear(); continue; }
            if (ch == '\\' && i + 1 < line.Length)
            {
                ch = line[++i];
                ch = ch == 'p' ? '|' : ch == 'n' ? '\n' : ch == 'r' ? '\r' : ch;
            }
            sb.Append(ch);
        }
        tokens.Add(sb.ToString());
        return tokens;
    }

    void Login(Client c, Account acc)
    {
        foreach (var other in m_clients)
        {
            if (other != c && other.Acc == acc)
            {
                other.Acc = null;
                Push(other, "SERVER_MSG_DUPLICATE_LOGIN");
            }
        }
        c.Acc = acc;
    }

    string InvenJson(Account acc)
    {
        var list = new JsonArray();
        foreach (var kv in acc.Inven) list.Add(new JsonObject { ["id"] = kv.Key, ["count"] = kv.Value });
        return new JsonObject { ["item_list"] = list }.ToJsonString();
    }

    static readonly string[] Open = { "PUBLIC_VALUE", "QUICK_JOIN", "QUICK_LOGIN", "SOCIAL_LOGIN", "LOGOUT", "PAKAGE_DB", "INVEN_DB", "MAIL_ADMIN", "OFFERWALL_VER", "OFFERWALL_LIST" };
    static readonly string[] Member = { "SOCIAL_LINK", "PRIVATE_VAL_GET", "PRIVATE_VAL_SET", "PRIVATE_VAL_ADD", "OFF_LOAD", "OFF_SAVE", "INVEN_MONEY", "INVEN_NOW", "INVEN_BUY", "RANKING", "MAIL_LIST" };

    string[] Handle(Client c, List<string> tokens)
    {
        string type = tokens[0];
        string Arg(int i) => i < tokens.Count ? tokens[i] : "";
        if (type == "") return new[] { "SERVER_MSG_EMPTY_PACKET" };
        if (!Open.Contains(type) && !Member.Contains(type)) return new[] { "SERVER_MSG_TYPE_NOT_FOUND", type };
        if (c.Acc == null && Member.Contains(type)) return new[] { "SERVER_MSG_LOGIN_FIRST" };
        var acc = c.Acc;

        switch (type)
        {
            case "PUBLIC_VALUE":
                return PublicValues.TryGetValue(Arg(1), out var pv) ? new[] { type, Arg(1), pv } : new[] { "SERVER_MSG_REQ_INVALID_VAL" };
            case "QUICK_JOIN":
                {
                    if (Arg(1) == "") return new[] { "SERVER_MSG_REQ_INVALID_VAL" };
                    var found = m_accounts.FirstOrDefault(a => a.Device == Arg(1));
                    if (found == null)
                    {
                        found = new Account { Uid = "U" + (1001 + m_accounts.Count), Device = Arg(1) };
                        m_accounts.Add(found);
                    }
                    return new[] { type, "ok", found.Uid };
                }
            case "QUICK_LOGIN":
                {
                    var found = m_accounts.FirstOrDefault(a => a.Uid == Arg(1));
                    if (found == null) return new[] { "SERVER_MSG_NOT_FOUND_ID" };
                    Login(c, found);
                    return new[] { type, "ok", found.Uid };
                }
            case "SOCIAL_LOGIN":
                {
                    var found = m_accounts.FirstOrDefault(a => a.Socials.Contains(Arg(1) + ":" + Arg(2)));
                    if (found == null) return new[] { "SERVER_MSG_NOT_FOUND_ID" };
                    Login(c, found);
                    int mails = Math.Min(20, m_data["mails"].AsArray().Count);
                    return new[] { type, found.Uid, Arg(1), Arg(2), "nick", found.Val("nick"), "gem", found.Num("gem").ToString(),
                        "heart2", found.Num("heart2").ToString(), "mail", "new", mails.ToString() };
                }
            case "SOCIAL_LINK":
                {
                    string key = Arg(1) + ":" + Arg(2);
                    var owner = m_accounts.FirstOrDefault(a => a.Socials.Contains(key));
                    if (owner != null && owner != acc && Arg(3) != "true") return new[] { "SERVER_MSG_ALREADY_USE_VAL" };
                    if (owner != null) owner.Socials.Remove(key);
                    acc.Socials.RemoveWhere(s => s.StartsWith(Arg(1) + ":"));
                    acc.Socials.Add(key);
                    return new[] { type, "ok" };
                }
            case "LOGOUT":
                c.Acc = null;
                return new[] { type, "ok" };
            case "PRIVATE_VAL_GET":
                return new[] { type, acc.Val(Arg(1)) };
            case "PRIVATE_VAL_SET":
                if (Arg(1) == "nick")
                {
                    if (Arg(2).Length < 2 || Arg(2).Length > 10) return new[] { "SERVER_MSG_REQ_INVALID_VAL" };
                    if (m_accounts.Any(a => a != acc && a.Val("nick") == Arg(2))) return new[] { "SERVER_MSG_ALREADY_USE_VAL" };
                }
                acc.Vals[Arg(1)] = Arg(2);
                return new[] { type, "ok" };
            case "PRIVATE_VAL_ADD":
                {
                    if (!int.TryParse(Arg(2), out int add)) return new[] { "SERVER_MSG_REQ_INVALID_VAL" };
                    acc.Vals[Arg(1)] = (acc.Num(Arg(1)) + add).ToString();
                    return new[] { type, Arg(1), acc.Vals[Arg(1)] };
                }
            case "OFF_LOAD":
                {
                    var keys = tokens.Count > 1 ? tokens.Skip(1) : acc.Vals.Keys;
                    var reply = new List<string> { type };
                    foreach (var k in keys.Where(acc.Vals.ContainsKey)) { reply.Add(k); reply.Add(acc.Vals[k]); }
                    return reply.ToArray();
                }
            case "OFF_SAVE":
                for (int i = 1; i + 1 < tokens.Count; i += 2) acc.Vals[tokens[i]] = tokens[i + 1];
                return new[] { type, "ok" };
            case "INVEN_MONEY":
                return new[] { type, "gem", acc.Num("gem").ToString(), "gold", acc.Num("gold").ToString(), "heart2", acc.Num("heart2").ToString() };
            case "INVEN_DB":
                return new[] { type, "ok", m_data["items"].ToJsonString() };
            case "INVEN_NOW":
                return new[] { type, "ok", InvenJson(acc) };
            case "INVEN_BUY":
                {
                    var parts = Arg(1).Split(':');
                    int.TryParse(parts[0], out int uid);
                    int count = parts.Length > 1 && int.TryParse(parts[1], out int n) ? n : 1;
                    var item = m_data["items"].AsArray().FirstOrDefault(i => (int)i["uid"] == uid);
                    if (item == null || !(bool)item["is_buy"] || count < 1) return new[] { type, "unknown item" };
                    string money = (int)item["buy_gem"] > 0 ? "gem" : (int)item["buy_gold"] > 0 ? "gold" : "heart2";
                    int cost = count * (int)item[money == "gem" ? "buy_gem" : money == "gold" ? "buy_gold" : "buy_heart"];
                    if (acc.Num(money) < cost) return new[] { type, "not enough " + (money == "gem" ? "stars" : money) };
                    acc.Vals[money] = (acc.Num(money) - cost).ToString();
                    acc.Inven[uid] = (acc.Inven.TryGetValue(uid, out int had) ? had : 0) + count;
                    return new[] { type, "ok", InvenJson(acc), acc.Num("gem").ToString() };
                }
            case "PAKAGE_DB":
                return new[] { type, "db", m_data["packages"].ToJsonString() };
            case "MAIL_ADMIN":
                Console.WriteLine("[mail " + Arg(tokens.Count - 1) + "] " + Arg(1) + ": " + string.Join("|", tokens.Skip(2).Take(tokens.Count - 3)));
                return new[] { type, "ok" };
            case "OFFERWALL_VER":
                return new[] { type, "ver", (string)m_data["offerwall"]["ver"] };
            case "OFFERWALL_LIST":
                {
                    var list = m_data["offerwall"]["list"].AsArray()
                        .Where(o => Arg(1) == "" || (string)o["store"] == Arg(1)).ToList();
                    var reply = new List<string> { type, "list", list.Count.ToString() };
                    foreach (var o in list)
                        reply.AddRange(new[] { (string)o["title"], (string)o["id"], (string)o["store"], (string)o["icon"] == "" ? m_blank_icon : (string)o["icon"], "" });
                    return reply.ToArray();
                }
            case "RANKING":
                {
                    var ranked = m_accounts.Where(a => a.Num("score_week") > 0 && a.Val("nick") != "")
                        .OrderByDescending(a => a.Num("score_week")).ToList();
                    var reply = new List<string> { type, (ranked.IndexOf(acc) + 1).ToString(), acc.Num("score_week").ToString() };
                    var top = ranked.Take(50).ToList();
                    reply.Add(top.Count.ToString());
                    for (int i = 0; i < top.Count; i++)
                        reply.AddRange(new[] { (i + 1).ToString(), top[i].Val("nick"), top[i].Val("score_week") });
                    return reply.ToArray();
                }
            case "MAIL_LIST":
                {
                    int.TryParse(Arg(1), out int start);
                    int.TryParse(Arg(2), out int count);
                    var list = m_data["mails"].AsArray().Skip(start).Take(count).ToList();
                    var reply = new List<string> { type, list.Count.ToString() };
                    foreach (var m in list) reply.AddRange(new[] { (string)m["from"], (string)m["title"] });
                    return reply.ToArray();
                }
        }
        return new[] { "SERVER_MSG_TYPE_NOT_FOUND", type };
    }
}

public static class Program
{
    // dotnet run --project stubs/GameServer [-- PORT] [KEY=VALUE ...]   (public values such as ver_and=99)
    public static int Main(string[] args)
    {
        int port = 7777;
        string env = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
        if (!string.IsNullOrEmpty(env)) port = int.Parse(env);
        foreach (var a in args.Where(a => !a.Contains('='))) port = int.Parse(a);

        var server = GameServer.Start(port);
        foreach (var a in args.Where(a => a.Contains('='))) server.PublicValues[a.Substring(0, a.IndexOf('='))] = a.Substring(a.IndexOf('=') + 1);
        Console.WriteLine("GameServer on 127.0.0.1:" + server.Port + "  (type: alert TEXT)");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.StartsWith("alert ")) server.Alert(line.Substring(6));
            else if (line == "quit") break;
        }
        if (line == null) Thread.Sleep(Timeout.Infinite);
        server.Stop();
        return 0;
    }
}
