using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the online jobs, each against the server stand-in started in-process on a free loopback port
public class NetTests : IDisposable
{
    GameServer m_server;

    public NetTests()
    {
        Host.Reset();
        Host.SetPersistentDataPath(Path.Combine(Path.GetTempPath(), "net_" + Guid.NewGuid().ToString("N")));
        m_server = GameServer.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", m_server.Port.ToString());
        Net_ST.I.Exit();
        STD.I.m_myNick = string.Empty;
    }

    public void Dispose()
    {
        Net_ST.I.Exit();
        m_server.Stop();
    }

    // a second client on the raw wire
    static Func<string, string> Wire(int port)
    {
        StreamReader _in = null;
        StreamWriter _out = null;
        TcpClient _tcp = new TcpClient(G.BuildSettings.ServerHost, port);
        _in = new StreamReader(_tcp.GetStream());
        _out = new StreamWriter(_tcp.GetStream()) { AutoFlush = true, NewLine = "\n" };
        return line => { _out.WriteLine(line); return _in.ReadLine(); };
    }

    static void Until(Func<bool> done, int frames = 3000)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Frame();
        Assert.True(done());
    }

    static string Printed(Action run)
    {
        TextWriter _out = Console.Out;
        StringWriter _writer = new StringWriter();
        Console.SetOut(_writer);
        try { run(); }
        finally { Console.SetOut(_out); }
        return _writer.ToString();
    }
}
