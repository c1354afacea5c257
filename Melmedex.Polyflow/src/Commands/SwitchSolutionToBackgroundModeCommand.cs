using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Solving.Commands;
using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Polyflow.Commands
{
    /// <summary>
    /// <para>
    /// Switch the Update in progress into background mode.  This will enable operations that 
    /// are not allowed during an Update in foreground mode (e.g. Project Save).
    /// </para>
    /// <para>
    /// This command is not normally useful in a script.  Journals may record the invocation
    /// of this command after an Update invoke, as the result of GUI activity while the Update is in
    /// progress.  However, replay of these journals will always wait for the Update invoke to complete
    /// before invoking the next command, rendering this step ineffectual.
    /// </para>
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class implements both a method that can be used as a command (via <see cref="ICommandBase"/>,
    /// and the <b>SwitchToBackgroundMode</b> method of the <see cref="PolyflowSolution"/> class
    /// that allows for invocation via a natural language command specification.
    /// The natural language command specification is as follows:
    /// <para>
    /// <backtrack>
    ///   <definition>
    ///   <declaration>[selectionExpression] switch to background mode</declaration>
    ///   <when>
    ///         <collection selectionExpression="classList">
    ///             <value>X is an instance of the class PolyflowSolution</value>
    ///         </collection>
    ///       </when>   
    ///   </definition>
    /// </backtrack>
    /// </para>
    /// </para>
    /// <para>
    /// Data model methods are wrappers that encapsulate the boilerplate code
    /// needed to invoke a command and manage its completion.
    /// </para>
    /// </remarks>
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "SwitchToBackgroundMode"), Command("SwitchToBackgroundMode", Exposure = Core.DataSpecs.ExposureLevel.Public, DeprecatedAlias = "SwitchSolutionToBackgroundMode", Namespace = "Polyflow")]
    internal class SwitchSolutionToBackgroundModeCommand : SwitchSolutionToBackgroundModeCommandBase
    {
        /// <summary>
        /// The Data Container on which the Update is currently operating on in Foreground mode.
        /// </summary>
        [Parameter(DeprecatedAlias = "Solution")]
        public DataContainerReference Container;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        protected override SolverTask GetSolverTask(IFullContext context)
        {
            if (Container == null)
                return null;

            // no object was created only container to check on Restart File. 

            var solutionContainer = context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey) as DataObjectContainer;
            var list = solutionContainer.GetDataObjectsByType<SolverMultimodeForegroundTask>();
            if (list == null || list.Count == 0)
                return null;
            return list[0];
        }

        protected override void AfterExecute(IFullContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                var referencelist = context.Project.GetDataReferencesByType(Container, "PolyflowSolution");
                if (referencelist.Count > 0) // can be 0 if connected from Setup
                {
                    var solutionAgain = context.Project.Bind<PolyflowSolution>(referencelist[0]);
                    solutionAgain.RunStatus = PolyflowSolution.RunStatusEnum.Running;
                }
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            var command = Create(Container);
            var configuration = invokeConfiguration.Clone();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SwitchSolutionToBackgroundModeCommand Create()
        {
            return new SwitchSolutionToBackgroundModeCommand();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static SwitchSolutionToBackgroundModeCommand Create(DataContainerReference Container)
        {
            return new SwitchSolutionToBackgroundModeCommand().SetContainer(Container);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public SwitchSolutionToBackgroundModeCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
                return "<summary>\r\n <para>\r\n Switch the Update in progress into background mode.  This will enable operations that \r\n are not allowed during an Update in foreground mode (e.g. Project Save).\r\n </para>\r\n <para>\r\n This command is not normally useful in a script.  Journals may record the invocation\r\n of this command after an Update invoke, as the result of GUI activity while the Update is in\r\n progress.  However, replay of these journals will always wait for the Update invoke to complete\r\n before invoking the next command, rendering this step ineffectual.\r\n </para>\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "The Data Container on which the Update is currently operating on in Foreground mode.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                    _argumentsList_ = new List<string>();
                return _argumentsList_;
            }
        }
    }
}
