namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.ProjectSchematic.Queries;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.IO;

    [Command("RetrieveSolutionData", Namespace="Polyflow", Exposure=(Melmedex.Core.DataSpecs.ExposureLevel.UserMacro|Melmedex.Core.DataSpecs.ExposureLevel.ScriptingConsole|Melmedex.Core.DataSpecs.ExposureLevel.ScriptableInternal))]
    [DataEntityMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "PolyflowSolutionType", "RetrieveSolutionData")]
    public class RetrieveSolutionData : ICommand
    {
        [Parameter]
        public DataReference Entity;
        [Parameter]
        public Guid ConnectionKey;
        [Parameter(IsOptional=true)]
        public string DataType;
        [Parameter(IsOptional=true, IsReturnValue=true)]
        public Output<DataReference> Data;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        void ICommand.Execute(IFullContext context)
        {
            Console.WriteLine("RetrieveSolutionData command called");
            Console.WriteLine("Entity.Type = " + this.Entity.Type);

            PolyflowPost polyflowPost = (PolyflowPost)Utilities.GetPolyflowPostObject(this.Entity.Container, context);
            DataReference thedata;

            if (string.IsNullOrEmpty(this.DataType))
            {
                thedata = polyflowPost.RetrieveData(context, this.ConnectionKey, this.Entity.Type);
            }
            else
            {
                thedata = polyflowPost.RetrieveData(context, this.ConnectionKey, this.DataType);
            }

            // We don't want to throw error in this case.  We just want to set it, if it's available...
            Output.SetIfNotNull<DataReference>(this.Data, thedata);
            Console.WriteLine("after SetIfNotNull ..");
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            context.InvokeAsync(command);
            return Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            context.InvokeAsync(progressMonitor, command);
            return Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            context.InvokeAsync(invokeConfiguration, command);
            return Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            CurrentContext.AsCommandContext.InvokeAsync(command);
            return Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
            return Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
            return Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveSolutionData Create()
        {
            return new RetrieveSolutionData();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveSolutionData Create(DataReference Entity, Guid ConnectionKey)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static RetrieveSolutionData Create(DataReference Entity, Guid ConnectionKey, string DataType)
        {
            RetrieveSolutionData command = new RetrieveSolutionData();
            command.SetEntity(Entity);
            command.SetConnectionKey(ConnectionKey);
            command.SetDataType(DataType);
            Output<DataReference> Data = new Output<DataReference>();
            command.SetData(Data);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSolutionData SetEntity(DataReference new_Entity)
        {
            this.Entity = new_Entity;
            this._arguments_.Add("Entity");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSolutionData SetConnectionKey(Guid new_ConnectionKey)
        {
            this.ConnectionKey = new_ConnectionKey;
            this._arguments_.Add("ConnectionKey");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSolutionData SetDataType(string new_DataType)
        {
            this.DataType = new_DataType;
            this._arguments_.Add("DataType");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public RetrieveSolutionData SetData(Output<DataReference> new_Data)
        {
            this.Data = new_Data;
            this._arguments_.Add("Data");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(IProtectedContext context)
        {
            if (this.Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(this).Wait();
            return this.Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (this.Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(this);
            return this.Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DataReference InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this).Wait();
            return this.Data.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.Data == null)
            {
                SetData(new Output<DataReference>());
            }
            context.InvokeAsync(progressMonitor, this);
            return this.Data;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return ("<summary>\r\n" +
                    " Retrieve latest available solution data.\r\n" +
                    " If Application is open, then we provide the latest results saved.\r\n" +
                    " But at the end, will return whatever latest result is available. \r\n" +
                    " (May not be the final converged solution.)\r\n" +
                    " </summary>");
            }
            if (paramName == "Entity")
            {
                return "DataReference to PolyflowPost object";
            }
            if (paramName == "ConnectionKey")
            {
                return "Connection Key";
            }
            if (paramName == "DataType")
            {
                return "Data type of the results we want (for Cfx results file, datatype is null)\r\n" +
                    " (for polyflow pub file, datatype = PolyflowPub)";
            }
            if (paramName == "Data")
            {
                return "Simply returns the reference to the cfx result file (if any).";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }

    [Command("AddFile", Namespace="Polyflow", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.UserMacro)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "AddFile")]
    public class AddFile : ICommand
    {
        [Parameter]
        public DataContainerReference SetupContainer;
        [Parameter(SpecType=typeof(FilePathSpec))]
        public string FilePath;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(IFullContext context)
        {
            context.Project.GetContainerObject(this.SetupContainer, Addin.polyflowDatContainerKey);
            PolydataRc polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(SetupContainer, context);
            if (polydataRc == null)
            {
                return;
            }
            InitSetupPreferences.InvokeAndWait(context, this.SetupContainer);

            string dirPath = Path.Combine(polydataRc.GetWorkingDirectory(context), "Inputs");

            // back up the old Inputs files 
            string backupFolder = dirPath;
            string backupPattern = "*"; // backup all files ... 

            Addin.BackupFiles(context, backupFolder, backupPattern);

            // ... then copy new Inputs files.
            // First replace any spaces by underscores - a space in the name makes the Polyflow run fail
            string inputFileName = Path.GetFileName(this.FilePath);
            string space = " ";
            string underscore = "_";
            if (inputFileName.Contains(space)) // fails if  inputFileName = null
                inputFileName = inputFileName.Replace(space, underscore);

            string pathTarget = Path.Combine(dirPath, inputFileName);

            if (!Utilities.FileEquals(this.FilePath, pathTarget))
            {
                File.Copy(this.FilePath, pathTarget, true);
            }

            Utilities.PutAllPermissions(pathTarget);

            using (context.ContainerWriteLock(this.SetupContainer))
            {
                polydataRc.OldHashCode = "";
                context.Project.SignalModified(SetupContainer); //register this change on the setup container (important for undo/redo)
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddFile Create()
        {
            return new AddFile();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddFile Create(DataContainerReference SetupContainer, string FilePath)
        {
            AddFile command = new AddFile();
            command.SetSetupContainer(SetupContainer);
            command.SetFilePath(FilePath);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddFile SetSetupContainer(DataContainerReference new_SetupContainer)
        {
            this.SetupContainer = new_SetupContainer;
            this._arguments_.Add("SetupContainer");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddFile SetFilePath(string new_FilePath)
        {
            this.FilePath = new_FilePath;
            this._arguments_.Add("FilePath");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return ("<summary>\r\n" +
                    " Allows to import any kind of file into the Inputs sub-directory of the current Polyflow system\r\n" +
                    " <example>\r\n" +
                    " <code>\r\n" +
                    "   setup1.AddFile(FilePath=\"D:/temp/viscosity.crv\")\r\n" +
                    " </code>\r\n" +
                    "     This command will copy the viscosity.crv file from the D:\\temp directory\r\n" +
                    "     into the Inputs directory of the current Polyflow system. \r\n" +
                    " </example>\r\n" +
                    " </summary>");
            }
            if (paramName == "SetupContainer")
            {
                return "Input : Polyflow setup container";
            }
            if (paramName == "FilePath")
            {
                return "Input : Path of file to be added.";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (this._argumentsList_ == null)
                {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }

    ///Invoker For the command "GetPolyflowSolution"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetPolyflowSolutionInvoker
    {
        public static string Name = "GetPolyflowSolution";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetPolyflowSolution"
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetPolyflowSolutionInvoker();
            invokerInstance.SetContainer(Container);

            Output<DataReference> _Entity = new Output<DataReference>();
            invokerInstance.SetEntity(_Entity);

            context.InvokeAsync(GetPolyflowSolutionInvoker.Name, invokerInstance._args);

            return _Entity;
        }

        ///Invokes the command and wait for the result for "GetPolyflowSolution"
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetPolyflowSolutionInvoker();
            invokerInstance.SetContainer(Container);

            Output<DataReference> _Entity = new Output<DataReference>();
            invokerInstance.SetEntity(_Entity);

            context.InvokeAsync(GetPolyflowSolutionInvoker.Name, invokerInstance._args).Wait();

            return _Entity.Get();
        }

        /// <summary>
        /// Create a instance of GetPolyflowSolutionInvoker
        /// </summary>
        public static GetPolyflowSolutionInvoker Create()
        {
            var invokerInstance = new GetPolyflowSolutionInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetPolyflowSolution"
        public GetPolyflowSolutionInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type DataReference to the command "GetPolyflowSolution"
        public GetPolyflowSolutionInvoker SetEntity(Output<DataReference> Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetPolyflowSolution
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetPolyflowSolutionInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetPolyflowSolution
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetPolyflowSolutionInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSetupContainerDataPropertiesQuery"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupContainerDataPropertiesQueryInvoker
    {
        public static string Name = "GetSetupContainerDataPropertiesQuery";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSetupContainerDataPropertiesQuery"
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invokerInstance = new GetSetupContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntity(PropertiesEntity);

            return context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, invokerInstance._args);
        }

        ///Invokes the command and wait for the result for "GetSetupContainerDataPropertiesQuery"
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReference> PropertiesEntity)
        {
            var invokerInstance = new GetSetupContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntity(PropertiesEntity);

            context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, invokerInstance._args).Wait();
        }

        /// <summary>
        /// Create a instance of GetSetupContainerDataPropertiesQueryInvoker
        /// </summary>
        public static GetSetupContainerDataPropertiesQueryInvoker Create()
        {
            var invokerInstance = new GetSetupContainerDataPropertiesQueryInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSetupContainerDataPropertiesQuery"
        public GetSetupContainerDataPropertiesQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type DataReference to the command "GetSetupContainerDataPropertiesQuery"
        public GetSetupContainerDataPropertiesQueryInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSetupContainerDataPropertiesQuery
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSetupContainerDataPropertiesQuery
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSetupContainerDataPropertiesQueryInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSetupStatus"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSetupStatusInvoker
    {
        public static string Name = "GetSetupStatus";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSetupStatus"
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSetupStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSetupStatusInvoker.Name, invokerInstance._args);

            return _State;
        }

        ///Invokes the command and wait for the result for "GetSetupStatus"
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSetupStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSetupStatusInvoker.Name, invokerInstance._args).Wait();

            return _State.Get();
        }

        /// <summary>
        /// Create a instance of GetSetupStatusInvoker
        /// </summary>
        public static GetSetupStatusInvoker Create()
        {
            var invokerInstance = new GetSetupStatusInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSetupStatus"
        public GetSetupStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type object to the command "GetSetupStatus"
        public GetSetupStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSetupStatus
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSetupStatusInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSetupStatus
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSetupStatusInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSolutionContainerDataPropertiesQuery"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionContainerDataPropertiesQueryInvoker
    {
        public static string Name = "GetSolutionContainerDataPropertiesQuery";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSolutionContainerDataPropertiesQuery"
        public static CommandAsyncResult InvokeAsync(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var invokerInstance = new GetSolutionContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntities(PropertiesEntities);

            return context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, invokerInstance._args);
        }

        ///Invokes the command and wait for the result for "GetSolutionContainerDataPropertiesQuery"
        public static void InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<DataReferenceSet> PropertiesEntities)
        {
            var invokerInstance = new GetSolutionContainerDataPropertiesQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetPropertiesEntities(PropertiesEntities);

            context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, invokerInstance._args).Wait();
        }

        /// <summary>
        /// Create a instance of GetSolutionContainerDataPropertiesQueryInvoker
        /// </summary>
        public static GetSolutionContainerDataPropertiesQueryInvoker Create()
        {
            var invokerInstance = new GetSolutionContainerDataPropertiesQueryInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSolutionContainerDataPropertiesQuery"
        public GetSolutionContainerDataPropertiesQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type DataReferenceSet to the command "GetSolutionContainerDataPropertiesQuery"
        public GetSolutionContainerDataPropertiesQueryInvoker SetPropertiesEntities(Output<DataReferenceSet> PropertiesEntities)
        {
            _args["PropertiesEntities"] = PropertiesEntities;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSolutionContainerDataPropertiesQuery
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSolutionContainerDataPropertiesQuery
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSolutionContainerDataPropertiesQueryInvoker.Name, _args);
        }

    }

    ///Invoker For the command "GetSolutionStatus"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetSolutionStatusInvoker
    {
        public static string Name = "GetSolutionStatus";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "GetSolutionStatus"
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSolutionStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSolutionStatusInvoker.Name, invokerInstance._args);

            return _State;
        }

        ///Invokes the command and wait for the result for "GetSolutionStatus"
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invokerInstance = new GetSolutionStatusInvoker();
            invokerInstance.SetContainer(Container);

            Output<ComponentState> _State = new Output<ComponentState>();
            invokerInstance.SetState(_State);

            context.InvokeAsync(GetSolutionStatusInvoker.Name, invokerInstance._args).Wait();

            return _State.Get();
        }

        /// <summary>
        /// Create a instance of GetSolutionStatusInvoker
        /// </summary>
        public static GetSolutionStatusInvoker Create()
        {
            var invokerInstance = new GetSolutionStatusInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "GetSolutionStatus"
        public GetSolutionStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type object to the command "GetSolutionStatus"
        public GetSolutionStatusInvoker SetState(object State)
        {
            _args["State"] = State;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command GetSolutionStatus
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(GetSolutionStatusInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command GetSolutionStatus
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(GetSolutionStatusInvoker.Name, _args);
        }

    }

    ///Invoker For the command "WillBeUpdatedViaRsmQuery"
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WillBeUpdatedViaRsmQueryInvoker
    {
        public static string Name = "WillBeUpdatedViaRsmQuery";

        private readonly ArgumentDictionary _args = new ArgumentDictionary();

        ///Invokes the command asynchrously for "WillBeUpdatedViaRsmQuery"
        public static Output<bool> InvokeAsync(IQueryContext context, DataContainerReference Container, Output<string> RsmQueue)
        {
            var invokerInstance = new WillBeUpdatedViaRsmQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetRsmQueue(RsmQueue);

            Output<bool> _WillBeUpdatedViaRsm = new Output<bool>();
            invokerInstance.SetWillBeUpdatedViaRsm(_WillBeUpdatedViaRsm);

            context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, invokerInstance._args);

            return _WillBeUpdatedViaRsm;
        }

        ///Invokes the command and wait for the result for "WillBeUpdatedViaRsmQuery"
        public static bool InvokeAndWait(IQueryContext context, DataContainerReference Container, Output<string> RsmQueue)
        {
            var invokerInstance = new WillBeUpdatedViaRsmQueryInvoker();
            invokerInstance.SetContainer(Container);
            invokerInstance.SetRsmQueue(RsmQueue);

            Output<bool> _WillBeUpdatedViaRsm = new Output<bool>();
            invokerInstance.SetWillBeUpdatedViaRsm(_WillBeUpdatedViaRsm);

            context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, invokerInstance._args).Wait();

            return _WillBeUpdatedViaRsm.Get();
        }

        /// <summary>
        /// Create a instance of WillBeUpdatedViaRsmQueryInvoker
        /// </summary>
        public static WillBeUpdatedViaRsmQueryInvoker Create()
        {
            var invokerInstance = new WillBeUpdatedViaRsmQueryInvoker();

            return invokerInstance;
        }

        ///Set the input of type DataContainerReference to the command "WillBeUpdatedViaRsmQuery"
        public WillBeUpdatedViaRsmQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        ///Set the output of type System.String to the command "WillBeUpdatedViaRsmQuery"
        public WillBeUpdatedViaRsmQueryInvoker SetRsmQueue(Output<string> RsmQueue)
        {
            _args["RsmQueue"] = RsmQueue;
            return this;
        }

        ///Set the output of type System.Boolean to the command "WillBeUpdatedViaRsmQuery"
        public WillBeUpdatedViaRsmQueryInvoker SetWillBeUpdatedViaRsm(Output<bool> WillBeUpdatedViaRsm)
        {
            _args["WillBeUpdatedViaRsm"] = WillBeUpdatedViaRsm;
            return this;
        }

        /// <summary>
        /// Invokes the command and wait for the result for the command WillBeUpdatedViaRsmQuery
        /// </summary>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, _args).Wait();
        }

        /// <summary>
        /// Invokes the command asynchrously for the command WillBeUpdatedViaRsmQuery
        /// </summary>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(WillBeUpdatedViaRsmQueryInvoker.Name, _args);
        }

    }
}
