/*
 * Lets processes pause at named points, configured through environment variables that are read
 * once when the class initializes. A sync point name is either given directly or taken from the
 * innermost ICommand or IQuery on the call stack, and is looked up in a text file of "name =
 * value" lines. Depending on the mode, the value is either a time to wait until or a count of
 * arrivals to wait for. In template mode, each name reached is instead appended to the file with
 * an empty value, so the file can be filled in later.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Security.AccessControl;
using System.Threading;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Methods that are intended to be used for debugging purposes the application (or add-ins) for complex multi process scenarios
    /// where it may be required to sync the execution of the processes at a specific internal location.
    /// </summary>
    public static class SyncPoints
    {
        #region private members

        /// <summary>
        /// Any non-empty value turns a flag on, including "0". The values are captured at type
        /// initialization, so changing the environment later in the process has no effect.
        /// </summary>
        private static readonly bool EnableSyncPoints = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(EnableSyncPointsEnvironmentVariableName));
        private static readonly bool UseTimeBasedSyncPoints = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(UseTimeBasedSyncPointsEnvironmentVariableName));
        private static readonly bool UseCounterBasedSyncPoints = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(UseCounterBasedSyncPointsEnvironmentVariableName));
        private static readonly string SyncPointsFilePath = Environment.GetEnvironmentVariable(SyncPointsFilePathEnvironmentVariableName);
        private static readonly bool GenerateSyncPointsTemplateFile = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable(GenerateSyncPointsTemplateFileEnvironmentVariableName));
        private static readonly object SyncPointFileGenerationLock = new object();

        #endregion

        #region environment variables

        private const string EnableSyncPointsEnvironmentVariableName = "WB_ENABLE_SYNC_POINTS";
        private const string SyncPointsFilePathEnvironmentVariableName = "SYNC_POINTS_FILE_PATH";
        private const string UseTimeBasedSyncPointsEnvironmentVariableName = "SYNC_POINTS_USE_TIME_BASED";
        private const string UseCounterBasedSyncPointsEnvironmentVariableName = "SYNC_POINTS_USE_COUNTER_BASED";
        private const string GenerateSyncPointsTemplateFileEnvironmentVariableName = "SYNC_POINTS_GENERATE_TEMPLATE_FILE";

        /// <summary>
        /// Gets all of the environment variables that are used in the sync points code.
        /// </summary>
        public static IEnumerable<string> EnvironmentVariablesUsed
        {
            get
            {
                yield return EnableSyncPointsEnvironmentVariableName;
                yield return SyncPointsFilePathEnvironmentVariableName;
                yield return UseTimeBasedSyncPointsEnvironmentVariableName;
                yield return UseCounterBasedSyncPointsEnvironmentVariableName;
                yield return GenerateSyncPointsTemplateFileEnvironmentVariableName;
            }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Creates the sync point only if the home command of the current callstack is an ICommand or IQuery.
        /// </summary>
        public static void SyncByCommandOfCurrentCallStack()
        {
            Sync(FindTypeOfCommandInCurrentStack());
        }

        /// <summary>
        /// Creates a sync point based off the type of the specified command.
        /// </summary>
        /// <param name="commandType">Type of the command.</param>
        public static void Sync(Type commandType)
        {
            Sync(commandType.ToString());
        }

        /// <summary>
        /// Creates a sync point with the specified name.
        /// </summary>
        /// <param name="syncPointName">Name of the sync point.  This name is used to find the line in the sync point file.</param>
        public static void Sync(string syncPointName)
        {
            // The enabled check comes first, so when sync points are off, even a null or empty
            // name returns silently instead of throwing.
            if (!EnableSyncPoints)
            {
                return;
            }

            if (string.IsNullOrEmpty(syncPointName))
            {
                throw new ArgumentNullException("syncPointName");
            }

            // Template generation takes precedence over both sync modes: the name is recorded and
            // no waiting happens.
            if (GenerateSyncPointsTemplateFile)
            {
                AppendSyncPointNameToSyncPointsFile(syncPointName, SyncPointsFilePath);
                return;
            }

            if (UseTimeBasedSyncPoints && UseCounterBasedSyncPoints)
            {
                throw new NotSupportedException("Using both time based & counter based sync points at the same time is not supported yet");
            }

            // If neither mode flag is set, an enabled sync point does nothing beyond the checks
            // above.
            if (UseTimeBasedSyncPoints)
            {
                ProcessSyncPoint(syncPointName, SyncPointsFilePath, ProcessTimeBasedSync);
            }

            if (UseCounterBasedSyncPoints)
            {
                ProcessSyncPoint(syncPointName, SyncPointsFilePath, ProcessCounterBasedSync);
            }

        }

        #endregion

        #region private methods

        private static Type FindTypeOfCommandInCurrentStack()
        {
            // The guard fails fast if either interface no longer exposes a method named Execute,
            // because the frame search below matches on that name.
            if (typeof(ICommand).GetMethod("Execute") == null || typeof(IQuery).GetMethod("Execute") == null)
            {
                throw new InvalidOperationException("The Execute method on ICommand or IQuery has been either removed or renamed!  This method must be updated to account for this change!");
            }

            var currentStack = new StackTrace();
            // Frames are scanned from the innermost outward, so a command executed inside another
            // command yields the inner command's type. Frames on types that implement neither
            // interface, and frames on other methods of a command, are skipped.
            for (var i = 0; i < currentStack.FrameCount; ++i)
            {
                MethodBase frameMethod = currentStack.GetFrame(i).GetMethod();

                //You can only declare a command or query in a class, therefore
                //we can safely cast to one of these interfaces.
                if (frameMethod.DeclaringType.GetInterface(typeof(ICommand).ToString()) != null
                    || frameMethod.DeclaringType.GetInterface(typeof(IQuery).ToString()) != null)
                {
                    //We've found the command or query.
                    //NOTE: This is dependent on the fact that ICommand and IQuery have an Execute method.
                    if (frameMethod.Name == "Execute" || frameMethod.Name == "ExecuteCommand")
                    {
                        return frameMethod.DeclaringType;
                    }
                }
            }

            // Reaching here means no command frame was found, so SyncByCommandOfCurrentCallStack
            // cannot be used outside command or query execution.
            throw new InvalidOperationException("Could not locate an ICommand or IQuery in the correct call stack.  Use the Sync() method instead and manually define the sync point");
        }

        private static void ProcessSyncPoint(string syncPointName, string syncPointsFilePath, Action<string, string> processSyncPointImplementation)
        {
            bool syncPointDefined;
            string syncPointValue = FetchSyncPointDataFromFile(syncPointName, syncPointsFilePath, out syncPointDefined);

            if (!syncPointDefined)
            {
                // no sync point found.  It's possible that it exists in another back-to-back process.
                return;
            }

            // The strategy receives the trimmed value text; each implementation parses it in its
            // own format, and parsing throws on a malformed value.
            processSyncPointImplementation(syncPointName, syncPointValue);
        }

        private static void ProcessTimeBasedSync(string syncPointName, string syncPointValue)
        {
            // The value is parsed with the invariant culture and compared against local
            // DateTime.Now, so a time already past returns at once; otherwise the thread polls
            // every 100 ms.
            var syncTimeForSyncPoint = DateTime.Parse(syncPointValue, CultureInfo.InvariantCulture);

            while (DateTime.Now < syncTimeForSyncPoint)
            {
                Thread.Sleep(100);
            }
        }

        private static void ProcessCounterBasedSync(string syncPointName, string syncPointValue)
        {
            var counterAmountToSyncTo = int.Parse(syncPointValue, CultureInfo.InvariantCulture);

            // The 4-byte named shared memory holds one int counter that every process opening the
            // same sync point name sees, so arrivals are counted across processes.
            using (var memoryMappedFile = MemoryMappedFile.CreateOrOpen("SP-" + syncPointName, 4))
            {
                using (var accessor = memoryMappedFile.CreateViewAccessor(0, 4))
                {
                    Semaphore incrementingSemaphore;

                    try
                    {
                        bool createdNew;
                        // The named semaphore has a single slot and serializes the
                        // read-increment-write of the counter across processes. If creating it
                        // throws because an existing one cannot be opened, the handler opens it
                        // with just the rights that WaitOne and Release need.
                        incrementingSemaphore = new Semaphore(1, 1, "Global\\SP" + syncPointName, out createdNew);
                    }
                    catch (WaitHandleCannotBeOpenedException)
                    {
                        incrementingSemaphore = Semaphore.OpenExisting("Global\\SP" + syncPointName,
                            SemaphoreRights.Modify | SemaphoreRights.Synchronize);
                    }

                    incrementingSemaphore.WaitOne();
                    int currentCounterAmount;
                    accessor.Read(0, out currentCounterAmount);
                    ++currentCounterAmount;
                    accessor.Write(0, currentCounterAmount);
                    incrementingSemaphore.Release();

                    // Example with a target of 3: the first two arrivals read 1 and 2 and enter
                    // the polling loop. The third writes 3 and returns at once, and the waiting
                    // ones return on their next poll.
                    if (currentCounterAmount >= counterAmountToSyncTo)
                    {
                        return;
                    }

                    while (true)
                    {
                        // Each poll reads the counter under the semaphore, so the read is ordered
                        // with other processes' increments, then sleeps 100 ms before retrying.
                        currentCounterAmount = 0;
                        incrementingSemaphore.WaitOne();
                        accessor.Read(0, out currentCounterAmount);
                        incrementingSemaphore.Release();

                        if (currentCounterAmount >= counterAmountToSyncTo)
                        {
                            return;
                        }

                        Thread.Sleep(100);
                    }
                }
            }
        }

        private static string FetchSyncPointDataFromFile(string syncPointName, string syncPointsFilePath, out bool syncPointDefined)
        {
            syncPointDefined = false;

            // The file path is needed only once a mode is active, so a missing path or file is
            // reported at the first sync point reached rather than at startup.
            if (string.IsNullOrEmpty(syncPointsFilePath))
            {
                throw new ArgumentNullException("syncPointsFilePath");
            }

            if (!File.Exists(syncPointsFilePath))
            {
                throw new InvalidOperationException("No sync points file found at path : " + syncPointsFilePath);
            }

            using (StreamReader sr = new StreamReader(syncPointsFilePath))
            {
                while (!sr.EndOfStream)
                {
                    var line = sr.ReadLine();
                    // Every line must split into exactly two parts on '=', so blank lines and
                    // values containing '=' throw. Names are compared after trimming and with
                    // exact case, and the first matching line wins.
                    var lineParts = line.Split('=');

                    if (lineParts.Length != 2)
                    {
                        throw new InvalidOperationException("Invalid format of line : " + line);
                    }

                    if (lineParts[0].Trim() == syncPointName)
                    {
                        syncPointDefined = true;
                        return lineParts[1].Trim();
                    }
                }
            }

            // The out flag, not the empty string, tells the caller the name was absent.
            return string.Empty;
        }

        private static void AppendSyncPointNameToSyncPointsFile(string syncPointName, string syncPointsFilePath)
        {
            // The lock serializes writers only within this process; the writer opens the file in
            // append mode, creating it if needed.
            lock (SyncPointFileGenerationLock)
            {
                using (var sw = new StreamWriter(syncPointsFilePath, true))
                {
                    // The line has the "name = " shape that FetchSyncPointDataFromFile accepts,
                    // leaving the value to be filled in.
                    sw.WriteLine(syncPointName + " = ");
                }
            }
        }

        #endregion
    }
}
