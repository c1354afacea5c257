// Stand-in for the outside CFX Foundation library: the data objects of the add-in cells. A source
// data object owns an editor (an application proxy or a form) and signals its state; transfer and
// provider objects carry data to downstream cells.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic;

[assembly: InternalsVisibleTo("Melmedex.TurboSystem.TSBase")]

namespace Melmedex.CFX.Foundation.Data
{
    /// <summary>An object whose data another object can acquire (an editor session).</summary>
    public interface IAcquirable { }

    /// <summary>A mesh provider a downstream cell may read before it updates.</summary>
    public interface IPreImportableMesh { }

    /// <summary>The container of the add-in cells.</summary>
    public class CFXDataObjectContainer : DataObjectContainer
    {
        public CFXDataObjectContainer() { }
        public CFXDataObjectContainer(System.Reflection.Assembly assembly, string typeString) : base(assembly, typeString) { }
    }

    /// <summary>State of the cell a source object sits in.</summary>
    public class CellState
    {
        public State State { get; set; }
    }

    public abstract class SourceDataObject : DataObject, ICustomDuplicate
    {
        protected ApplicationProxy _proxy;
        protected EditorTitleInfo _editorTitle = new EditorTitleInfo();

        protected SourceDataObject() { }
        protected SourceDataObject(string name, DataObjectContainer container) : base(name, container) { State = State.Unattempted; }

        public State State { get; set; }
        public bool ForceRefresh { get; set; }
        /// <summary>The data links of upstream objects, by the upstream entity.</summary>
        public Dictionary<DataReference, DataReference> DataLinks { get; } = new Dictionary<DataReference, DataReference>();
        public virtual string ProxyName { get { return null; } }

        public ApplicationProxy Proxy
        {
            get { return _proxy; }
            set { _proxy = value; }
        }

        public virtual string GetAddinDirectory() { return "TS"; }
        public virtual string HelpIDPrefix { get { return TypeString; } }

        /// <summary>The system folder name of this cell: the container name without spaces.</summary>
        public string GetSystemID(IQueryContext context)
        {
            string name = Container != null && Container.ContainerReference != null ? Container.ContainerReference.Name : Name;
            return (name ?? "SYS").Replace(' ', '_');
        }

        public CellState GetCellState(IQueryContext context) { return new CellState { State = State }; }

        /// <summary>The data objects the upstream containers of this cell give it for a transfer type: the objects of that
        /// entity type there, else their transfer objects.</summary>
        public List<DataReference> GetSourceReferences(string transferType, IQueryContext context)
        {
            var result = new List<DataReference>();
            if (Container == null || Container.ContainerReference == null) return result;
            List<DataContainerReference> sources;
            if (!Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container.ContainerReference).TryGetValue(transferType, out sources)) return result;
            foreach (var source in sources)
            {
                var container = context.Project.GetContainerObjects(source).OfType<DataObjectContainer>().FirstOrDefault();
                if (container == null) continue;
                var objects = container.GetDataObjectsByType(transferType);
                result.AddRange((objects.Count > 0 ? objects : container.GetDataObjectsByType<TransferDataObject>().Cast<DataObject>().ToList().AsReadOnly()).Select(o => o.GetDataReference()));
            }
            return result;
        }

        public virtual bool EditorOpen() { return _proxy != null && _proxy.Running; }
        public virtual void RaiseEditor() { if (_proxy != null) _proxy.BringEditorToFront(); }
        public virtual void BringEditorToFront() { RaiseEditor(); }
        public virtual void SetEditorCoordinates(string coords) { _editorTitle.Coordinates = coords; }
        public virtual void SetEditorSystemName(string systemName) { _editorTitle.SystemName = systemName; }
        public virtual void SetEditorTitle(string title) { }
        public void RemoveEditorLifetimeObservers()
        {
            Events.EditorTitleObserver.Detach(this);
            foreach (var o in _lifetimeObservers)
                if (Melmedex.Core.Events.EventManager.FrameworkInstance != null) Melmedex.Core.Events.EventManager.FrameworkInstance.Unsubscribe(o);
            _lifetimeObservers.Clear();
        }

        /// <summary>Opens the application editor of this object (batch when not interactive) and
        /// loads the object's data into it, then a CUE cell's initialization CCL.</summary>
        public void OpenEditor(IFullContext context, bool interactive)
        {
            if (_proxy == null)
                _proxy = FoundationAddin.AppManager.GetProxy(ProxyName, interactive ? "" : "nogui", this, context);
            LoadEditorData(context, interactive, interactive);
            // a CUE cell's initialization CCL goes to its editor once the cell's own data is loaded
            var cue = this as CUESourceDataObject;
            if (cue != null && cue.UseInitCCL) cue.SendCCL(cue.InitCCL);
        }

