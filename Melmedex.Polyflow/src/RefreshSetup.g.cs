namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.ProgressMonitoring;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// Refreshes the Polyflow Setup container
    /// </summary>
    
    [Melmedex.Core.Commands.CommandAttribute("RefreshSetup", Namespace="Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Limited)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSetup", "RefreshSetup")]
    public class RefreshSetup: Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Setup container
        /// </summary>
        
        // Argument
        // IOMode.Input
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        
        #region Implements interface Melmedex.Core.Commands.ICommand

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [Browsable(false)]
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _argumentsList_ = null;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<String> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<String>(value);
            }
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static String _GetDocumentation_(String paramName)
        {
            if (paramName.Length == 0)
            {
                return @"<summary>
 Refreshes the Polyflow Setup container
 </summary>";
            }
            if (paramName == "Container")
            {
                return "Command argument giving the Polyflow Setup container";
            }
            return null;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<String> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<String>();
                }
                return _argumentsList_;
            }
        }

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            PFLContainer datFile = context.Project.GetContainerObject(this.Container, Addin.polyflowDatContainerKey) as PFLContainer;
            Console.WriteLine(" *****  STARTING REFRESH POLYFLOW SETUP  *****");

            // Retrieving the PolydataRc object, corresponding to the .rc geometry file
            PolydataRc oldPolydataRc = (PolydataRc)Utilities.GetPolydataRcObject(this.Container, context);
            if (oldPolydataRc == null)
            {
                throw new Exception(Message.Format("Cannot refresh Setup: PolydataPreference object not found."));
            }
            // Retrieving the PolyflowMesh object, corresponding to the .msh file
            PolyflowMesh oldPolyflowMesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(this.Container, context);
            if (oldPolyflowMesh == null)
            {
                throw new Exception(Message.Format("Cannot refresh Setup: PolyflowMesh object not found."));
            }
            // Retrieving the PolyflowSetup object, corresponding to the .dat file
            PolyflowSetup oldPolyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(this.Container, context);
            if (oldPolyflowSetup == null)
            {
                throw new Exception(Message.Format("Cannot refresh Setup: PolyflowSetup object not found."));
            }

            // Checking that the PolyflowSetup object is not linked to a running Polyflow solver
            if (oldPolyflowSetup.isRunning())
            {
                throw new Exception(Message.Format("Cannot refresh Setup, while {0} is running.",
                    "Polydata"));
            }

            if (oldPolyflowSetup.isRefreshRequired(context))
            {
                oldPolyflowSetup.Refresh(context, oldPolydataRc, oldPolyflowMesh);
            }
            else
            {
                StandardMessageEvent refreshUselessMessage = new StandardMessageEvent(MessageType.INFO,
                    "Refresh Polyflow Setup", "Refresh",
                    Message.Format("Refresh Setup useless."));
                context.EventManager.PublishAndWait(refreshUselessMessage);

                // In case the BodyForce and Turbulence cards didn't exist previously and have been created
                // manually by the user, they exist in memory but are not saved in the .dat file. Then the refresh is
                // useless (not true) because the file doesn't change.
                // In order to have these cards saved in the .dat file at the end of Refresh command, we forced the PFLContainer
                // to broadcast its ContentChanged event.
                using (context.ContainerWriteLock(this.Container))
                {
                    datFile.SignalRefreshed();
                }
            }

            Console.WriteLine(" *****  ENDING REFRESH POLYFLOW SETUP  *****");
        }

        /// <hidden hint="Documentation for InvokeAsync.">
        /// <summary><para>Invokes the RefreshSetup command asynchronously.</para></summary>
        /// <param name="context">The command context.</param>
        /// <param name="Container"><para>Command argument giving the Polyflow Setup container</para></param> 
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            return context.InvokeAsync(command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var command = new RefreshSetup();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region Implements interface Melmedex.Core.Commands.ICommandBase
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create()
        {
            return new RefreshSetup();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshSetup Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var obj = new RefreshSetup();
            obj.SetContainer(Container);
            return obj;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshSetup SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container; 
            _arguments_.Add("Container"); 
            return this;
        }
        /// <summary>Invokes the command synchronously.</summary>
        /// <param name="context">Order context</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }
        /// <summary>Invokes the command asynchronously.</summary>
        /// <param name="context">Order context</param>
        /// <returns>An <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance, which encapsulates the result of the command execution</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
        /// <summary>Invokes the command synchronously.</summary>
        /// <param name="context">Order context</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }
        /// <summary>Invokes the command asynchronously.</summary>
        /// <param name="context">Order context</param>
        /// <returns>An <see cref="Melmedex.Core.Commands.CommandAsyncResult"/> instance, which encapsulates the result of the command execution</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }
        #endregion
    }
}
