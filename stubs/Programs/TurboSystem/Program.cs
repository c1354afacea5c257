// Stand-in for the external programs the TurboSystem add-in starts. The first argument names the program
// (the launcher scripts pass it):
//   BladeBatch a.bgi a.bgd      converts a BladeGen input file into a case file (.bgd: a header and the model)
//   BladeBatch a.bgd -TG dir n  writes the TurboGrid files of a case: dir/n.inf and the hub, shroud and profile curves
//   BladeGen -control-port N    the BladeGen editor: connects back to the add-in and answers its CUE messages
//   cfxtg -control-port N       the TurboGrid editor: keeps the CCL it is sent, reports its state, writes the mesh
//   cfx5gtmconv -def d -gtm g   writes the mesh file g from the state file d; cfx5export -cgns d writes d's CGNS mesh
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using Protocol = Melmedex.CFX.Foundation.CUEProtocol.CUEProtocol;

static class Program
{
    static int Main(string[] argv)
    {
        string tool = argv.Length > 0 ? argv[0] : "";
        var args = argv.Skip(1).ToList();
        Console.WriteLine("{0} (stand-in) {1}", tool, string.Join(" ", args));
        try
        {
            switch (tool)
            {
                case "BladeBatch":
                    if (args.Count >= 4 && args[1] == "-TG") { WriteTurboGridFiles(File.ReadAllLines(args[0]), args[2], args[3]); return 0; }
                    if (args.Count == 2) { File.WriteAllText(args[1], "BladeGen case (stand-in)\n" + File.ReadAllText(args[0])); return 0; }
                    Console.Error.WriteLine("usage: BladeBatch in.bgi out.bgd | case.bgd -TG dir name");
                    return 2;
                case "BladeGen": return Serve(args, new BladeGen().Answer);
                case "cfxtg": return Serve(args, new TurboGrid().Answer);
                case "cfx5gtmconv":
                    File.WriteAllText(args[args.IndexOf("-gtm") + 1], "TurboGrid mesh (stand-in)\n" + File.ReadAllText(args[args.IndexOf("-def") + 1]));
                    return 0;
                case "cfx5export":
                    string def = args[args.IndexOf("-cgns") + 1];
                    File.WriteAllText(Path.ChangeExtension(def, ".cgns"), "CGNS mesh (stand-in)\n" + File.ReadAllText(def));
                    return 0;
                default:
                    Console.Error.WriteLine("unknown program '{0}'", tool);
                    return 2;
            }
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("{0}: {1}", tool, e.Message);
            return 1;
        }
    }

    /// <summary>Connects to the add-in's control port and answers each message until QUIT or the add-in closes.</summary>
    static int Serve(List<string> args, Func<Protocol, Protocol.Message, bool> answer)
    {
        int port = int.Parse(args[args.IndexOf("-control-port") + 1]);
        var client = new TcpClient();
        client.Connect(System.Net.IPAddress.Loopback, port);
        var channel = new Protocol(client.Client);
        channel.WriteMessage(new Protocol.Message("PROC", System.Diagnostics.Process.GetCurrentProcess().Id.ToString()));
        Protocol.Message msg;
        while ((msg = channel.ReadMessage()) != null && answer(channel, msg)) { }
        channel.Close();
        return 0;
    }