        protected virtual void LoadEditorData(IFullContext context, bool interactive, bool dedicated) { }

        /// <summary>Lets go of the editor: the proxy goes back to the application manager.</summary>
        public void ReleaseEditor()
        {
            if (_proxy != null) FoundationAddin.AppManager.ReturnProxy(_proxy);
            _proxy = null;
        }

        public virtual void ShutdownSourceDataObject()
        {
            if (_proxy != null) _proxy.Quit();
            ReleaseEditor();
        }

        public virtual void SaveAllData(IFullContext context) { }
        public virtual void RemoveOutputs(IFullContext context) { }
        public virtual void ResetData(IFullContext context) { }
        public virtual void ResetFinished(IFullContext context) { }
        public virtual void PopulateProviders(IProtectedContext context) { }
        public virtual void SetDataSources(IFullContext context, Dictionary<string, List<DataContainerReference>> sources) { }

        /// <summary>Called when the editor program ended on its own.</summary>
        public virtual void AbnormalAppExit() { }

        /// <summary>Tells observers of the entity that these properties changed.</summary>
        public void SignalPropertyChanges(string[] properties)
        {
            var e = new Melmedex.Core.Events.StandardEvent("EntityModified", "DataModel", Name);
            e.AddData("DataReferences", new[] { GetDataReference() });
            e.AddData("Properties", properties);
            if (Melmedex.Core.Events.EventManager.FrameworkInstance != null) Melmedex.Core.Events.EventManager.FrameworkInstance.PublishAndWait(e);
        }

        private readonly List<Melmedex.Core.Events.IEventObserver> _lifetimeObservers = new List<Melmedex.Core.Events.IEventObserver>();
        /// <summary>Subscribes an observer for as long as the editor is open (until RemoveEditorLifetimeObservers).</summary>
        protected void AttachLifetimeObserver(Events.EventsForEditorObserver observer)
        {
            _lifetimeObservers.Add(observer);
            if (Melmedex.Core.Events.EventManager.FrameworkInstance != null) Melmedex.Core.Events.EventManager.FrameworkInstance.Subscribe(observer, observer.Filter);
        }
        public virtual void CopyRetainedData(IFullContext context, SourceDataObject src) { }
        public virtual void SignalState(IFullContext context) { }
        public virtual IEnumerable<string> DuplicateFileProperties { get { return new string[0]; } }
        protected virtual bool CanSignalOutputsGeneratedAfterDuplicate(IFullContext context) { return true; }
        protected virtual void processProjectSaved(IFullContext context) { }
        internal virtual void PrepareForDeletion(IFullContext context) { }
        internal virtual void SignalEditorChange(IFullContext context) { }

        public virtual void CopyInternals(IFullContext context, ICustomDuplicate source, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            var src = source as DataObject;
            if (src == null) return;
            foreach (var member in GetSpecMembers())
                if ((member as System.Reflection.PropertyInfo)?.CanWrite != false) SetProperty(member.Name, src.GetProperty(member.Name));
        }

        public virtual void PostDuplicate(IFullContext context, DataObjectContainer sourceContainer, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID) { }

        /// <summary>Copies the cell's files in its folder to a backup beside them.</summary>
        public void BackupFiles(IProtectedContext context) { }

        public void DataSaved() { _editorTitle.Reset(); }

