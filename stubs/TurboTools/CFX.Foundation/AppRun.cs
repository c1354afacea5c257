// Stand-in for the outside CFX Foundation library: the command line of a program run, BladeGen's
// application information, and the folder of the user's report templates.
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.CFX.Foundation.App;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Utils
{
    /// <summary>The command line of a program run.</summary>
    public class CUEAppArgList
    {
        private readonly List<string> _args = new List<string>();
        public void addArg(string arg) { _args.Add(arg); }
        public void addArg(string name, string value) { _args.Add(name); _args.Add(value); }
        public override string ToString() { return string.Join(" ", _args); }
    }

    /// <summary>Where a BladeGen program (BladeGen, BladeBatch) lives: BladeGen/bin under the CFX root.</summary>
    public class BGAppInfo : AppInfoBase
    {
        public BGAppInfo(string workingDirectory, string program) : base(workingDirectory, program) { }

        public override string ProductSubdirectory() { return "BladeGen"; }

        /// <summary>Runs the program in the working directory to its end; a failure to start or an
        /// exit code other than 0 fails with the message, tied to the container.</summary>
        public void RunApp(CUEAppArgList args, string errorMessage, DataContainerReference container)
        {
            int exitCode;
            try
            {
                var runner = new CUEAppRunner();
                runner.Start(args, this);
                exitCode = runner.Join();
            }
            catch (Exception e) when (e is System.ComponentModel.Win32Exception || e is InvalidOperationException)
            {
                exitCode = -1;
            }
            if (exitCode != 0)
            {
                var failure = new UserReadableFailureException(errorMessage);
                failure.SetDataContainerReference(container);
                throw failure;
            }
        }
    }

    /// <summary>Folders of the user's files.</summary>
    public static class FilePaths
    {
        /// <summary>The folder of the user's own report templates (made when missing): the
        /// CFX_USER_TEMPLATES setting, else "templates" in the user's application data.</summary>
        public static string GetDefaultCustomTemplateDir(IQueryContext context)
        {
            string dir = Environment.GetEnvironmentVariable("CFX_USER_TEMPLATES")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CFX", "templates");
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
