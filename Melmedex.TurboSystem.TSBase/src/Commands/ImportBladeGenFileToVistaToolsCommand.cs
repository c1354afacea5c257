/*
 * Imports a BladeGen design file into a Vista blade-design container by finding the first data
 * object in that container that implements IVistaToolsBGDImport and passing it the file path.
 * Execute first rejects any platform other than Win32 or Win64. It then searches the container
 * under a read lock and calls the import only after that lock is released. The static InvokeAsync
 * and InvokeAndWait overloads all build the command through Create, whose setters fill Container
 * and FileName and record each name in an argument list exposed as _SpecifiedArguments_.
 * _GetDocumentation_ returns the help text keyed by parameter name.
 */
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.TurboSystem.TSBase;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation;

namespace Melmedex.TurboSystem.TSBase.Commands
{    
    /// <summary>
    /// <para>
    /// This command imports Vista data into the Blade Design cell from an existing BladeGen file.
    /// If no appropriate Vista data is found in the specified BladeGen file, an error message is generated.
    /// </para>
    /// <example>
    ///     <code>
    ///     template1 = GetTemplate(TemplateName="VistaCPD")
    ///     system1 = template1.CreateSystem()
    ///     bladeDesign1 = system1.GetContainer(ComponentName="Blade Design")
    ///     bladeDesign1.Import(FilePath="myfilepath/pump.bgd")
    ///     </code>
    /// </example>
    /// </summary>
    [Command("ImportBladeGenFileToVistaTools", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "ImportBladeGen")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "Import")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD", "Import")]    
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "Import")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline", "Import")]
    public class ImportBladeGenFileToVistaToolsCommand : ICommand
    {
        /// <summary>
        /// Container representing the BladeDesign cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Name, and path, of the BladeGen file to be imported.
        /// </summary>
        [Parameter(SpecType = typeof(FilePathSpec))]
        public string FileName;

        /// @cond
        public bool _IsArgListProcessed_;

        /// <summary>
        /// Backing store for the names of arguments set through SetContainer and SetFileName; it
        /// stays null until the first setter call or until _SpecifiedArguments_ is assigned.
        /// </summary>
        private List<string> _argumentsList_;
        /// @endcond
        
        public void Execute(IFullContext context)
        {
            // The check compares exact strings, so only Win32 and Win64 pass; any other value,
            // including a differently cased one, ends the command here before the container is
            // touched.
            string platform = ApplicationConfiguration.DefaultConfiguration.Platform;
            if (platform != "Win32" && platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
                // Attaching the container reference ties the failure message to the cell the
                // caller named.
                ex.SetDataContainerReference(Container);
                throw ex;
            }

            // Stays null unless the loop below finds a matching data object; the first match in
            // GetAllDataObjects order wins and later ones are ignored.
            IVistaToolsBGDImport importTarget = null;
            // The read lock is held only while the container's data objects are enumerated; the
            // using block releases it before ImportBGDFile runs.
            using (context.ContainerReadLock(Container))
            {
                // Looks up the object registered under TSBaseAddin.ContainerKey for this reference
                // and views it as a DataObjectContainer so its data objects can be searched.
                DataObjectContainer container = context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey) as DataObjectContainer;
                foreach (DataObject dataObject in container.GetAllDataObjects())
                {
                    // The test is against the interface, so any data object type that implements
                    // IVistaToolsBGDImport qualifies.
                    if (dataObject is IVistaToolsBGDImport)
                    {
                        importTarget = dataObject as IVistaToolsBGDImport;
                        break;
                    }
                }
            }

            // Calling the datamodel to import the BGD file
            importTarget.ImportBGDFile(context, FileName);
        }

        /// <summary>
        /// Async overloads return the CommandAsyncResult at once; this one hands only the command
        /// to the context.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Blocking variant: a fresh InvokeConfiguration marked WillBeWaitedFor goes with the
        /// command, and Wait blocks the caller until the command finishes.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            return context.InvokeAsync(progressMonitor, command);
        }

        /// <summary>
        /// Same as the blocking overload above, but the progress monitor travels inside the
        /// configuration instead of as a separate InvokeAsync argument.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>
        /// WillBeWaitedFor is set on the object Clone returns, not on the reference the caller
        /// passed in, before the command is run and waited for.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Overloads without a context argument run the command through
        /// CurrentContext.AsCommandContext and otherwise mirror the context-taking overloads.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        public static void InvokeAndWait(DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = Create(Container, FileName);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>
        /// Returns a command with no arguments set and no argument list yet; callers fill it
        /// through the Set methods.
        /// </summary>
        public static ImportBladeGenFileToVistaToolsCommand Create()
        {
            return new ImportBladeGenFileToVistaToolsCommand();
        }

        /// <summary>
        /// Setters are used instead of field assignment so that Container and then FileName are
        /// both recorded as specified arguments.
        /// </summary>
        public static ImportBladeGenFileToVistaToolsCommand Create(DataContainerReference Container, string FileName)
        {
            ImportBladeGenFileToVistaToolsCommand command = new ImportBladeGenFileToVistaToolsCommand();
            command.SetContainer(Container);
            command.SetFileName(FileName);
            return command;
        }

        /// <summary>
        /// Each call appends the name again, so calling a setter twice leaves the name in the list
        /// twice; returning this allows chained calls.
        /// </summary>
        public ImportBladeGenFileToVistaToolsCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        public ImportBladeGenFileToVistaToolsCommand SetFileName(string new_FileName)
        {
            FileName = new_FileName;
            _arguments_.Add("FileName");
            return this;
        }

        /// <summary>
        /// Instance overloads run this already-built command without a configuration, so
        /// WillBeWaitedFor is not set here even though Wait blocks.
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        /// <summary>
        /// The getter returns the backing list itself, null if nothing was recorded. The setter
        /// copies the given sequence into a new list, and a null sequence makes the List
        /// constructor throw ArgumentNullException.
        /// </summary>
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>
        /// paramName must not be null because its Length is read first; an empty string selects the
        /// full command summary.
        /// </summary>
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n     <para>\r\n     This command imports Vista data into the Blade Design cell from an existing BladeGen file.\r\n     If no appropriate Vista data is found in the specified BladeGen file, an error message is generated.\r\n     </para>\r\n     <example>\r\n         <code>\r\n         template1 = GetTemplate(TemplateName=\"VistaCPD\")\r\n         system1 = template1.CreateSystem()\r\n         bladeDesign1 = system1.GetContainer(ComponentName=\"Blade Design\")\r\n         bladeDesign1.Import(FilePath=\"myfilepath/pump.bgd\")\r\n         </code>\r\n     </example>\r\n </summary>";
            }
            // Parameter names are matched case-sensitively against the field names.
            if (paramName == "Container")
            {
                return "Container representing the BladeDesign cell.";
            }
            if (paramName == "FileName")
            {
                return "Name, and path, of the BladeGen file to be imported.";
            }
            // Any other name has no documentation and yields null.
            return null;
        }

        /// <summary>
        /// Creates the backing list on first use so the setters can always append; unlike
        /// _SpecifiedArguments_, this path never returns null.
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