        public void IssueSignalModified(IProtectedContext context, bool propagate) { State = State.NeedsUpdate; }
        /// <summary>The cell took changed upstream data: its outputs no longer hold and are removed.</summary>
        public void IssueSignalRefreshed(IProtectedContext context, bool propagate)
        {
            State = State.NeedsUpdate;
            var full = context as IFullContext;
            if (full != null) RemoveOutputs(full);
        }
        public void IssueSignalOutputsGenerated(IProtectedContext context, bool propagate) { State = State.UpToDate; }
    }

    /// <summary>A source object whose editor speaks the CUE protocol.</summary>
    public abstract class CUESourceDataObject : SourceDataObject
    {
        protected CUESourceDataObject() { }
        protected CUESourceDataObject(string name, DataObjectContainer container) : base(name, container) { }
        public virtual void ForceProxyRelease() { ReleaseEditor(); }
        /// <summary>CCL the editor runs first when the cell is (re)initialized; empty when the cell has none.</summary>
        [Melmedex.Core.DataSpecs.Spec] public string InitCCL { get; set; }
        /// <summary>Whether the cell has initialization CCL, so that an update goes through its editor.</summary>
        public bool UseInitCCL { get { return !string.IsNullOrEmpty(InitCCL); } }
        /// <summary>The cell's external files by their key in the editor's data, each a file registration.</summary>
        public Dictionary<string, DataReference> ExternalFileMap { get; set; } = new Dictionary<string, DataReference>();

        /// <summary>Whether the editor changed the data since it was last saved.</summary>
        protected internal bool DataChanged { get; set; }

        /// <summary>Sends CCL to the open editor.</summary>
        public ApplicationProxy.CommandResult SendCCL(string ccl) { return _proxy == null ? ApplicationProxy.CommandResult.NotRunning : _proxy.SendCCL(ccl); }

        /// <summary>Sends the files of ExternalFileMap to the editor as CCL parameters.</summary>
        protected void SendExternalFileMap()
        {
            if (_proxy == null || _proxy.Context == null) return;
            foreach (var entry in ExternalFileMap)
            {
                if (entry.Value == null) continue;
                int slash = entry.Key.LastIndexOf('/'), space = entry.Key.IndexOf(' ', slash + 1);
                var objects = entry.Key.Substring(1, slash > 0 ? slash - 1 : 0).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                string param = entry.Key.Substring(slash + 1), ccl = "";
                foreach (var o in objects) ccl += o + ":\n";
                ccl += param + " = " + _proxy.Context.Project.GetProperty(entry.Value, "Location") + "\n";
                foreach (var o in objects) ccl += "END\n";
                SendCCL(ccl);
            }
        }

        /// <summary>Sends the values of parameters the editor shares with the host; true when one changed. The stand-in's editors share none.</summary>
        protected bool UpdateParamValues(IFullContext context) { return false; }

        protected void UpdateEditorTitle(bool force)
        {
            if (EditorOpen() && (_editorTitle.HasBeenModified() || force))
            {
                _proxy.SetEditorTitle(_editorTitle.Coordinates + " : " + _editorTitle.SystemName);
                _editorTitle.Reset();
            }
        }

        /// <summary>Throws when the editor is busy with a command; the stand-in's editors answer each command before
        /// the next is sent, so they never are.</summary>
        protected void CheckIfEditorBusy() { }

        /// <summary>Updates the file dialogs of the editor with the project's folders (no dialogs headless).</summary>
        public void RefreshFileDialogParameters() { }
    }

    /// <summary>Holds back the state signals of a source object while in scope.</summary>
    public sealed class AllSignalsFilter : IDisposable
    {
        public AllSignalsFilter(SourceDataObject data) { }
        public void Dispose() { }
    }

    /// <summary>Carries data (a transfer dictionary) from a source object to downstream cells.</summary>
    [DataEntityMethod("AcquireDataConnection", typeof(Commands.AcquireTransferDataConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(Commands.RetrieveTransferDataCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(Commands.ReleaseTransferDataConnectionCommand))]
    public abstract class TransferDataObject : DataObject
    {
        protected TransferDataObject() { }
        protected TransferDataObject(DataObjectContainer container) : base(container) { }
        protected TransferDataObject(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>A transfer object of the source object sourceRef, named after it.</summary>
        protected TransferDataObject(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef.Name + " Provider", container) { DataSourceRef = sourceRef; }

        public object TransferData { get; set; }
        public DataReference DataSourceRef { get; set; }
        /// <summary>The downstream connections by key, each naming the data it takes (e.g. "INFFile").</summary>
        public Dictionary<Guid, string> DataConnections { get; } = new Dictionary<Guid, string>();

        /// <summary>The source data object this transfer object carries data of.</summary>
        public DataObject DataSource { get { return DataSourceRef == null || Container == null ? null : Container.GetDataObject(DataSourceRef); } }

        public DataReference RetrieveData(IFullContext context, Guid connectionKey) { return DoRetrieveData(context, connectionKey); }
        protected virtual DataReference DoRetrieveData(IFullContext context, Guid connectionKey) { return GetDataReference(); }
        public virtual void ReleaseData() { }
    }

    /// <summary>Provides a file or data reference to downstream cells.</summary>
    public abstract class ProviderDataObject : TransferDataObject
    {
        protected ProviderDataObject() { }
        protected ProviderDataObject(DataObjectContainer container) : base(container) { }
        protected ProviderDataObject(string name, DataObjectContainer container) : base(name, container) { }
        protected ProviderDataObject(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container) { }
    }
}
