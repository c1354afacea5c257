// Stand-in for the external programs the TurboSystem add-in starts. The first argument names the program
// (the launcher scripts pass it), or the program's own file name does (NDFUserIO.exe):
//   BladeBatch a.bgi a.bgd      converts a BladeGen input file into a case file (.bgd: a header and the model)
//   BladeBatch a.bgd -TG dir n  writes the TurboGrid files of a case: dir/n.inf and the hub, shroud and profile curves
//   BladeGen -control-port N    the BladeGen editor: connects back to the add-in and answers its CUE messages
//   cfxtg -control-port N       the TurboGrid editor: keeps the CCL it is sent, reports its state, writes the mesh
//   cfx5gtmconv -def d -gtm g   writes the mesh file g from the state file d; cfx5export -cgns d writes d's CGNS mesh
//   NDFUserIO -o case.bgd n.ndf writes a case as a neutral data file; -i out.bgd n.ndf reads its blade rows back
//   cmd [/S] /C "tool args"     the Windows command shell as the add-in calls it: runs the BladeGen user IO tools
//                               GeomCompatCheck and VistaTFCompatCheck (-o case.bgd out.txt) named by any path,
//                               and VistaTFUIO (-o case.bgd case.geo < counts.txt: the throughflow geometry of a case
//                               sampled at the streamwise and spanwise counts read from standard input)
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
        // A copy of the program under a tool's name (NDFUserIO.exe) is that tool; otherwise the first argument names it.
        string self = Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location.Split('/', '\\').Last());
        bool named = self == "TurboSystemPrograms";
        string tool = !named ? self : argv.Length > 0 ? argv[0] : "";
        var args = argv.Skip(named ? 1 : 0).ToList();
        Console.WriteLine("{0} (stand-in) {1}", tool, string.Join(" ", args));
        try
        {
            switch (tool)
            {
                case "BladeBatch":
                    if (args.Count >= 4 && args[1] == "-TG") { WriteTurboGridFiles(File.ReadAllLines(args[0]), args[2], args[3]); return 0; }
                    if (args.Count == 2) { var bgi = File.ReadAllLines(args[0]); File.WriteAllLines(args[1], CaseHeader(bgi, Path.GetFileName(args[0])).Concat(bgi)); return 0; }
                    Console.Error.WriteLine("usage: BladeBatch in.bgi out.bgd | case.bgd -TG dir name");
                    return 2;
                case "BladeGen":
                case "cfxtg": return ServeEditor(tool, args);
                case "NDFUserIO": return NdfUserIO(args);
                case "cfx5gtmconv":
                    File.WriteAllText(args[args.IndexOf("-gtm") + 1], "TurboGrid mesh (stand-in)\n" + File.ReadAllText(args[args.IndexOf("-def") + 1]));
                    return 0;
                case "cfx5export":
                    string def = args[args.IndexOf("-cgns") + 1];
                    File.WriteAllText(Path.ChangeExtension(def, ".cgns"), "CGNS mesh (stand-in)\n" + File.ReadAllText(def));
                    return 0;
                case "cmd":
                    // Quotes are dropped and the command line split at blanks (the add-in's paths have none).
                    // The program is known by the end of its path (the separators may come through as "\\", "/" or not at all).
                    var line = string.Join(" ", args.SkipWhile(a => a.Length == 2 && a.StartsWith("/"))).Replace("\"", "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    string program = new[] { "GeomCompatCheck", "VistaTFCompatCheck", "VistaTFUIO" }.FirstOrDefault(p => line[0].EndsWith(p)) ?? line[0];
                    int input = line.IndexOf("<");   // "< file": the file is the program's standard input
                    if (input > 0) Console.SetIn(new StringReader(File.ReadAllText(line[input + 1])));
                    return Main(new[] { program }.Concat(line.Skip(1).TakeWhile(a => a != "<")).ToArray());
                case "GeomCompatCheck":
                case "VistaTFCompatCheck":
                    File.WriteAllLines(args[2], CompatCheck(tool, File.ReadAllLines(args[1])).Select(n => n.ToString()));
                    return 0;
                case "VistaTFUIO":
                    File.WriteAllLines(args[2], ThroughflowGeometry(File.ReadAllLines(args[1]), int.Parse(Console.ReadLine().Trim()), int.Parse(Console.ReadLine().Trim())));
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

    /// <summary>The editors (only they need the CUE protocol's library; NDFUserIO runs where that is not found).</summary>
    static int ServeEditor(string tool, List<string> args)
    {
        return tool == "BladeGen" ? Serve(args, new BladeGen().Answer) : Serve(args, new TurboGrid().Answer);
    }

    /// <summary>NDFUserIO -o case.bgd out.ndf writes the case as the one blade row of a neutral data file; -i out.bgd
    /// in.ndf reads one back: a single row becomes out.bgd, several become one case per row beside out.bgd, out_&lt;row&gt;.bgd, and the
    /// list of their names in &lt;out&gt;_BladerowNames.txt for the user to choose from.</summary>
    static int NdfUserIO(List<string> args)
    {
        if (args[0] == "-o")
        {
            File.WriteAllText(args[2], "NDF (stand-in)\nBladerow: " + Path.GetFileNameWithoutExtension(args[1]) + "\n" + File.ReadAllText(args[1]).TrimEnd('\n') + "\nEnd Bladerow\n");
            return 0;
        }
        var rows = new List<KeyValuePair<string, List<string>>>();
        foreach (var line in File.ReadAllLines(args[2]))
        {
            if (line.StartsWith("Bladerow: ")) rows.Add(new KeyValuePair<string, List<string>>(line.Substring(10).Trim(), new List<string>()));
            else if (line != "End Bladerow" && rows.Count > 0) rows.Last().Value.Add(line);
        }
        if (rows.Count == 0) return 1;
        string dir = Path.GetDirectoryName(Path.GetFullPath(args[1]));
        if (rows.Count == 1) { File.WriteAllLines(args[1], rows[0].Value); return 0; }
        foreach (var row in rows) File.WriteAllLines(Path.Combine(dir, Path.GetFileNameWithoutExtension(args[1]) + "_" + row.Key + ".bgd"), row.Value);
        File.WriteAllLines(Path.Combine(dir, Path.GetFileNameWithoutExtension(args[1]) + "_BladerowNames.txt"), rows.Select(r => r.Key));
        return 0;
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

    /// <summary>What a BladeGen case uses that the geometry editor or the throughflow code cannot take, as the
    /// checkers report it: GeomCompatCheck gives the format version, then the counts of %Cam-vs-%Cam thickness
    /// curves, End Angle angle curves, hub and shroud gap layers, hub and shroud offset layers; VistaTFCompatCheck
    /// the counts of intermediate angle and thickness layers (beyond hub and shroud; -1 where a curve is not closed) and
    /// the two spanwise distribution codes (0: general).</summary>
    static int[] CompatCheck(string tool, string[] model)
    {
        int Count(string text) { return model.Count(l => l.Trim() == text); }
        if (tool == "GeomCompatCheck")
            return new[] { 1, Count("HorizDim=PercentCamber"), Count("DefinitionType=EndAngle"), Count("Begin HubGapLayer"),
                Count("Begin ShroudGapLayer"), Count("Begin HubOffsetLayer"), Count("Begin ShroudOffsetLayer") };
        // a curve block left open makes the layer count -1: the check failed
        return new[] { Count("Begin AngleCurve") != Count("End AngleCurve") ? -1 : Math.Max(0, Count("Begin AngleCurve") - 2),
            Count("Begin ThicknessCurve") != Count("End ThicknessCurve") ? -1 : Math.Max(0, Count("Begin ThicknessCurve") - 2),
            Count("SpanwiseDistribution=Radial") > 0 ? 2 : 0, 0 };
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

    /// <summary>A model's "key=value" (or "key = value") setting, else the fallback.</summary>
    static string Value(string[] model, string key, string fallback)
    {
        var l = model.FirstOrDefault(x => x.Trim().StartsWith(key + "=") || x.Trim().StartsWith(key + " ="));
        return l == null ? fallback : l.Substring(l.IndexOf('=') + 1).Trim();
    }

    /// <summary>The header of a case file: line 1 ends in the format version (its fifth word; versions above 30 have
    /// six header lines), line 7 holds the codes of the component (1 radial compressor or pump impeller, 2 other
    /// impeller, 3 stator, 4 diffuser), the configuration (1 compressor, 2 pump, 3 turbine, 4 fan), the rotation (1
    /// positive, 2 negative) and the units (1 MM, 2 CM, 3 M, 4 IN, 5 FT); 0 where the model does not say.</summary>
    static string[] CaseHeader(string[] model, string source)
    {
        string device = Value(model, "DeviceType", ""), component = Value(model, "ComponentType", "");
        int configuration = Array.IndexOf(new[] { "Compressor", "Pump", "Turbine", "Fan" }, device) + 1;
        int componentCode = component == "Stator" ? 3 : component == "Diffuser" ? 4 : configuration == 0 ? 0
            : Value(model, "ConfigurationType", "") == "Radial" && configuration <= 2 ? 1 : 2;
        return new[]
        {
            "BladeGen case (stand-in) version 32",
            "Source: " + source,
            "Main blades: " + Value(model, "NumMainBlades", "1"),
            "Device: " + device + " " + Value(model, "ConfigurationType", ""),
            "Blade rows: 1",
            "Component Configuration Rotation Units",
            string.Join(" ", componentCode, configuration, Array.IndexOf(new[] { "Positive", "Negative" }, Value(model, "RotationType", "")) + 1,
                Array.IndexOf(new[] { "MM", "CM", "M", "IN", "FT" }, Value(model, "GeometryUnits", "").ToUpperInvariant()) + 1),
        };
    }

    /// <summary>The points of a curve block starting at line start ("Begin name" ... "End name"), its Bezier segments
    /// evaluated at 20 points each, the others taken as the polyline of their data.</summary>
    static List<double[]> Polyline(string[] model, int start)
    {
        var points = new List<double[]>();
        var data = new List<double[]>();
        string end = "End " + model[start].Trim().Substring(6), type = "Linear";
        for (int i = start + 1; i < model.Length && model[i].Trim() != end; i++)
        {
            string l = model[i].Trim();
            if (l.StartsWith("CurveType=")) type = l.Substring(10);
            else if (l.StartsWith("(")) data.Add(l.Trim('(', ')', ' ').Split(',').Select(v => double.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray());
            else if (l == "End Data")
            {
                if (type != "Bezier") points.AddRange(data);
                else for (int k = 0; k <= 20; k++)
                {
                    // de Casteljau at t = k/20
                    var p = data.Select(d => (double[])d.Clone()).ToList();
                    for (int n = p.Count - 1; n > 0; n--)
                        for (int j = 0; j < n; j++) p[j] = new[] { p[j][0] + (p[j + 1][0] - p[j][0]) * k / 20, p[j][1] + (p[j + 1][1] - p[j][1]) * k / 20 };
                    points.Add(p[0]);
                }
                data.Clear();
            }
        }
        return points;
    }

    /// <summary>count points along a polyline, evenly spaced by arc length between fractions a and b of its length.</summary>
    static List<double[]> Resample(List<double[]> line, int count, double a = 0, double b = 1)
    {
        var length = new List<double> { 0 };
        for (int i = 1; i < line.Count; i++) length.Add(length[i - 1] + Math.Sqrt(Math.Pow(line[i][0] - line[i - 1][0], 2) + Math.Pow(line[i][1] - line[i - 1][1], 2)));
        var result = new List<double[]>();
        for (int k = 0; k < count; k++)
        {
            double s = (a + (b - a) * k / Math.Max(1, count - 1)) * length.Last();
            int i = length.FindIndex(x => x >= s);
            i = Math.Max(1, i < 0 ? line.Count - 1 : i);
            double f = length[i] == length[i - 1] ? 0 : (s - length[i - 1]) / (length[i] - length[i - 1]);
            result.Add(new[] { line[i - 1][0] + f * (line[i][0] - line[i - 1][0]), line[i - 1][1] + f * (line[i][1] - line[i - 1][1]) });
        }
        return result;
    }

    /// <summary>The value of a curve y(x) at x, linear between its points.</summary>
    static double At(List<double[]> curve, double x)
    {
        int i = curve.FindIndex(p => p[0] >= x);
        if (i <= 0) return curve[i < 0 ? curve.Count - 1 : 0][1];
        return curve[i - 1][1] + (x - curve[i - 1][0]) / (curve[i][0] - curve[i - 1][0]) * (curve[i][1] - curve[i - 1][1]);
    }

    /// <summary>VistaTFUIO: the throughflow geometry of a case: hub and shroud each at the streamwise count of points
    /// over the passage, the quasi-orthogonal grid (streamwise x spanwise) between them, then the blade: at each span
    /// the streamwise points from leading to trailing edge along the span's line with the angle and thickness there, both spanwise linear
    /// between the hub and shroud layers' curves (against the percentage of the blade's meridional length).</summary>
    static List<string> ThroughflowGeometry(string[] model, int streamwise, int spanwise)
    {
        if (streamwise < 2 || spanwise < 2) throw new ArgumentException("the streamwise and spanwise counts must be at least 2");
        List<double[]> Block(string name) { int i = Array.FindIndex(model, l => l.Trim() == "Begin " + name); return i < 0 ? null : Polyline(model, i); }
        List<List<double[]>> Layers(string name) { return Enumerable.Range(0, model.Length).Where(i => model[i].Trim() == "Begin " + name).Select(i => Polyline(model, i)).ToList(); }
        string F(double v) { return v.ToString("0.######", CultureInfo.InvariantCulture); }
        List<double[]> hubLine = Block("HubCurve"), shroudLine = Block("ShroudCurve"), le = Block("LeadingEdgeCurve"), te = Block("TrailingEdgeCurve");
        if (hubLine == null || shroudLine == null || hubLine.Count < 2 || shroudLine.Count < 2) throw new InvalidDataException("the case has no hub and shroud curves");
        List<double[]> hub = Resample(hubLine, streamwise), shroud = Resample(shroudLine, streamwise);
        var angles = Layers("AngleCurve");
        var thicknesses = Layers("ThicknessCurve");
        var geo = new List<string>
        {
            "Vista TF geometry (stand-in)",
            "Units " + Value(model, "GeometryUnits", "M") + " Blades " + Value(model, "NumMainBlades", "1"),
            "Streamwise " + streamwise + " Spanwise " + spanwise,
            "Hub",
        };
        geo.AddRange(hub.Select(p => F(p[0]) + " " + F(p[1])));
        geo.Add("Shroud");
        geo.AddRange(shroud.Select(p => F(p[0]) + " " + F(p[1])));
        geo.Add("Grid");
        for (int j = 0; j < spanwise; j++)
        {
            double s = (double)j / (spanwise - 1);
            geo.Add(string.Join(" ", hub.Select((h, i) => F(h[0] + s * (shroud[i][0] - h[0])) + "," + F(h[1] + s * (shroud[i][1] - h[1])))));
        }
        if (le == null || te == null) return geo;
        // the blade's meridional line at each span runs between its leading and trailing edge points at that span
        geo.Add("Blade (z r angle thickness)");
        for (int j = 0; j < spanwise; j++)
        {
            double s = (double)j / (spanwise - 1);
            double[] a = Resample(le, 1, s, s)[0], b = Resample(te, 1, s, s)[0];
            var spanLine = Resample(hubLine, 200).Zip(Resample(shroudLine, 200), (h, t) => new[] { h[0] + s * (t[0] - h[0]), h[1] + s * (t[1] - h[1]) }).ToList();
            int Near(double[] p) { return spanLine.Select((q, k) => new { k, d = Math.Pow(q[0] - p[0], 2) + Math.Pow(q[1] - p[1], 2) }).OrderBy(x => x.d).First().k; }
            int first = Near(a), last = Near(b);
            var blade = Resample(Math.Abs(last - first) < 1 ? new List<double[]> { a, b } : spanLine.GetRange(Math.Min(first, last), Math.Abs(last - first) + 1), streamwise);
            geo.Add("Span " + F(s));
            for (int i = 0; i < streamwise; i++)
            {
                double percent = 100.0 * i / (streamwise - 1);
                double angle = angles.Count == 0 ? 0 : At(angles[0], percent) + s * (At(angles.Last(), percent) - At(angles[0], percent));
                double thickness = thicknesses.Count == 0 ? 0 : At(thicknesses[0], percent) + s * (At(thicknesses.Last(), percent) - At(thicknesses[0], percent));
                geo.Add(F(blade[i][0]) + " " + F(blade[i][1]) + " " + F(angle) + " " + F(thickness));
            }
        }
        return geo;
    }

    /// <summary>Writes dir/name.inf naming the case's hub, shroud and profile curve files, and those files.</summary>
    static void WriteTurboGridFiles(string[] model, string dir, string name)
    {
        Directory.CreateDirectory(dir);
        foreach (var curve in new[] { "HubCurve", "ShroudCurve", "LeadingEdgeCurve" })
            File.WriteAllLines(Path.Combine(dir, name + "_" + curve + ".crv"), Curve(model, curve).Select(p => string.Join(" ", p.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))));
        File.WriteAllLines(Path.Combine(dir, name + ".inf"), new[]
        {
            "Axis of Rotation: Z",
            "Geometry Units: " + Value(model, "GeometryUnits", "M"),
            "Number of Blade Sets: " + Value(model, "NumMainBlades", "1"),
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
                    else if (task == "New Session") _case = CaseHeader(new string[0], "New Session");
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

    /// <summary>The TurboGrid editor: keeps the CCL and geometry it is sent, makes a mesh on request (each a change it
    /// notes with SCHG), reports its state (the CCL it holds) and writes the mesh file with its FILE message.</summary>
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
                channel.WriteMessage(new Protocol.Message("SCHG", ""));
                foreach (var line in msg.Data.Split('\n').Where(l => l.StartsWith("> readinf filename =")))
                {
                    // "> readinf filename = <path with \, for commas>[, ignoreBladeNames=true]": the INF is read now
                    string file = System.Text.RegularExpressions.Regex.Split(line.Substring(20).Trim(), @"(?<!\\), ")[0].Replace("\\,", ",");
                    _geometry = file + "\n" + string.Join("\n", File.ReadAllLines(file));
                }
            }
            else if (msg.Code == "PTSK")
            {
                string task = msg.Data;
                if (task == "generate mesh") { _mesh = true; channel.WriteMessage(new Protocol.Message("SCHG", "")); }
                else if (task == "delete mesh") _mesh = false;
                else if (task.StartsWith("save state, "))
                    channel.WriteMessage(new Protocol.Message("PTSK", "TG State " + task.Substring(12) + "," + (task.EndsWith("general") ? _ccl.ToString() : "")));
                else if (task == "topology suspended") channel.WriteMessage(new Protocol.Message("PTSK", "topology suspended,no"));
                else if (task == "mesh exists") channel.WriteMessage(new Protocol.Message("PTSK", "mesh exists," + (_mesh ? "yes,no,no" : "no")));
                else if (task.StartsWith("save mesh, "))
                {
                    string file = task.Substring(11).Split('?')[0].Trim();
                    File.WriteAllText(file, "TurboGrid mesh (stand-in)\nGeometry: " + _geometry + "\nCCL:\n" + _ccl);
                    channel.WriteMessage(new Protocol.Message("FILE", file));
                }
            }
            channel.WriteMessage(new Protocol.Message("DONE", ""));
            return true;
        }
    }
}
