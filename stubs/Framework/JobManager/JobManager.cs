// Host stand-in: the job manager of remote solves. No remote solve manager is configured, so a
// submitted job runs here, as a process in its working directory: the commands XML file's
// application for this platform with its arguments and environment.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Melmedex.Rsm.Client.CommandsXml;

namespace Melmedex.JobManager
{
    public class JobManager
    {
        private static readonly JobManager instance = new JobManager();
        private readonly Dictionary<string, Process> jobs = new Dictionary<string, Process>();

        public static JobManager Instance { get { return instance; } }

        public event EventHandler<JobStatusEventArgs> JobCompleted;
        public event EventHandler<JobStatusEventArgs> JobDownloadCompleted;

        public JobToken SubmitJob(JobDefinition definition, CommandsXmlFile commands)
        {
            commands.SaveToDirectory(definition.WorkingDirectory);
            var platform = Environment.OSVersion.Platform == PlatformID.Unix ? Platforms.AllLinux : Platforms.AllWindows;
            var application = commands.Applications.FirstOrDefault(a => a.Platforms == platform || a.Platforms == Platforms.AllPlatforms);
            if (application == null) throw new InvalidOperationException("The job " + definition.Name + " has no application for this platform.");
            var arguments = string.Join(" ", commands.Arguments.Where(a => a.Platforms == platform || a.Platforms == Platforms.AllPlatforms).Select(a => a.Value));
            var startInfo = new ProcessStartInfo(application.Path, arguments) { WorkingDirectory = definition.WorkingDirectory, UseShellExecute = false };
            foreach (var variable in commands.EnvironmentVariables) startInfo.EnvironmentVariables[variable.Name] = variable.Value;

            var process = new Process { StartInfo = startInfo, EnableRaisingEvents = true };
            process.Start();
            var token = new JobToken(definition.Name + "-" + process.Id);
            lock (jobs) jobs[token.Id] = process;
            process.Exited += (sender, e) =>
            {
                var status = GetMonitoredStatus(token);
                var completed = JobCompleted;
                if (completed != null) completed(this, new JobStatusEventArgs(token, status));
            };
            return token;
        }

        public JobStatus GetMonitoredStatus(JobToken jobToken)
        {
            var process = Find(jobToken == null ? null : jobToken.Id);
            if (!process.HasExited) return JobStatus.Running;
            return process.ExitCode == 0 ? JobStatus.Finished : JobStatus.Failed;
        }

        /// <summary>The files of a local job are in place already, so reconnecting only checks that the job is known.</summary>
        public void ReconnectJob(string taskId, DownloadOption downloadOption) { Find(taskId); }

        /// <summary>A local job writes its files in place, so an inquiry's download is complete at once.</summary>
        public bool InquireJob(JobToken jobToken, string specialTag)
        {
            var status = GetMonitoredStatus(jobToken);
            var downloaded = JobDownloadCompleted;
            if (downloaded != null) downloaded(this, new JobStatusEventArgs(jobToken, status, specialTag));
            return true;
        }

        public bool HasJob(string jobId) { lock (jobs) return jobId != null && jobs.ContainsKey(jobId); }

        public void AbortJob(string jobId)
        {
            var process = Find(jobId);
            if (!process.HasExited) process.Kill();
        }

        private Process Find(string jobId)
        {
            Process process;
            lock (jobs)
            {
                if (jobId == null || !jobs.TryGetValue(jobId, out process)) throw new InvalidJobException("Unknown job: " + jobId);
            }
            return process;
        }
    }
}
