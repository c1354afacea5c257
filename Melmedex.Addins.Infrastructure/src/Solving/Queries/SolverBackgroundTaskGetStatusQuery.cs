using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Security.Permissions;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// @cond QueryBackend

    /// <summary>
    /// Gets the status of a background task
    /// </summary>
	[Query(Namespace = "Infrastructure", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class SolverBackgroundTaskGetStatusQuery : SolverTaskGetStatusQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Determines if the active task has completed.
        /// </summary>
        /// <param name="taskId">ID of the active task.</param>
        /// <returns>true if the task has completed; false, otherwise.</returns>
        protected override bool IsTaskComplete(string taskId)
        {
            int processId = int.Parse(taskId, CultureInfo.InvariantCulture);
            return HasProcessExited(processId);
        }

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private static bool HasProcessExited(int processId)
        {
            Process process = null;
            try
            {
                process = Process.GetProcessById(processId);
            }
            catch (ArgumentException)
            {
            }

            return process == null || process.HasExited;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            var query = new SolverBackgroundTaskGetStatusQuery();
            return context.InvokeAsync(query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context)
        {
            var query = new SolverBackgroundTaskGetStatusQuery();
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true };
            context.InvokeAsync(configuration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor)
        {
            var query = new SolverBackgroundTaskGetStatusQuery();
            return context.InvokeAsync(progressMonitor, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor)
        {
            var query = new SolverBackgroundTaskGetStatusQuery();
            var configuration = new InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor };
            context.InvokeAsync(configuration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            var query = new SolverBackgroundTaskGetStatusQuery();
            return context.InvokeAsync(invokeConfiguration, query);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration)
        {
            var query = new SolverBackgroundTaskGetStatusQuery();
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, query).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync()
        {
            return InvokeAsync(CurrentContext.AsQueryContext);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            InvokeAndWait(CurrentContext.AsQueryContext);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration)
        {
            return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration)
        {
            InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SolverBackgroundTaskGetStatusQuery Create()
        {
            return new SolverBackgroundTaskGetStatusQuery();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Gets the status of a background task\r\n </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
    /// @endcond
}
