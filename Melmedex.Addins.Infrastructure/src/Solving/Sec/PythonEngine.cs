/*
 * Lazily creates one IronPython script engine shared by the whole process, with its module search
 * paths extended by the installed Python library folders. The Instance getter uses double-checked
 * locking: the volatile field is read without the lock, and only a caller that still finds it null
 * while holding the lock creates, configures and publishes the engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IronPython.Hosting;
using Microsoft.Scripting.Hosting;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    internal class PythonEngine
    {
        /// <remarks>Scripting Host</remarks>
        private static volatile ScriptEngine scriptEngine;

        /// <remarks>Ensures thread safety</remarks>
        private static readonly Object EngineCreationLock = new Object();

        /// <summary>
        /// Private, so the class cannot be instantiated and is reached only through the static
        /// Instance.
        /// </summary>
        private PythonEngine() {}

        internal static ScriptEngine Instance
        {
            get
            {
                if (scriptEngine == null)
                {
                    lock (EngineCreationLock)
                    {
                        // Checked again inside the lock because another thread may have created
                        // the engine while this one was waiting.
                        if (scriptEngine == null)
                        {
                            ScriptEngine engine = Python.CreateEngine();
                            ICollection<string> paths = engine.GetSearchPaths();

                            // Get the location of the standard IronPython module folder inside awp_root
                            // (because engine.SetSearchPaths() is not handling "%AWP_ROOT#%\Python\Lib"
                            // despite what the Microsoft.Scripting.Hosting documentation says).
                            string awpRoot = Environment.GetEnvironmentVariable(Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName);
                            string pathToPython = SecUtilities.GetBasePathToPython(Environment.OSVersion.Platform, 
                                                                                   SecUtilities.IsCurrentRunningPlatform64Bit());
                            // Replaces the %name% placeholder with the environment variable's
                            // value; if that variable is unset, the value is null and the
                            // placeholder is removed.
                            pathToPython = pathToPython.Replace("%" + Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.AwpRootEnvironmentVariableName + "%", awpRoot);

                            // Add the installed Python library folders to the existing search paths.
                            paths.Add(Path.Combine(pathToPython, "Lib"));
                            paths.Add(Path.Combine(pathToPython, "DLLs"));

                            // Unix gets one extra library folder under the same base path.
                            if (Environment.OSVersion.Platform == PlatformID.Unix)
                            {
                                paths.Add(Path.Combine(pathToPython, "lib/python2.6"));
                            }

                            engine.SetSearchPaths(paths);
                            // Published only after SetSearchPaths, so no other thread can get an
                            // engine whose search paths are not yet set.
                            scriptEngine = engine;
                        }
                    }
                }

                return scriptEngine;
            }
        }
    }
}
