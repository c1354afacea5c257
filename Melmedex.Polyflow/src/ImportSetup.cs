#pragma warning disable 1591

namespace Melmedex.Polyflow
{
    #region Public Methods

    /// <summary>
    /// Imports the setup
    /// </summary>
    [Melmedex.Core.Commands.CommandAttribute("ImportSetup",
             Namespace="Polyflow",
             Exposure=Melmedex.Core.DataSpecs.ExposureLevel.All)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "ImportSetup")]

    public class ImportSetup : Melmedex.Core.Commands.ICommand
    {
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            context.Project.GetContainerObject(SetupContainer, Addin.polyflowDatContainerKey);
            var polyflowSetup = Utilities.GetPolyflowDatObject(SetupContainer, context) as PolyflowSetup;
            if (polyflowSetup == null) return;

            // get working directory
            var polyflowRc = Utilities.GetPolydataRcObject(SetupContainer, context) as PolydataRc;
            if (polyflowRc == null) return;

            // initialize setup preferences
            Melmedex.Polyflow.InitSetupPreferences.InvokeAndWait(context, SetupContainer);

            var polyflowDir = polyflowRc.GetWorkingDirectory(context);

            // backup any existing setup file
            var filepat = ".dat";
            Addin.BackupFiles(context, polyflowDir, filepat);

            // copy the imported file to working directory
            var filename = System.IO.Path.GetFileName(FilePath);

            // remove space in file name for Polyflow dat file (incompatibility issue)
            var blank_space = " ";
            var reporter_name_separator = @"_";

            if (filename.Contains(blank_space))
            {
                filename = filename.Replace(blank_space, reporter_name_separator);
            }
      
            string message;
            Melmedex.ProjectSchematic.State setupStatus;

            // rename reserved file names
            if ((filename.ToLower().Equals("temp.dat"))||(filename.ToLower().Equals("transformed.dat")))
            {
                var oldfilename = filename;
                filename = "imported_" + oldfilename;

                // inform user
                message = Melmedex.Core.Locale.Message.Format(@"{0} being a reserved file name, the setup file is loaded as {1}!", oldfilename, filename);
                context.EventManager.PublishAndWait(new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, @"Import Setup", @"ImportSetup", message, null));
            }

            var workingFile = System.IO.Path.Combine(polyflowDir, filename);


            // copy the file unless it already is the working file
            if (!Utilities.FileEquals(FilePath, workingFile))
            {
                System.IO.File.Copy(FilePath, workingFile, true);
            }

            // ensure minimum permissions to file
            Utilities.PutAllPermissions(workingFile);

            // record that the current setup is imported (as a checksum will not be possible)
            polyflowSetup.ImportedSetup = true;

            // set dat file
            polyflowSetup.SetFile(workingFile, context);

            // set Polyflow module
            polyflowSetup.TaskType = Utilities.ExtractTaskType(workingFile);

            System.Console.WriteLine(@" setup.TaskType = [" + polyflowSetup.TaskType + @"]");

            // get state
            setupStatus = GetSetupStatus.InvokeAndWait(context, SetupContainer).State;

            using (context.ContainerWriteLock(SetupContainer))
            {
                // trigger refreshed only for untouched setups, otherwise we end up clobbering user data
                if (setupStatus != Melmedex.ProjectSchematic.State.Modified && setupStatus != Melmedex.ProjectSchematic.State.Interrupted)
                {
                    context.Project.SignalRefreshed(SetupContainer);
                }
                // mark as modified due to new content
                context.Project.SignalModified(SetupContainer);
            }


        }

        #region Input arguments
        /// <summary>
        /// Input : Polyflow setup container
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer;

        /// <summary>
        /// Input : Path of Polyflow setup file to be imported.
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(SpecType=typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;

        #endregion

        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(command);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            Melmedex.Core.Commands.InvokeConfiguration invocation = new Melmedex.Core.Commands.InvokeConfiguration();
            invocation.WillBeWaitedFor = true;
            context.InvokeAsync(invocation, command).Wait();
        }


        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="progressMonitor">The progress monitor to report to</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(progressMonitor, command);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="progressMonitor">The progress monitor to report to</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            Melmedex.Core.Commands.InvokeConfiguration invocation = new Melmedex.Core.Commands.InvokeConfiguration();
            invocation.WillBeWaitedFor = true;
            invocation.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invocation, command).Wait();
        }


        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Invokes the command asyncronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        /// <returns>Asyncronous result object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }


        /// <summary>
        /// Invokes the command synchronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            Melmedex.Core.Commands.InvokeConfiguration invocation = new Melmedex.Core.Commands.InvokeConfiguration();
            invocation.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invocation, command).Wait();
        }


        /// <summary>
        /// Invokes the command asyncronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        /// <returns>Asyncronous result object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Invokes the command synchronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Create an object instance of type ImportSetup
        /// </summary>
        /// <returns>The constructed ImportSetup instance</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Polyflow.ImportSetup Create()
        {
            return new Melmedex.Polyflow.ImportSetup();
        }


        /// <summary>
        /// Create an object instance of type ImportSetup
        /// </summary>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="FilePath">Input : Path of Polyflow setup file to be imported.</param>
        /// <returns>The constructed ImportSetup instance</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Polyflow.ImportSetup Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            Melmedex.Polyflow.ImportSetup command = new Melmedex.Polyflow.ImportSetup();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return command;
        }


        /// <summary>
        /// Sets the 'SetupContainer' argument. Input : Polyflow setup container
        /// </summary>
        /// <param name="new_SetupContainer">The new_SetupContainer argument value to set</param>
        /// <returns>Returns this command object for fluent sequencing</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Polyflow.ImportSetup SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_SetupContainer)
        {
            SetupContainer = new_SetupContainer;
            _arguments_.Add("SetupContainer");
            return this;
        }


        /// <summary>
        /// Sets the 'FilePath' argument. Input : Path of Polyflow setup file to be imported.
        /// </summary>
        /// <param name="new_FilePath">The new_FilePath argument value to set</param>
        /// <returns>Returns this command object for fluent sequencing</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Polyflow.ImportSetup SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="progressMonitor">Progress monitor for monitoring the execution of the command.</param><param name="context">Context where the command is run.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="progressMonitor">Progress monitor for monitoring the execution of the command.</param><param name="context">Context where the command is run.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }


        /// <summary>
        /// Returns the documentation for a specified property.
        /// </summary>
        /// <param name="paramName">The name of the argument to retrieve documentation for.</param>
        /// <returns>A description of the argument.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Allows to import a setup file (*.dat file) into the current Polyflow system\r\n <example> \r\n <code>\r\n     setup1.ImportSetup(FilePath=\"D:/temp/swell.dat\")\r\n </code>\r\n     This command will copy the swell.dat file from the D:/temp directory \r\n     into the directory of the current Polyflow system. \r\n </example>\r\n </summary>";
            }
            else if (paramName == "SetupContainer")
            {
                return "Input : Polyflow setup container";
            }
            else if (paramName == "FilePath")
            {
                return "Input : Path of Polyflow setup file to be imported.";
            }

            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }

                return this._argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

    }
    /// <summary>
    /// Imports the udf
    /// </summary>
    [Melmedex.Core.Commands.CommandAttribute("ImportUDF",
             Namespace="Polyflow",
             Exposure=Melmedex.Core.DataSpecs.ExposureLevel.All)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "ImportUDF")]

    public class ImportUDF : Melmedex.Core.Commands.ICommand
    {
        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            context.Project.GetContainerObject(SetupContainer, Addin.polyflowDatContainerKey);

            // get working directory
            var polyflowRc = Utilities.GetPolydataRcObject(SetupContainer, context) as PolydataRc;
            if (polyflowRc == null) return;

            // initialize setup preferences
            Melmedex.Polyflow.InitSetupPreferences.InvokeAndWait(context, SetupContainer);

            var polyflowDir = System.IO.Path.Combine(polyflowRc.GetWorkingDirectory(context), "Inputs");

            // backup any existing udf file
            var filepat = ".udf";
            Addin.BackupFiles(context, polyflowDir, filepat);

            // copy the imported file to working directory
            var filename = System.IO.Path.GetFileName(UdfFilePath);

            // remove space in file name (incompatibility issue)
            var blank_space = " ";
            var reporter_name_separator = @"_";
            if (filename.Contains(blank_space))
            {
                filename = filename.Replace(blank_space, reporter_name_separator);
            }
      

            var workingFile = System.IO.Path.Combine(polyflowDir, filename);

            // copy the file unless it already is the working file
            if (!Utilities.FileEquals(UdfFilePath, workingFile))
            {
                System.IO.File.Copy(UdfFilePath, workingFile, true);
            }

            // ensure minimum permissions to file
            Utilities.PutAllPermissions(workingFile);

            //if you import a udf, the setup will need a rebuild
            using (context.ContainerWriteLock(SetupContainer))
            {
                polyflowRc.OldHashCode = @"";
                context.Project.SignalModified(SetupContainer);
            }
        }

        #region Input arguments
        /// <summary>
        /// Input : Polyflow setup container
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute()]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer;

        /// <summary>
        /// Input : Path of Polyflow udf file to be imported
        /// </summary>
        [Melmedex.Core.Commands.ParameterAttribute(SpecType=typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string UdfFilePath;

        #endregion

        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            return context.InvokeAsync(command);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            Melmedex.Core.Commands.InvokeConfiguration invocation = new Melmedex.Core.Commands.InvokeConfiguration();
            invocation.WillBeWaitedFor = true;
            context.InvokeAsync(invocation, command).Wait();
        }


        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="progressMonitor">The progress monitor to report to</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            return context.InvokeAsync(progressMonitor, command);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="progressMonitor">The progress monitor to report to</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            Melmedex.Core.Commands.InvokeConfiguration invocation = new Melmedex.Core.Commands.InvokeConfiguration();
            invocation.WillBeWaitedFor = true;
            invocation.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invocation, command).Wait();
        }


        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Invokes the command asyncronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        /// <returns>Asyncronous result object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }


        /// <summary>
        /// Invokes the command synchronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            Melmedex.Core.Commands.InvokeConfiguration invocation = new Melmedex.Core.Commands.InvokeConfiguration();
            invocation.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invocation, command).Wait();
        }


        /// <summary>
        /// Invokes the command asyncronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        /// <returns>Asyncronous result object</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }


        /// <summary>
        /// Invokes the command synchronously with a context from the CurrentContext property/>
        /// </summary>
        /// <param name="invokeConfiguration">Configuration for the invocation of the command</param>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }


        /// <summary>
        /// Create an object instance of type ImportUDF
        /// </summary>
        /// <returns>The constructed ImportUDF instance</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Polyflow.ImportUDF Create()
        {
            return new Melmedex.Polyflow.ImportUDF();
        }


        /// <summary>
        /// Create an object instance of type ImportUDF
        /// </summary>
        /// <param name="SetupContainer">Input : Polyflow setup container</param>
        /// <param name="UdfFilePath">Input : Path of Polyflow udf file to be imported</param>
        /// <returns>The constructed ImportUDF instance</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Polyflow.ImportUDF Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string UdfFilePath)
        {
            Melmedex.Polyflow.ImportUDF command = new Melmedex.Polyflow.ImportUDF();
            command.SetSetupContainer(SetupContainer);
            command.SetUdfFilePath(UdfFilePath);
            return command;
        }


        /// <summary>
        /// Sets the 'SetupContainer' argument. Input : Polyflow setup container
        /// </summary>
        /// <param name="new_SetupContainer">The new_SetupContainer argument value to set</param>
        /// <returns>Returns this command object for fluent sequencing</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Polyflow.ImportUDF SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_SetupContainer)
        {
            SetupContainer = new_SetupContainer;
            _arguments_.Add("SetupContainer");
            return this;
        }


        /// <summary>
        /// Sets the 'UdfFilePath' argument. Input : Path of Polyflow udf file to be imported
        /// </summary>
        /// <param name="new_UdfFilePath">The new_UdfFilePath argument value to set</param>
        /// <returns>Returns this command object for fluent sequencing</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Polyflow.ImportUDF SetUdfFilePath(string new_UdfFilePath)
        {
            UdfFilePath = new_UdfFilePath;
            _arguments_.Add("UdfFilePath");
            return this;
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="context">Context where the command is run.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }


        /// <summary>
        /// Runs the command synchronously in the provided context.
        /// </summary>
        /// <param name="progressMonitor">Progress monitor for monitoring the execution of the command.</param><param name="context">Context where the command is run.</param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// Runs the command asynchronously in the provided context.
        /// </summary>
        /// <param name="progressMonitor">Progress monitor for monitoring the execution of the command.</param><param name="context">Context where the command is run.</param>
        /// <returns>Asynchronous result object.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }


        /// <summary>
        /// Returns the documentation for a specified property.
        /// </summary>
        /// <param name="paramName">The name of the argument to retrieve documentation for.</param>
        /// <returns>A description of the argument.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n Allows to import the udf file into the Inputs sub-directory of the current Polyflow system\r\n <example> \r\n <code>\r\n     setup1.ImportUDF(UdfFilePath=\"D:/temp/swell.udf\")\r\n </code>\r\n     This command will copy the swell.udf file from the D:/temp directory \r\n     into the Inputs directory of the current Polyflow system. \r\n </example>\r\n </summary>";
            }
            else if (paramName == "SetupContainer")
            {
                return "Input : Polyflow setup container";
            }
            else if (paramName == "UdfFilePath")
            {
                return "Input : Path of Polyflow udf file to be imported";
            }

            return null;
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }

                return this._argumentsList_;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

    }
    #endregion
}

#pragma warning restore 1591
