/*
 * Loads a BladeGen INF file into a Turbo Mesh container. Execute refuses when the schematic
 * reports any upstream source for the container. Otherwise it registers the file with the project,
 * starts associating it with the container, and hands the path to the first TurboMesh data object
 * found there. The static InvokeAsync and InvokeAndWait overloads build the command through
 * Create, whose setters fill Container and FileName and record each name in a list exposed as
 * _SpecifiedArguments_. Blocking variants set WillBeWaitedFor before calling Wait, and
 * _GetDocumentation_ returns help text by parameter name.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.TSBase;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities.Collections;
using Melmedex.Utilities;


namespace Melmedex.TurboSystem.TSBase.Commands
{    
    /// <summary>
    /// <para>
    /// This command imports the specified BladeGen INF file data into the Turbo Mesh cell.
    /// If an upstream geometry link to the Turbo Mesh cell exists an error message is generated.
    /// </para>
    /// <example>
    ///     <code>
    ///     template1 = GetTemplate(TemplateName="TurboGrid")
    ///     system1 = template1.CreateSystem()
    ///     turboMesh1 = system1.GetContainer(ComponentName="Turbo Mesh")
    ///     turboMesh1.LoadBladeGen(FileName="myfilepath/BladeGen.inf")
    ///     </code>
    /// </example>
    /// </summary>
    [Command("ImportBladeGenInfoToTurboMesh", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "LoadBladeGen")]
    public class ImportBladeGenInfoToTurboMeshCommand : ICommand
    {
        /// <summary>
        /// Container representing the Turbo Mesh cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Name, and path, of the BladeGen INF file to be imported.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FileName;

        /// @cond
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Names of arguments recorded by the setters or assigned through _SpecifiedArguments_;
        /// null until one of those happens.
        /// </summary>
        private List<string> _argumentsList_;
        /// @endcond

        public void Execute(IFullContext context)
        {                 
            // The query is waited on and returns source containers grouped under string keys; this
            // method takes no container lock for it or for the later container lookup.
            ReadOnlyDictionary<string, List<DataContainerReference>> sources = Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(Container);
            // Any key counts as an upstream link, even one whose list is empty. A single entry
            // stops the import before the file is registered or the mesh changed.
            if (sources.Count > 0)
            {
                // Thrown without a container reference attached, so only the message identifies
                // the cause.
                throw new UserReadableFailureException(Message.Format("Unable to load Bladegen file. The Turbo Mesh cell has an existing upstream geometry link."));
            }
           
            // Registration must finish before association because its DataReference result is the
            // handle that AssociateFileWithContainerCommand takes.
            DataReference fileReference = RegisterFileCommand.InvokeAndWait(context, FileName);
            // Started through InvokeAsync; its CommandAsyncResult is discarded and not waited on
            // here.
            AssociateFileWithContainerCommand.InvokeAsync(context, fileReference, Container);

            // Looks up the same container reference as a DataObjectContainer under
            // TSBaseAddin.ContainerKey to reach its data objects.
            DataObjectContainer container = context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey) as DataObjectContainer;
            TurboMesh turboMesh = null;
            // Only the first TurboMesh returned is used; the break skips any others, and turboMesh
            // stays null if the container holds none.
            foreach (TurboMesh dataObject in container.GetDataObjectsByType<TurboMesh>())
            {
                turboMesh = dataObject;
                break;
            }

            // Loading the BladeGen geometry into the Turbo Mesh
            turboMesh.LoadGeometry(context, FileName); 
        }

        /// <summary>
        /// Async overloads return the CommandAsyncResult without waiting; this one hands only the
        /// command to the context.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// A new InvokeConfiguration marked WillBeWaitedFor accompanies the command, and Wait
        /// blocks the caller until it finishes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Puts the progress monitor into the configuration alongside the wait flag, rather than
        /// passing it as its own argument.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// WillBeWaitedFor is set on the object Clone returns, not on the reference the caller
        /// passed in.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Overloads without a context run the command through CurrentContext.AsCommandContext and
        /// otherwise match the context-taking ones.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        public static void InvokeAndWait(DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = Create(Container, FileName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Builds an empty command whose argument list is not created until a setter runs.
        /// </summary>
        public static ImportBladeGenInfoToTurboMeshCommand Create()
        {
            return new ImportBladeGenInfoToTurboMeshCommand();
        }

        /// <summary>
        /// Uses the setters so that Container and then FileName are both recorded as specified
        /// arguments.
        /// </summary>
        public static ImportBladeGenInfoToTurboMeshCommand Create(DataContainerReference Container, string FileName)
        {
            ImportBladeGenInfoToTurboMeshCommand command = new ImportBladeGenInfoToTurboMeshCommand();
            command.SetContainer(Container);
            command.SetFileName(FileName);
            return command;
        }

        /// <summary>
        /// Appends the name on every call, so repeated calls record duplicates; returns this so
        /// calls can be chained.
        /// </summary>
        public ImportBladeGenInfoToTurboMeshCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        public ImportBladeGenInfoToTurboMeshCommand SetFileName(string new_FileName)
        {
            FileName = new_FileName;
            _arguments_.Add("FileName");
            return this;
        }

        /// <summary>
        /// Runs this built command without a configuration, so WillBeWaitedFor is not set even
        /// though Wait blocks.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// In this variant the monitor comes before the context, the reverse of the parameter order
        /// in the static overloads.
        /// </summary>
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter hands back the backing list itself, null when no argument was recorded. The
        /// setter copies the sequence into a new list and throws ArgumentNullException for null.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// Reads paramName.Length first, so paramName must not be null. An empty name returns the
        /// command summary, and the two field names return their parameter text, matched
        /// case-sensitively.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n     <para>\r\n     This command imports the specified BladeGen INF file data into the Turbo Mesh cell.\r\n     If an upstream geometry link to the Turbo Mesh cell exists an error message is generated.\r\n     </para>\r\n     <example>\r\n         <code>\r\n         template1 = GetTemplate(TemplateName=\"TurboGrid\")\r\n         system1 = template1.CreateSystem()\r\n         turboMesh1 = system1.GetContainer(ComponentName=\"Turbo Mesh\")\r\n         turboMesh1.LoadBladeGen(FileName=\"myfilepath/BladeGen.inf\")\r\n         </code>\r\n     </example>\r\n </summary>";
            }
            if (paramName == "Container")
            {
                return "Container representing the Turbo Mesh cell.";
            }
            if (paramName == "FileName")
            {
                return "Name, and path, of the BladeGen INF file to be imported.";
            }
            // Names other than the two parameters have no documentation.
            return null;
        }

        /// <summary>
        /// Creates the list on first access so SetContainer and SetFileName can append without a
        /// null check.
        /// </summary>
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
}
