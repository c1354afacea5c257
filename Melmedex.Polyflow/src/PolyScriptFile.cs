/*
 * Writes and removes the batch files that launch the Polyflow solver from a command window.
 * WriteRsmScriptFiles first writes a wrapper, polyflowWin.bat, whose only command calls
 * polyflowWin64.bat. It then writes one solve file each for Win64, Win32 and Unix, all with the
 * same arguments and thread count. CleanupScriptFiles later deletes exactly those four names from
 * the same directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Melmedex.Polyflow
{
    internal class PolyScriptFile
    {
        #region Fields (2) 

        private readonly List<string> _args;
        private readonly int _numThreads;

        #endregion Fields 

        #region Constructors (1) 

        internal PolyScriptFile(IEnumerable<string> args, int numThreads)
        {
            _numThreads = numThreads;

            // A null argument list becomes an empty list, so _args is never null. The copy also
            // detaches the field from later changes to the caller's sequence.
            if (null != args)
                _args = new List<string>(args);
            else
                _args = new List<string>();
        }

        #endregion Constructors 

        #region Methods (4) 


        #region Public Methods (3) 


        /// <summary>
        /// Builds the command line with the executable first and each argument after it in order,
        /// and echoes both to the console. It then writes the batch file into workingDirectory,
        /// replacing any existing file of that name.
        /// </summary>
        internal static void WriteSolveBatFile(string executable, IEnumerable<string> args, string workingDirectory, string batFileName, int numThreads)
        {
            PFLAppArgList cmdArgList = new PFLAppArgList();
            cmdArgList.addArg(executable);
            foreach (string s in args)
            {
                cmdArgList.addArg(s);
            }
            

            Console.WriteLine("execName = [" + executable + "]");
            Console.WriteLine("argsList = [" + cmdArgList.ToString() + "]");

            // write the solve batch file
            StreamWriter fs = new StreamWriter(Path.Combine(workingDirectory, batFileName));
            // Every line ends in a bare '\n'. echo off comes first so the banner lines print only
            // their text, not the commands.
            fs.Write("echo off" + '\n');
            fs.Write("echo ======================================" + '\n');
            fs.Write("echo =====    Polyflow is running!    =====" + '\n');
            fs.Write("echo =====  Do not close this window! =====" + '\n');
            fs.Write("echo ======================================" + '\n');

            // MKL fast multiply configuration for multi-threaded runs
            if (numThreads > 1)
                fs.Write("set MKL_DISABLE_FAST_MM=1\n");

            // The command line is written last, after the optional MKL setting, so the variable is
            // already set when the solver starts. With numThreads of 1 or less the setting is left
            // out.
            fs.Write(cmdArgList + "\n");
            // Close flushes the buffered text to the file.
            fs.Close();
        }

        /// <summary>
        /// Write the .bat files needed to run Polyflow in a command window
        /// </summary>
        internal static void WriteRsmScriptFiles(string workingDirectory, int numThreads, IEnumerable<string> args)
        {
            // The wrapper refers to polyflowWin64.bat only by name, so the order of these calls
            // does not change any file's contents.
            WriteWindowsWrapperScriptFile(workingDirectory);
            // The third argument to getPolyflowExec is the only difference between the Win64 and
            // Win32 files. The Unix file takes its executable from getPolyflowLinuxExec but still
            // gets a .bat name.
            WriteSolveBatFile(Utilities.getPolyflowExec(PlatformID.Win32NT,"polyflow",false), args, workingDirectory, "polyflowWin64.bat", numThreads);
            WriteSolveBatFile(Utilities.getPolyflowExec( PlatformID.Win32NT, "polyflow", true), args, workingDirectory, "polyflowWin32.bat", numThreads);
            WriteSolveBatFile(Utilities.getPolyflowLinuxExec( "polyflow"), args, workingDirectory, "polyflowUnix.bat", numThreads);
        }

        /// <summary>
        /// Removes the four files that WriteRsmScriptFiles writes. Each one is checked first, so a
        /// missing file is skipped and a repeated call does nothing more.
        /// </summary>
        internal static void CleanupScriptFiles(string workingDirectory)
        {
            // Delete script files
            string file = Path.Combine(workingDirectory, "polyflowWin64.bat");
            if (File.Exists(file))
                File.Delete(file);

            file = Path.Combine(workingDirectory, "polyflowWin32.bat");
            if (File.Exists(file))
                File.Delete(file);

            file = Path.Combine(workingDirectory, "polyflowWin.bat");
            if (File.Exists(file))
                File.Delete(file);

            file = Path.Combine(workingDirectory, "polyflowUnix.bat");
            if (File.Exists(file))
                File.Delete(file);
        }

        #endregion Public Methods 

        #region Private Methods (1) 

        private static void WriteWindowsWrapperScriptFile(string workingDirectory)
        {
            // write the handler batch file
            StreamWriter fs = new StreamWriter(Path.Combine(workingDirectory, "polyflowWin.bat"));
            // The relative name is resolved from the command window's current directory, so the
            // wrapper finds the solve file when it is run from workingDirectory.
            fs.WriteLine("call polyflowWin64.bat");
            fs.Close();
        }

        #endregion Private Methods 


        #endregion Methods 
    }
}
