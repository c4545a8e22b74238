using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One game as the player runs it: the stand-in server on a free loopback port, GAME_SERVER
// pointed at it, a device of its own, and the scene made as stubs/Player makes it.
public class Table : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly int Port;
    public readonly string DeviceId = Guid.NewGuid().ToString("N");
    StringWriter output = new StringWriter();

    public Table(bool serverUp = true, bool accepted = true)
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + Port);
        Environment.SetEnvironmentVariable("DEVICE_ID", DeviceId);
        if (serverUp) Server.Start(Port);
        Device.Eula = Device.Privacy = accepted;
        Restart();
    }

    public GameServer.Device Device { get { return Server.DeviceOf(DeviceId); } }

    // A new start of the game against the same server.
    public void Restart()
    {
        Player.MakeScene();
        Engine.Out = output;
        // The start's requests, the market prices last, are all answered by then.
        Run("wait 1.5");
    }

    // Runs player commands; gives what the game printed meanwhile.
    public string Run(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (string c in commands) Player.Run(c);
        return output.ToString();
    }

    public string Screen { get { return Engine.Listing(); } }

    public string[] Lines(string kind) { return Screen.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(kind + " ")).ToArray(); }

    public bool Shows(string what) { return Screen.Split('\n').Any(l => l.TrimEnd('\r').EndsWith(" " + what)); }

    public string[] Cards { get { return Lines("sprite").Where(l => l.Contains(" cardGO ")).Select(l => l.Split(' ').Last()).ToArray(); } }

    public void Dispose()
    {
        Server.Stop();
        Engine.Out = Console.Out;
    }
}
