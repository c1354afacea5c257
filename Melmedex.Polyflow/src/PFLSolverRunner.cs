/*
 * Watches a solver run from a polling loop and turns files that the solver drops into framework
 * actions. A file named with the prefix plus "_send_request_acle_release_" publishes a
 * RequestAcleReleaseEvent and is then deleted. Numbered "message_from_*" files under
 * temporary/polyflow carry progress text that feeds an IProgressMonitor. Progress is reported as
 * increments, so _oldprec carries the last percentage from one message to the next. PFLAppArgList
 * builds a space-separated argument string, quoting entries, and can read a value back by its
 * leading key.
 */
namespace Melmedex.Polyflow
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Text;
    using System.Threading;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.JobManager.Data;
    using Melmedex.Utilities;
    #endregion
    /// <summary>
    /// Each instance keeps its own last percentage, so one instance should serve one run; sharing
    /// it across runs would mix their increments.
    /// </summary>
    public class PolyflowACLEManager
    {

        // The main solver process.
        private PolyflowCommunicator _runner;

        /// <summary>
        /// Polled only by EnterLoop; EnterLoopForSolverTask uses the task's own WorkingDirectory
        /// instead.
        /// </summary>
        private string _workdir;
        private string _prefix;
        /// <summary>
        /// File name only, joined to the working directory; when null or empty, message examination
        /// never starts.
        /// </summary>
        private string _lok;
        private IProgressMonitor _monitor;
        /// <summary>
        /// Last accepted percentage; starting at 0 makes the first message's increment equal its
        /// full value.
        /// </summary>
        private double _oldprec;

        /// <summary>
        /// PolyflowACLEManager Constructor.
        /// </summary>
        public PolyflowACLEManager(PolyflowCommunicator runner, string workdir, string prefix, string lokfile, IProgressMonitor monitor)
        {
            _runner = runner;
            _workdir = workdir;
            _prefix = prefix;
            _lok = lokfile;
            _monitor = monitor;

            _oldprec = 0.0;
        }

        /// <summary>
        /// Runs until the communicator stops or its process exits, so it blocks and belongs on its
        /// own thread.
        /// </summary>
        public void EnterLoop(object parameter)
        {
            string fileACLErelease
                = _prefix + "_send_request_acle_release_";
            string fileFullPathACLErelease = Path.Combine(_workdir, fileACLErelease);
            string fileToDeleteACLErelease = _prefix + "_request_acle_release_done_";
            string fileFullPathToDeleteACLErelease = Path.Combine(_workdir, fileToDeleteACLErelease);

            string fileLoKFullPath = "";
            if (!String.IsNullOrEmpty(_lok))
            {
                fileLoKFullPath = Path.Combine(_workdir, _lok);
            }

            while (_runner.isRunning())
            {
                if (_runner.Process.HasExited)
                {
                    break;
                }
                // Waiting up to one second on the process doubles as the poll interval and returns
                // at once if the solver exits.
                _runner.Process.WaitForExit(1000);

                if (File.Exists(fileFullPathACLErelease))
                {
                    Console.WriteLine("sending a request ACLE release event ..");
                    EventManager.FrameworkInstance.PublishAndWait(new RequestAcleReleaseEvent("PFL"));
                    Console.WriteLine("sending a request ACLE release event .. done");
                    // The request file is deleted only after PublishAndWait returns, so one file
                    // yields one event; left in place, it would be republished on every poll.
                    File.Delete(fileFullPathACLErelease);
                    Console.WriteLine("==> file {0} deleted", fileFullPathACLErelease);
                }
            }
        }

        public void EnterLoopForSolverTask(Object data)
        {
            // The object parameter must hold exactly this pair type; anything else throws
            // InvalidCastException here, before the loop starts.
            KeyValuePair<SolverTask, IOwnWorkingDirectory> solverTask = (KeyValuePair<SolverTask, IOwnWorkingDirectory>)data;

            string fileACLErelease
                = _prefix + "_send_request_acle_release_";
            string fileFullPathACLErelease = Path.Combine(solverTask.Value.WorkingDirectory, fileACLErelease);
            string fileToDeleteACLErelease = _prefix + "_request_acle_release_done_";
            string fileFullPathToDeleteACLErelease = Path.Combine(solverTask.Value.WorkingDirectory, fileToDeleteACLErelease);

            string fileLoKFullPath = "";
            if (!String.IsNullOrEmpty(_lok))
            {
                fileLoKFullPath = Path.Combine(solverTask.Value.WorkingDirectory, _lok);
            }

            // Polls every 100 ms for as long as the task reports running; release requests are
            // handled as in EnterLoop.
            while (solverTask.Key.IsRunning())
            {
                Thread.Sleep(100);

                if (File.Exists(fileFullPathACLErelease))
                {
                    Console.WriteLine("sending a request ACLE release event ..");
                    EventManager.FrameworkInstance.PublishAndWait(new RequestAcleReleaseEvent("PFL"));
                    Console.WriteLine("sending a request ACLE release event .. done");
                    File.Delete(fileFullPathACLErelease);
                    Console.WriteLine("==> file {0} deleted", fileFullPathACLErelease);
                }

                // from Polyflow Lok Manager
                if (File.Exists(fileLoKFullPath))
                {
                    // Poly1 is running
                    if (solverTask.Key.RunMode == JobRunMode.ASYNCHRONOUS_RUN)
                    {
                        // Only asynchronous runs parse progress messages. With no LoK name the
                        // path is empty, and File.Exists returns false for that, so this branch is
                        // never reached.
                        ExaminePolyflowLokManager(solverTask.Value.WorkingDirectory);
                    }
                }
                // end of from Polyflow Lok Manager
            }            
        }     

        /// <summary>
        /// Chooses the newest message file by its numeric suffix and hands it to
        /// ExaminePolyflowLokManager2; a missing directory or no matching files ends the call
        /// quietly.
        /// </summary>
        public void ExaminePolyflowLokManager(string workingDirectory)
        {
            string _tmpdir;
            
            _tmpdir = Path.Combine(workingDirectory, "temporary");
            if (!Directory.Exists(_tmpdir))
            {
                // no directory: no message
                return;
            }
            _tmpdir = Path.Combine(_tmpdir, "polyflow");
            if (!Directory.Exists(_tmpdir))
            {
                // no directory: no message
                return;
            }
            DirectoryInfo
                di = new DirectoryInfo(_tmpdir);

            FileInfo[]
                fileInfos = di.GetFiles("message_from_*");

            bool nomessage = true;
            String fileName = null;
            int i = 0;
            // Example: message_from_x.3 and message_from_x.12 give indices 3 and 12, and the
            // comparison is numeric, so .12 wins over .3.
            foreach (FileInfo fi in fileInfos)
            {
                string __fileName = Path.Combine(_tmpdir, fi.Name);

                // catch file index
                String index = null;
                for(int k=0; k<fi.Name.Length; k++)
                {	
                    if(fi.Name[k] == '.')
                    {
                        for (int j = k + 1; j < fi.Name.Length; j++)
                        {
                            index += fi.Name[j];
                        }
                        break;
                    }
                }
                // The text after the first '.' is taken as the message index; a name with no '.'
                // leaves index null, which counts as 0, and a file with a non-numeric suffix is
                // skipped.
                int _i = 0;
                if (index != null && !Int32.TryParse(index, out _i))
                {
                    continue;
                }

                // The strict comparison against a start of 0 means an index of 0 never becomes the
                // chosen file.
                if (_i > i)
                {
                    fileName = __fileName;
                    i = _i;
                }

                nomessage = false;
            }
            if (nomessage == true)
            {
                // no file: no message
                return;
            }
            try
            {
                // Any exception from parsing is swallowed, so a bad message file cannot end the
                // caller's polling loop.
                this.ExaminePolyflowLokManager2(fileName);
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Reads the last line of a message file, pulls a label and a percentage from its text and
        /// percen tags, and reports progress.
        /// </summary>
        public void ExaminePolyflowLokManager2(string tempfile)
        {
            string[] sep = { "<text>", "</text>", "<percen>", "</percen>" };
            String toparse = " ";
            StreamReader inFile = null;
            uint a = 0;
            // The file may still be held by the writing solver, so opening is retried up to 100
            // times with no delay; a missing file stops at once.
            while ((inFile == null) && (a < 100))
            {
                try
                {
                    inFile = new System.IO.StreamReader(@tempfile);
                }
                catch (System.IO.FileNotFoundException)
                {
                    return;
                }
                catch (Exception)
                {
                    a++;
                    inFile = null;
                }
            }
            if (inFile == null)
            {
                return;
            }
            String line = " ";
            // Only the final line is kept; an empty file leaves the single space, which lacks the
            // tags and is ignored.
            while ((line = inFile.ReadLine()) != null)
            {
                toparse = line;
            }
            inFile.Close();
            if (toparse.Contains("<text>") && toparse.Contains("</text>") && toparse.Contains("<percen>") && toparse.Contains("</percen>"))
            {
                // Example: "<text>Step 3</text><percen>42.5</percen>" splits into "Step 3" and
                // "42.5".
                string[] percen = toparse.Split(sep, 4, StringSplitOptions.RemoveEmptyEntries);
                String sub_progress = percen[0];
                String sub_percenTmp = percen[1];
                if (sub_percenTmp.Contains("</percen>"))
                {
                    // This case happens with some internal messages, like ACLE license...
                    string[] sep2 = {"</percen>"};
                    sub_percenTmp = sub_percenTmp.Split(sep2, 1, StringSplitOptions.RemoveEmptyEntries)[0];
                }
                double sub_percen = _oldprec;
                try
                {
                    // Invariant culture makes "42.5" parse with a dot whatever the machine locale.
                    sub_percen = Convert.ToDouble(sub_percenTmp, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e)
                {
                    Console.WriteLine(" percentage is not a real number : " + sub_percenTmp);
                    Console.WriteLine(" ==> unable to update progress bar!");
                    // Returning before _oldprec is set keeps the next increment measured from the
                    // last good value.
                    return;
                }
                if (_runner.isRunning() == true)
                {
                    // The label and percentage go to TaskDetails only while the communicator runs,
                    // even when this call comes from the solver-task loop.
                    _monitor.TaskDetails = Message.Format("Solved: {0} ({1}% done).", sub_progress, sub_percen);
                    // Example: old 30, new 42.5 gives 12.5; a drop to 10 gives 0, so the bar never
                    // moves back, and a later 25 then adds 15.
                    double increment = sub_percen - _oldprec;
                    if (increment <= 0.0)
                    {
                        increment = 0.0;
                    }

                    _monitor.UpdateTask(increment, null);
                }
                // Stored even when the monitor was not updated, so the baseline follows the
                // solver's own sequence.
                _oldprec = sub_percen;
            }
            else
            {
                // standard line of PFL output, without time integration scheme:
                // ignored
            }
        }

    }; // End of class PolyflowACLEManager ...


    /// <summary>
    /// Application Argument List.
    /// </summary>
    public class PFLAppArgList
    {

        /// <summary>
        /// Holds entries already trimmed and quoted, in the order added.
        /// </summary>
        private System.Collections.Specialized.StringCollection m_arguments;



        /// <summary>
        /// Constructor.
        /// </summary>
        public PFLAppArgList()
        {
            m_arguments = new System.Collections.Specialized.StringCollection();
        }



        /// <summary>
        /// Adds an argument to the arument list.
        /// </summary>
        public void addArg(string p_arg)
        {
            // Example: "  -f my file " is stored as "\"-f my file\""; an entry of only spaces
            // throws instead of being dropped.
            string p_argTrim = p_arg.Trim();

            if (p_argTrim.Length > 0)
            {
                System.Text.StringBuilder b = new System.Text.StringBuilder();
                // Space, percent and dollar trigger quoting, so such an entry stays one token with
                // the text inside the quotes unchanged.
                Boolean t = p_argTrim.Contains(" ") || p_argTrim.Contains("%") || p_argTrim.Contains("$");

                if (t) { b.Append("\""); }
                b.Append(p_argTrim);
                if (t) { b.Append("\""); }

                m_arguments.Add(b.ToString());
            }
            else
            {
                throw new Exception(Message.Format("Attempted to add an invalid argument to argument list."));
            }
        }



        /// <summary>
        /// Adds an argument to the arument list.
        /// </summary>
        public void addArg(PFLAppArgList p_args)
        {
            // Entries are copied as stored, without trimming or quoting again, so quotes are never
            // doubled.
            foreach (string s in p_args.m_arguments)
            {
                m_arguments.Add(s);
            }
        }



        /// <summary>
        /// Method override. Converts arguments to string.
        /// </summary>
        public override string ToString()
        {
            if (m_arguments.Count == 0)
            {
                // An empty list gives null, not an empty string, so callers must check for null.
                return null;
            }

            System.Text.StringBuilder b = new StringBuilder();

            foreach (string s in m_arguments)
            {
                if (b.Length > 0)
                {
                    b.Append(" ");
                }
                b.Append(s);
            }

            return b.ToString();
        }



        /// <summary>
        /// Looks up the first entry starting with the key and returns the rest of that entry; a
        /// value held in a separate entry is not found.
        /// </summary>
        internal string getArg(string p_arg)
        {
            string p_argTrim = p_arg.Trim();

            foreach (String s in m_arguments)
            {
                // Entries holding a space were stored in double quotes by addArg.
                String e = (s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\"")) ? s.Substring(1, s.Length - 2) : s;
                if (e.StartsWith(p_argTrim))
                {
                    if (e.Trim().Length > p_argTrim.Length)
                    {
                        // Requires a space after the key, so the key "-dir" skips "-directory x"
                        // and looks further.
                        if (e[p_argTrim.Length] != ' ')
                        {
                            continue;
                        }
                        // Example: stored "\"-dir C:\\work dir\"" with key "-dir" gives "C:\work
                        // dir".
                        return e.Substring(p_argTrim.Length).Trim();
                    }
                    else
                    {
                        // An entry equal to the key gives an empty string, the same as a missing
                        // key, so the two cannot be told apart.
                        return "";
                    }
                }
            }

            return "";
        }


    }; // End of PFLAppArgList

} // Melmedex.Polyflow