    /// <summary>The data points of a "Begin name" curve block of a BladeGen model, in order.</summary>
    static List<double[]> Curve(string[] model, string name)
    {
        var points = new List<double[]>();
        int i = Array.FindIndex(model, l => l.Trim() == "Begin " + name);
        for (i++; i > 0 && i < model.Length && model[i].Trim() != "End " + name; i++)
        {
            string l = model[i].Trim();
            if (!l.StartsWith("(")) continue;
            points.Add(l.Trim('(', ')', ' ').Split(',').Select(v => double.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray());
        }
        return points;
    }

    /// <summary>Writes dir/name.inf naming the case's hub, shroud and profile curve files, and those files.</summary>
    static void WriteTurboGridFiles(string[] model, string dir, string name)
    {
        Directory.CreateDirectory(dir);
        string Value(string key, string fallback) { var l = model.FirstOrDefault(x => x.Trim().StartsWith(key + "=") || x.Trim().StartsWith(key + " =")); return l == null ? fallback : l.Substring(l.IndexOf('=') + 1).Trim(); }
        foreach (var curve in new[] { "HubCurve", "ShroudCurve", "LeadingEdgeCurve" })
            File.WriteAllLines(Path.Combine(dir, name + "_" + curve + ".crv"), Curve(model, curve).Select(p => string.Join(" ", p.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))));
        File.WriteAllLines(Path.Combine(dir, name + ".inf"), new[]
        {
            "Axis of Rotation: Z",
            "Geometry Units: " + Value("GeometryUnits", "M"),
            "Number of Blade Sets: " + Value("NumMainBlades", "1"),
            "Number of Blades Per Set: 1",
            "Blade 0 Name: Main Blade",
            "Hub Data File: " + name + "_HubCurve.crv",
            "Shroud Data File: " + name + "_ShroudCurve.crv",
            "Profile Data File: " + name + "_LeadingEdgeCurve.crv",
        });
    }

    /// <summary>The BladeGen editor: one open case, saved and exported on request.</summary>
    class BladeGen
    {
        string[] _case = new string[0];

        public bool Answer(Protocol channel, Protocol.Message msg)
        {
            switch (msg.Code)
            {
                case "PTSK":
                    int comma = msg.Data.IndexOf(',');
                    string task = comma < 0 ? msg.Data : msg.Data.Substring(0, comma), file = comma < 0 ? "" : msg.Data.Substring(comma + 1);
                    if (task == "Load file") _case = File.ReadAllLines(file);
                    else if (task == "New Session") _case = new[] { "BladeGen case (stand-in)" };
                    channel.WriteMessage(new Protocol.Message("OCAS", file));
                    return true;
                case "SAVE": File.WriteAllLines(msg.Data, _case); break;
                case "XTGF": var parts = msg.Data.Split(','); WriteTurboGridFiles(_case, parts[0], parts[1]); break;
                case "CCAS": _case = new string[0]; break;
                case "QUIT": return false;
                case "WTTL": case "SBLK": case "EBLK": return true;
            }
            channel.WriteMessage(new Protocol.Message("DONE", ""));
            return true;
        }
    }

    /// <summary>The TurboGrid editor: keeps the CCL and geometry it is sent, makes a mesh on request, reports its
    /// state (the CCL it holds) and writes the mesh file with its FILE message.</summary>
    class TurboGrid
    {
        readonly StringBuilder _ccl = new StringBuilder();
        string _geometry = "";
        bool _mesh;

        public bool Answer(Protocol channel, Protocol.Message msg)
        {
            if (msg.Code == "QUIT") return false;
            if (msg.Code == "CCL " || msg.Code == "CCLN")
            {
                _ccl.Append(msg.Data);
                foreach (var line in msg.Data.Split('\n').Where(l => l.Contains("Input Filename") || l.Contains("Blade File")))
                    _geometry = line.Substring(line.IndexOf('=') + 1).Trim();
            }
            else if (msg.Code == "PTSK")
            {
                string task = msg.Data;
                if (task == "generate mesh") _mesh = true;
                else if (task == "delete mesh") _mesh = false;
                else if (task.StartsWith("save state, "))
                    channel.WriteMessage(new Protocol.Message("PTSK", "TG State " + task.Substring(12) + "," + (task.EndsWith("general") ? _ccl.ToString() : "")));
                else if (task == "topology suspended") channel.WriteMessage(new Protocol.Message("PTSK", "topology suspended,no"));
                else if (task == "mesh exists") channel.WriteMessage(new Protocol.Message("PTSK", "mesh exists," + (_mesh ? "yes,no,no" : "no")));
                else if (task.StartsWith("save mesh, "))
                {
                    string file = task.Substring(11).Split('?')[0].Trim();
                    File.WriteAllText(file, "TurboGrid mesh (stand-in)\nGeometry: " + _geometry + "\n" + _ccl);
                    channel.WriteMessage(new Protocol.Message("FILE", file));
                }
            }
            channel.WriteMessage(new Protocol.Message("DONE", ""));
            return true;
        }
    }
}
