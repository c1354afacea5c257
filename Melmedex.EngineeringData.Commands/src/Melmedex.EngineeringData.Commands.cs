    using Melmedex.Units.Queries;
    using Melmedex.Units.DataModel;
namespace Melmedex.EngineeringData.Commands
{
    using System;
    using Core = Melmedex.Core;
    using System.Collections;
    using System.Collections.Generic;
    using Melmedex.Core;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.EngineeringData;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.DataProvider;
    using Melmedex.EngineeringData.Mixture;
    using Melmedex.EngineeringData.State;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.EngineeringData.Utilities.Locking;
    
    
    
    [Melmedex.Core.Commands.CommandAttribute("WriteMixtures", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Engineer)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ExportMixtures")]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("ignore:Engineering Data Favorite Library", "ExportMixtures")]
    public class WriteMixtures : ICommand
    {
        
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true)]
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true)]
        public Melmedex.Core.DataModel.DataReferenceSet MixtureList;
        
        [Melmedex.Core.Commands.ParameterAttribute(SpecType=typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
        public string FilePath;
        
        [Melmedex.Core.Commands.ParameterAttribute()]
        public string Format;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true, Default=false)]
        public bool ReplaceMixture;
        
        [Melmedex.Core.Commands.ParameterAttribute(IsOptional=true, Default=false)]
        public bool OverwriteTarget;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            WriteMixtures.WriteMixtureColl(context, MixtureList, FilePath, Format, "AS_DEFINED", ReplaceMixture, OverwriteTarget, false);
        }

        internal static void WriteMixtureColl(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string Target, string Format, string UnitSystem, bool ReplaceMixture, bool OverwriteTarget, bool projectSave)
        {
            if (!Addin.hasInitialized)
            {
                throw new System.ApplicationException();
            }

            if (MixtureList == null)
            {
                throw new System.ArgumentNullException();
            }

            if (string.IsNullOrEmpty(Target))
                throw new System.ArgumentNullException();

            string destination;

            if (DataProviderManager.IsValidDataSourcePath(Target))
            {
                if( !DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(Target) )
                    throw new System.Exception("Expected source to be from the Disk Provider, but it was from " + DataProviderManager.CreateProviderIDFromSourceString(Target));
                destination = DataProviderManager.DiskUtil.GetFullFilePathForDataSource(Target);
            }
            else
                destination = System.IO.Path.GetFullPath(Target);

            List<DataContainerReference> readlocks = new List<DataContainerReference>();

            foreach (DataReference r in MixtureList)
            {
                if (!readlocks.Contains(r.Container))
                {
                    readlocks.Add(r.Container);
                }
                DataReferenceSet list = (DataReferenceSet)GetEntityPropertyQuery.InvokeAndWait(context, r, "MaterialList");
                foreach (DataReference entity in list)
                {
                    if (!readlocks.Contains(entity.Container))
                    {
                        readlocks.Add(entity.Container);
                    }
                }
            }

            using (LockHelper.MultiContainerReadLock(context, readlocks))
            {
                IReaderWriterItf w = PersistenceUtil.GetWriter(Format, EngineeringDataType.Mixtures);
                if (w != null)
                {
                    IEnumerator enumerator = PersistenceUtil.GetInstalledWriters(EngineeringDataType.Mixtures).GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        ReaderWriterDescription a = (ReaderWriterDescription)enumerator.Current;
                        if ((a.Format == Format) && (!destination.EndsWith(a.Extension)))
                        {
                            destination = destination + "." + a.Extension;
                        }
                    }
                }
                else
                    throw new System.NotSupportedException(Locale.NotSupportedWriterFormat(Format));

                IMixtureColl mixtureColl = CreateInclusiveCollection(MixtureList);

                try
                {
                    if (String.Compare(UnitSystem, "AS_DEFINED") == 0)
                        UnitSystem = string.Empty;
                    w.Save(mixtureColl, destination, ReplaceMixture, OverwriteTarget, false, UnitSystem);
                }
                catch (System.Exception e)
                {
                    throw new System.Exception(Locale.FailedToWriteInFormat(Format), e);
                }
            }

            foreach (DataReference dataRef in MixtureList)
            {
                context.EventManager.PublishAndWait(new EDAStandardDataEvent("Data Saved", "WriteMixtures command", dataRef.Container));
            }
        }

        protected static IMixtureColl CreateInclusiveCollection(DataReferenceSet dataReferenceSet)
        {
            IMixtureColl mixtureColl = new MixtureCollClass();

            foreach (DataReference r in dataReferenceSet)
            {
                Mixture.IMixture m = CurrentContext.AsQueryContext.Project.TryBind<Melmedex.EngineeringData.Mixture.IMixture>(r);
                if (m == null)
                    throw new ArgumentException("DataReferenceSet has a data reference to an item that is not a mixture.");

                mixtureColl.Add(m);
            }

            return mixtureColl;
        }
        
        internal static void WriteMixtureForContainer(
                    IFullContext cmdContext, 
                    DataContainerReference edContainerRef,
                    string format,
                    string destination,
                    string unitSystem,
                    bool replaceMixture,
                    bool overwriteDestination,
                    bool ignoreSuppressed,
                    bool applyScaleOffset,
                    bool projectSave,
                    bool exportDesignPoint)
        {
            var edContainer = Util.GetEDContainer(cmdContext, edContainerRef, false);

            if (edContainer == null)
            {
                throw new System.ArgumentException("Function called on a container which is not Engineering Data");
            }
            
            var mats = edContainer.GetDataObjectsByType<MixtureDataObject>();
            // add them to proper format
            List<DataReference> dfuoColl = new List<DataReference>();
            foreach (MixtureDataObject dfuo in mats)
            {
                dfuoColl.Add(((Core.DataModel.DataObjects.DataObject)dfuo).GetDataReference());
            }
            DataReferenceSet dRefSet = new DataReferenceSet(dfuoColl);

            if (String.IsNullOrEmpty(unitSystem))
            {
                DataReference projectUnitSystemReference;
                using (LockHelper.SuspendLocks(cmdContext))
                {
                    projectUnitSystemReference = GetProjectUnitSystemQuery.InvokeAndWait(cmdContext);
                }

                var sys = cmdContext.Project.Bind<UnitSystemEntity>(projectUnitSystemReference);

                if (sys != null)
                {
                    unitSystem = sys.UnitSystemName;
                }
            }

            try
            {
                using (LockHelper.SuspendLocks(cmdContext))
                {
                    WriteMixtureColl(
                        cmdContext, 
                        dRefSet,
                        destination,
                        format,
                        unitSystem,
                        replaceMixture,
                        overwriteDestination,
                        projectSave);
                }

                if (!exportDesignPoint)
                {
                    edContainer.Source = destination;
                    edContainer.Format = format;
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(Locale.FailedToWriteInFormat(format), e);
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            return context.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            InvokeConfiguration vIC = new InvokeConfiguration();
            vIC.WillBeWaitedFor = true;
            context.InvokeAsync(vIC, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            return context.InvokeAsync(progressMonitor, command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            InvokeConfiguration vIC = new InvokeConfiguration();
            vIC.WillBeWaitedFor = true;
            vIC.ProgressMonitor = progressMonitor;
            context.InvokeAsync(vIC, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            InvokeConfiguration vIC = new InvokeConfiguration();
            vIC.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(vIC, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static WriteMixtures Create()
        {
            return new WriteMixtures();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static WriteMixtures Create(string FilePath, string Format)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static WriteMixtures Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference, Melmedex.Core.DataModel.DataReferenceSet MixtureList, string FilePath, string Format, bool ReplaceMixture, bool OverwriteTarget)
        {
            WriteMixtures command = new WriteMixtures();
            command.SetContainerReference(ContainerReference);
            command.SetMixtureList(MixtureList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetReplaceMixture(ReplaceMixture);
            command.SetOverwriteTarget(OverwriteTarget);
            return command;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMixtures SetContainerReference(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_ContainerReference)
        {
            this.ContainerReference = new_ContainerReference;
            this._arguments_.Add("ContainerReference");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMixtures SetMixtureList(Melmedex.Core.DataModel.DataReferenceSet new_MixtureList)
        {
            this.MixtureList = new_MixtureList;
            this._arguments_.Add("MixtureList");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMixtures SetFilePath(string new_FilePath)
        {
            this.FilePath = new_FilePath;
            this._arguments_.Add("FilePath");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMixtures SetFormat(string new_Format)
        {
            this.Format = new_Format;
            this._arguments_.Add("Format");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMixtures SetReplaceMixture(bool new_ReplaceMixture)
        {
            this.ReplaceMixture = new_ReplaceMixture;
            this._arguments_.Add("ReplaceMixture");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMixtures SetOverwriteTarget(bool new_OverwriteTarget)
        {
            this.OverwriteTarget = new_OverwriteTarget;
            this._arguments_.Add("OverwriteTarget");
            return this;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ {
            get {
                return this._argumentsList_;
            }
            set {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName) {
            if ((paramName.Length == 0)) {
                return @"<summary>
 <para> This command writes the list of mixtures to a file as well as the materials referenced by the mixture </para>
 <list>
 <listheader> <description> The following type of file format is supported for export:</description></listheader> 
 <item><description>Ansy Defined MixML 1.0 for Mixtures)</description> </item>
 </list> 
 </summary>";
            }
            if ((paramName == @"MixtureList")) {
                return @"<para> The list of mixtures that will be exported.</para>";
            }
            if ((paramName == @"FilePath")) {
                return @"<para>The target path for the Engineering Data file (""*.xml""). </para>";
            }
            if ((paramName == @"Format")) {
                return @"<para> The file format in which engineering data will be exported.</para>";
            }
            if ((paramName == @"ReplaceMixture")) {
                return @"<para>The flag to specify if the earlier mixture data will be replaced in case of a mixture with the same name.</para>";
            }
            if ((paramName == @"OverwriteTarget")) {
                return @"<para> The flag to specify if the target file will be overwritten.</para>";
            }
            return null;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_ {
            get {
                if ((this._argumentsList_ == null)) {
                    this._argumentsList_ = new List<string>();
                }
                return this._argumentsList_;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ActivateEDWorkspaceInvoker
    {
        
        public static string Name = "ActivateEDWorkspace";
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string SubOperation)
        {
            ActivateEDWorkspaceInvoker invoker = new ActivateEDWorkspaceInvoker();
            invoker.SetContainer(Container);
            invoker.SetSubOperation(SubOperation);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container, string SubOperation)
        {
            ActivateEDWorkspaceInvoker invoker = new ActivateEDWorkspaceInvoker();
            invoker.SetContainer(Container);
            invoker.SetSubOperation(SubOperation);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static ActivateEDWorkspaceInvoker Create()
        {
            return new ActivateEDWorkspaceInvoker();
        }

        public ActivateEDWorkspaceInvoker SetContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }
        
        public ActivateEDWorkspaceInvoker SetSubOperation(string SubOperation)
        {
            _args["SubOperation"] = SubOperation;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddToFavoritesInvoker
    {
        
        public static string Name = "AddToFavorites";
        
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material)
        {
            AddToFavoritesInvoker invoker = new AddToFavoritesInvoker();
            invoker.SetMaterial(Material);
            return context.InvokeAsync(Name, invoker._args);
        }

        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference Material)
        {
            AddToFavoritesInvoker invoker = new AddToFavoritesInvoker();
            invoker.SetMaterial(Material);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static AddToFavoritesInvoker Create()
        {
            return new AddToFavoritesInvoker();
        }

        public AddToFavoritesInvoker SetMaterial(Melmedex.Core.DataModel.DataReference Material)
        {
            _args["Material"] = Material;
            return this;
        }
        
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
