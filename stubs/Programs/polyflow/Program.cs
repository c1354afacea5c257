// Stand-in for the external polyflow programs: reads the files and arguments the Polyflow add-in
// writes and writes the files it reads. The first argument names the program (the launcher scripts
// pass it). POLYFLOW_STANDIN_HOLD=<seconds> keeps the interactive tools (and a solve) running that long.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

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
                case "polydata_core":
                case "polydata": return Polydata(tool, args);
                case "polypref": return Polypref(args);
                case "polyfuse": return Polyfuse(args);
                case "polyflow": return Solver(args);
                case "polymat": case "polystat": case "polycurve": case "polydiag": case "polylst": case "cfdpost":
                    return Viewer(tool, args);
                default:
                    Console.Error.WriteLine("unknown program '{0}'", tool);
                    return 2;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("*** FATAL ERROR");
            Console.WriteLine(e.Message);
            Console.WriteLine("end of ERROR");
            return 1;
        }
    }

    static string Value(List<string> args, params string[] flags)
    {
        int i = args.FindIndex(a => flags.Contains(a));
        return i >= 0 && i + 1 < args.Count ? args[i + 1] : null;
    }

    static void Hold()
    {
        int seconds;
        if (int.TryParse(Environment.GetEnvironmentVariable("POLYFLOW_STANDIN_HOLD"), out seconds) && seconds > 0)
            Thread.Sleep(seconds * 1000);
    }

    static List<string> ReadInput()
    {
        var lines = new List<string>();
        if (!Console.IsInputRedirected)
            return lines;
        string line;
        while ((line = Console.In.ReadLine()) != null)
            lines.Add(line);
        return lines;
    }

    static void Block(string kind, string text)
    {
        Console.WriteLine("***  " + kind);
        Console.WriteLine(text);
        Console.WriteLine("end of " + kind);
    }

    // ---- polydata / polydata_core: edit, update, check, convert ----

    static int Polydata(string tool, List<string> args)
    {
        if (args.Contains("-CONV"))
            return Convert(ReadInput());

        string mesh = Value(args, "-MESH");
        string dat = Value(args, "-ID", "-NEW");
        if (args.Contains("-CHECK"))
        {
            ReadInput();
            if (mesh == null || !File.Exists(mesh))
                Block("INCONSISTENCY", "Inconsistency between data and mesh files");
            else if (dat == null || !File.Exists(dat) || !File.ReadAllText(dat).Contains("BEGIN OPEN"))
                Block("ERROR", "Invalid update of the data structure");
            return 0;
        }

        bool batch = args.Contains("-UPDATE");
        string lok = "polydata.lok";
        if (!batch)
            File.WriteAllText(lok, Process.GetCurrentProcess().Id + Environment.NewLine);
        if (batch)
            ReadInput();
        else
            Hold();

        if (dat == null)
        {
            Block("ERROR", "Error in input: no data file given");
            return 1;
        }
        var setup = args.Contains("-NEW") || !File.Exists(dat) ? NewSetup(args) : File.ReadAllLines(dat).ToList();
        // the mesh given on the command line replaces the one of the setup
        int m = setup.FindIndex(l => l.StartsWith("MESH "));
        if (m >= 0 && mesh != null)
            setup[m] = "MESH " + mesh;
        File.WriteAllLines(dat, setup);
        WritePub(setup);
        if (File.Exists(lok))
            File.Delete(lok);
        Console.WriteLine("Setup saved in {0}", dat);
        return 0;
    }

    static List<string> NewSetup(List<string> args)
    {
        var lines = new List<string> { "# Polyflow data file", "# written by the polydata stand-in", "VERSION 21.1",
                                       "BEGIN OPEN", "TASK_FEM" };
        lines.Add("MESH " + (Value(args, "-MESH") ?? "undefined"));
        lines.Add("MODE " + (args.Contains("-EXTRUSION") ? "EXTRUSION" : args.Contains("-BLOWMOLDING") ? "BLOWMOLDING" : "GENERIC"));
        AddFile(lines, "RESULTS", Value(args, "-FRES", "-URES"), args.Contains("-URES"));
        AddFile(lines, "RESTART", Value(args, "-FRST", "-URST"), args.Contains("-URST"));
        AddFile(lines, "CSV", Value(args, "-FCSV", "-UCSV"), args.Contains("-UCSV"));
        lines.Add("ENDOF OPEN");
        return lines;
    }

    static void AddFile(List<string> lines, string key, string file, bool unformatted)
    {
        if (file != null)
            lines.Add(key + " " + file + (unformatted ? " unformatted" : " formatted"));
    }

    // polydata.pub: the files the setup reads, each name followed by its kind and format
    static void WritePub(List<string> setup)
    {
        var pub = new List<string> { setup.FirstOrDefault(l => l.StartsWith("TASK_")) ?? "TASK_FEM" };
        foreach (var line in setup)
        {
            var parts = line.Split(' ');
            string kind = parts[0] == "RESULTS" ? "polyflow_result_file" : parts[0] == "RESTART" ? "polyflow_restart_file"
                        : parts[0] == "CSV" ? "polyflow_csv_file" : parts[0] == "MESH" ? "polyflow_mesh_file" : null;
            if (kind == null || parts.Length < 2)
                continue;
            pub.Add(parts[1]);
            pub.Add(kind);
            pub.Add(parts.Length > 2 ? parts[2] : "formatted");
        }
        File.WriteAllLines("polydata.pub", pub);
    }

    // console: menu, import kind (7 fluent, 5 gambit, 4 polycem), source file, mesh to write
    static int Convert(List<string> console)
    {
        if (console.Count < 4 || !File.Exists(console[2]))
        {
            Block("ERROR", "Error in input: mesh file to convert not found");
            return 1;
        }
        string kind = console[1] == "7" ? "fluent" : console[1] == "5" ? "gambit" : "polycem";
        var mesh = new List<string> { "POLYFLOW MESH", "SOURCE " + kind + " " + console[2] };
        mesh.AddRange(File.ReadAllLines(console[2]));
        File.WriteAllLines(console[3], mesh);
        Console.WriteLine("CONVERSION INFORMATION");
        Console.WriteLine(" {0} mesh {1} converted into {2}", kind, console[2], console[3]);
        Console.WriteLine("end of INFORMATION");
        return 0;
    }

    // ---- polypref: polyflow|polydata <p3rc> [-default] ----

    static int Polypref(List<string> args)
    {
        if (args.Count < 2)
            return 2;
        if (!args.Contains("-default"))
        {
            Hold();
            return 0;
        }
        var lines = new List<string> { args[0] == "polyflow" ? "_Preferences_for_Polyflow_" : "_Preferences_for_Polydata_" };
        if (args[0] == "polyflow")
            lines.AddRange(new[] { "OMP_NUM_THREADS", "1", "ExpertSystem", "full (default)" });
        else
            lines.AddRange(new[] { "p3rc", "1", "GRAPHIC_MODE NONE" });
        File.WriteAllLines(args[1], lines);
        return 0;
    }

    // ---- polyfuse: -MGR [-f <fus>] [-batch <mesh> [-merge]] ----

    static int Polyfuse(List<string> args)
    {
        string output = Value(args, "-batch");
        if (output == null)
        {
            Hold();
            return 0;
        }
        string fus = Value(args, "-f");
        if (fus == null || !File.Exists(fus))
        {
            Block("ERROR", "Error in input: fusion file not found");
            return 1;
        }
        var mesh = new List<string> { "POLYFLOW MESH", "FUSED " + fus + (args.Contains("-merge") ? " merged" : "") };
        foreach (var part in File.ReadAllLines(fus).Where(File.Exists))
            mesh.AddRange(File.ReadAllLines(part));
        File.WriteAllLines(output, mesh);
        return 0;
    }

    // ---- the solver: [options] -ID <dat> -OUT <lst> ----

    static int Solver(List<string> args)
    {
        string dat = Value(args, "-ID");
        string lst = Value(args, "-OUT") ?? "polyflow.lst";
        var listing = new List<string> { "POLYFLOW (stand-in) 21.1", "arguments: " + string.Join(" ", args) };
        if (dat == null || !File.Exists(dat))
        {
            listing.AddRange(new[] { "*** FATAL ERROR", "data file not found: " + dat, "end of ERROR" });
            File.WriteAllLines(lst, listing);
            return 1;
        }
        Hold();
        var setup = File.ReadAllLines(dat);
        string mesh = setup.Where(l => l.StartsWith("MESH ")).Select(l => l.Substring(5)).FirstOrDefault();
        listing.Add("data file: " + dat);
        listing.Add("mesh file: " + mesh);
        var csv = new List<string> { "iteration,residual" };
        // progress messages, where the add-in watches a running solve: temporary/polyflow/message_from_polyflow.<n>
        string messages = Directory.CreateDirectory(Path.Combine("temporary", "polyflow")).FullName;
        for (int i = 1; i <= 3; i++)
        {
            double residual = Math.Pow(10, -2 * i);
            File.WriteAllText(Path.Combine(messages, "message_from_polyflow." + i), string.Format("<text>iteration {0}</text><percen>{1}</percen>\n", i, 100 * i / 3));
            listing.Add(string.Format("iteration {0}  residual {1:E3}", i, residual));
            csv.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1:E3}", i, residual));
        }
        listing.Add("Successful end of run");

        File.WriteAllLines("polyflow.p_res", new[] { "POLYFLOW RESULTS", "from " + dat });
        File.WriteAllLines("polyflow.p_rst", new[] { "POLYFLOW RESTART", "from " + dat });
        File.WriteAllLines("polyflow.csv", csv);
        var pub = new List<string>();
        PubBlock(pub, "last result", "polyflow.p_res", "polyflow_result_file");
        PubBlock(pub, "last restart", "polyflow.p_rst", "polyflow_restart_file");
        PubBlock(pub, "last csv", "polyflow.csv", "polyflow_csv_file");
        if (mesh != null && File.Exists(mesh))
        {
            // the mesh of the last result is the solver's own output (the solution deletes its outputs on reset), not the setup's input mesh
            File.Copy(mesh, "last_result.msh", true);
            PubBlock(pub, "last mesh", "last_result.msh", "polyflow_mesh_file");
        }
        File.WriteAllLines("last_result.pub", pub);
        Directory.CreateDirectory("Outputs");
        File.WriteAllLines(Path.Combine("Outputs", "cfx.res"), new[] { "CFX RESULTS (stand-in)", "from " + dat });
        File.WriteAllLines(lst, listing);
        return 0;
    }

    // block layout read by the add-in: BEGIN, id, tag, file, kind, format
    static void PubBlock(List<string> pub, string tag, string file, string kind)
    {
        pub.AddRange(new[] { "BEGIN BLOCK", (pub.Count / 7 + 1).ToString(), tag, file, kind, "formatted", "END BLOCK" });
    }

    // ---- polymat, polystat, polycurve, polydiag, polylst, cfdpost: open the given files ----

    static int Viewer(string tool, List<string> args)
    {
        string file = tool == "cfdpost" ? Value(args, "-res") : tool == "polylst" ? args.FirstOrDefault() : null;
        if (file != null && !File.Exists(file))
        {
            Console.Error.WriteLine("{0}: file not found: {1}", tool, file);
            return 1;
        }
        Hold();
        return 0;
    }
}
