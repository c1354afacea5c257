namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    
    
    /// <summary>
    ///  Refresh Polyflow input Parameters in Polyflow Addin
    /// </summary>
    
    [Melmedex.Core.Commands.CommandAttribute("RefreshParameters", Namespace="Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Limited)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSetup", "RefreshParameters")]
    public class RefreshParameters : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Input : Polyflow setup container
        /// </summary>
        
        // Argument
        // IOMode.Input
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer;

        /// <summary>
        /// The readable upd filename
        /// </summary>
        
        // Argument
        // IOMode.Input
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public System.String updfilename;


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
 Refresh Polyflow input Parameters in Polyflow Addin
 </summary>";
            }
            if (paramName == "SetupContainer")
            {
                return "Input : Polyflow setup container";
            }
            if (paramName == "updfilename")
            {
                return "The readable upd filename";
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

            var container = Utilities.GetPolyflowDatObject(this.SetupContainer, context);
			var datFile = ((PolyflowSetup)container).Container;


			Dictionary<String, Core.DataModel.DataReference> Parameters = GetParametersQuery.InvokeAndWait(context, this.SetupContainer);
			foreach (String key in Parameters.Keys)
			{
				var parameter = Parameters[key];
				String parameterName = key.TrimEnd();

				DeleteParameter.InvokeAndWait(context,this.SetupContainer, parameterName);
				Console.WriteLine("deleting parameter " + parameterName);
							}


            // Create parameters
            CreateParameters.InvokeAndWait(context, this.SetupContainer, this.updfilename);

        }

        /// <hidden hint="Documentation for InvokeAsync.">
        /// <summary><para>Invokes the RefreshParameters command asynchronously.</para></summary>
        /// <param name="context">The command context.</param>
        /// <param name="SetupContainer"><para>Polyflow setup container</para></param> 
        /// <param name="updfilename"><para>The readable upd filename</para></param> 
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            return context.InvokeAsync(command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            return context.InvokeAsync(progressMonitor, command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            return context.InvokeAsync(invokeConfiguration, command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        /// <hidden hint="Documentation for InvokeAsync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }
        /// <hidden hint="Documentation for InvokeSync.">
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var command = new RefreshParameters();
            command.SetSetupContainer(SetupContainer);
            command.Setupdfilename(updfilename);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }
        #endregion

        #region Implements interface Melmedex.Core.Commands.ICommandBase
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshParameters Create()
        {
            return new RefreshParameters();
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RefreshParameters Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, System.String updfilename)
        {
            var obj = new RefreshParameters();
            obj.SetSetupContainer(SetupContainer);
            obj.Setupdfilename(updfilename);
            return obj;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshParameters SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_SetupContainer)
        {
            SetupContainer = new_SetupContainer; 
            _arguments_.Add("SetupContainer"); 
            return this;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RefreshParameters Setupdfilename(System.String new_updfilename)
        {
            updfilename = new_updfilename; 
            _arguments_.Add("updfilename"); 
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
