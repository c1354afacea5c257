/*
 * Holds the inputs of a compressor blade design cell, all copied from a single upstream provider
 * cell. CCDDataConnections maps each provider reference to the connection key it issued, and that
 * map is kept between updates. Update first calls FindUpstreamProperties to bring the map in line
 * with the current sources. It then retrieves each provider's transfer data, writes every entry
 * onto the same-named property, and marks the cell UpToDate. Edit opens a modal form once;
 * PopupOpen turns a second call into bringing the open editor to the front.
 */
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.CCMInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// The blade design cell of a centrifugal compressor that follows a VistaCCD cell: it takes the CCD meanline
    /// results (impeller and diffuser sizes, blade angles and counts, gas) through the CCD cell's provider; its
    /// editor designs the blade with the CCM solver (CCM.dll beside the add-in).
    /// </summary>
    [DataEntity("VistaCCMBladeDesign", Exposure = ExposureLevel.All, JournalVariableName = "vistaCCMProperties", ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM")]
    public class VistaCCMBladeDesign : VistaToolsDataObject, IVistaCCMBladeDesign
    {
        // Key and GUID for each connection upstream to a CCD cell
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, Guid> CCDDataConnections;

        /// <summary>
        /// Written only by SetEditorTitle, so it always ends with the fixed banner text and the
        /// release string.
        /// </summary>
        [Spec(Group = "General", Access = SpecAccess.Private, Usage = SpecUsage.Input, IsPersistent = true)]
        public string VistaCCMTitle { get; set; }

        /// <summary>
        /// These read-only properties are filled by name in Update, so each transfer-data key must
        /// match a property name here exactly. The initialisers below stay in effect until the
        /// first successful update.
        /// </summary>
        [Spec(Group = "General", Access = SpecAccess.ReadOnly, IsPersistent = true, Default = true)] public bool SIunits { get; set; }
        [Spec(Group = "Operating conditions", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity StagTemp { get; set; } = new Quantity(288.15, "K");
        [Spec(Group = "Operating conditions", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity StagPressure { get; set; } = new Quantity(101325, "Pa");
        [Spec(Group = "Operating conditions", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity Alpha3 { get; set; } = new Quantity(0, "degree");
        [Spec(Group = "Operating conditions", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float PressureRatio { get; set; }
        [Spec(Group = "Operating conditions", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity MassFlow { get; set; } = new Quantity(0, "kg s^-1");
        [Spec(Group = "Operating conditions", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity SpeedMax { get; set; } = new Quantity(0, "rev min^-1");
        [Spec(Group = "Gas properties", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity RUser { get; set; } = new Quantity(287.1, "J kg^-1 K^-1");
        [Spec(Group = "Gas properties", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float GammaUser { get; set; } = 1.4f;
        [Spec(Group = "Gas properties", Access = SpecAccess.ReadOnly, IsPersistent = true)] public int GasModel { get; set; }
        [Spec(Group = "Meanline results", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float EtaPoly { get; set; }
        [Spec(Group = "Meanline results", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float PIF { get; set; }
        [Spec(Group = "Meanline results", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float SzrFlowCoeff { get; set; }
        [Spec(Group = "Meanline results", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float Loading { get; set; }
        [Spec(Group = "Meanline results", Access = SpecAccess.ReadOnly, IsPersistent = true)] public float MachU5 { get; set; }
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public int NMain { get; set; }
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public int NSplit { get; set; }
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity ThroatArea { get; set; } = new Quantity(0, "m^2");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity D5 { get; set; } = new Quantity(0, "m");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity B5 { get; set; } = new Quantity(0, "m");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity BetaBlade5 { get; set; } = new Quantity(0, "degree");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity DLEhub { get; set; } = new Quantity(0, "m");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity DLEshr { get; set; } = new Quantity(0, "m");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity BetaBladeLEhub { get; set; } = new Quantity(0, "degree");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity BetaBladeLEshr { get; set; } = new Quantity(0, "degree");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity ThkHub { get; set; } = new Quantity(0, "m");
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public Quantity ThkShr { get; set; } = new Quantity(0, "m");
        // 1 for a tandem vane diffuser, -1 otherwise; 1 for a full-bladed impeller, -1 otherwise
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public int KDiff { get; set; }
        [Spec(Group = "Impeller", Access = SpecAccess.ReadOnly, IsPersistent = true)] public int KType { get; set; }

        /// <summary>
        /// A new cell starts with no connections and in the Unattempted state. Its title gets an
        /// empty prefix, so it holds just the banner.
        /// </summary>
        public VistaCCMBladeDesign(string name, DataObjectContainer container) : base(name, container)
        {
            State = Melmedex.ProjectSchematic.State.Unattempted;
            CCDDataConnections = new Dictionary<DataReference, Guid>();
            SetEditorTitle("");
        }

        /// <summary>
        /// Used as the add-in folder name by the base class; this cell resolves it to "TS".
        /// </summary>
        public override String GetAddinDirectory()
        {
            return "TS";
        }

        public override String HelpIDPrefix
        {
            get { return "VistaCCM_BladeDesign"; }
        }

        /// <summary>
        /// Keeps one data connection to the upstream CCD cell's provider, releasing orphaned ones.
        /// </summary>
        public void FindUpstreamProperties(IFullContext context)
        {
            // Sources are filtered to the provider data type, so upstream cells of any other type
            // are not counted.
            List<DataReference> ccdProviders = GetSourceReferences(TSBaseAddin.VistaCCDBladeDesignProviderType, context);
            // Only more than one source is rejected here. With zero sources the method still
            // releases stale connections, and Update raises its own error for that case
            // afterwards.
            if (ccdProviders.Count > 1)
            {
                UserReadableFailureException exc = new UserReadableFailureException(Message.Format("VistaCCM: Blade design cell can depend on only one VistaCCD cell."));
                exc.SetDataContainerReference(Container.ContainerReference);
                throw exc;
            }
            // This refers to the same dictionary instance as the field, not a copy, so the
            // removals and additions below change the field directly.
            Dictionary<DataReference, Guid> connections = CCDDataConnections;
            // ToList takes a snapshot of the stale entries first. Removing keys from a dictionary
            // while enumerating it would throw InvalidOperationException.
            foreach (KeyValuePair<DataReference, Guid> kvp in connections.Where(c => !ccdProviders.Contains(c.Key)).ToList())
            {
                // A provider whose container has left the project cannot be asked to release the
                // connection. Its entry is still dropped on the next line, so stale keys never
                // survive.
                if (context.Project.HasContainer(kvp.Key.Container))
                {
                    ArgumentDictionary args = new ArgumentDictionary();
                    args.Add("ConnectionKey", kvp.Value);
                    context.InvokeMethodAndWait(kvp.Key, "ReleaseDataConnection", args);
                }
                connections.Remove(kvp.Key);
            }
            // Only providers without a key yet get a new connection, so running this repeatedly
            // does not acquire duplicates.
            foreach (DataReference provider in ccdProviders.Where(p => !connections.ContainsKey(p)))
            {
                // The provider fills this Output during AcquireDataConnection; Get reads the
                // issued key afterwards.
                Output<Guid> connectionKey = new Output<Guid>();
                ArgumentDictionary argsAcquire = new ArgumentDictionary();
                argsAcquire.Add("DataType", TSBaseAddin.VistaCCDBladeDesignProviderType);
                argsAcquire.Add("ConnectionKey", connectionKey);
                context.InvokeMethodAndWait(provider, "AcquireDataConnection", argsAcquire);
                connections.Add(provider, connectionKey.Get());
            }
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                CCDDataConnections = connections;
            }
        }

        /// <summary>
        /// Takes the CCD cell's transfer data (value, and unit for quantities) into this cell's properties.
        /// </summary>
        public override void Update(IFullContext context)
        {
            // Reconciling first means the loop below only talks to current providers with valid
            // keys.
            FindUpstreamProperties(context);
            // After reconciliation an empty map means no upstream provider is connected, so there
            // is nothing to copy.
            if (CCDDataConnections.Count == 0)
            {
                UserReadableFailureException exc = new UserReadableFailureException(Message.Format("VistaCCM: The blade design needs an upstream VistaCCD cell."));
                exc.SetDataContainerReference(Container.ContainerReference);
                throw exc;
            }
            foreach (KeyValuePair<DataReference, Guid> kvp in CCDDataConnections)
            {
                Output<DataReference> transferDataReference = new Output<DataReference>();
                ArgumentDictionary args = new ArgumentDictionary();
                args.Add("ConnectionKey", kvp.Value);
                args.Add("Data", transferDataReference);
                context.InvokeMethodAndWait(kvp.Key, "RetrieveData", args);
                // This is null either when the provider returns no data reference or when its
                // TransferData property is null. Both cases lead to the exception below.
                Dictionary<string, List<string>> properties = transferDataReference.Get() == null ? null
                    : (Dictionary<string, List<string>>)context.Project.GetProperty(transferDataReference.Get(), "TransferData");
                if (properties == null)
                {
                    UserReadableFailureException exc = new UserReadableFailureException(Message.Format("The transfer data is not available. Error reading the transferred design properties"));
                    exc.SetDataContainerReference(Container.ContainerReference);
                    throw exc;
                }
                // The write lock is held for the whole batch of one provider, so these properties
                // change together under the lock.
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    foreach (KeyValuePair<string, List<string>> property in properties)
                    {
                        // A value with two or more strings becomes a Quantity built from the
                        // number and its unit; e.g. ["101325","Pa"] gives 101325 Pa. A single
                        // string, such as ["1.4"], is set as the string itself. double.Parse uses
                        // the current culture.
                        context.Project.SetProperty(GetDataReference(), property.Key, property.Value.Count > 1
                            ? (object)new Quantity(double.Parse(property.Value[0]), property.Value[1]) : property.Value[0]);
                    }
                }
            }
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // The state is set only after every provider's properties are written. Any
                // exception above leaves the previous state in place.
                context.Project.SetProperty(GetDataReference(), "State", Melmedex.ProjectSchematic.State.UpToDate);
                Container.SignalUpdated();
            }
        }

        public override void Edit(IFullContext context)
        {
            // PopupOpen stops a second Edit call from opening another form while the first one is
            // still showing.
            if (!PopupOpen)
            {
                PopupOpen = true;
                Melmedex.TurboSystem.CCMGUI.GUIForm form = new Melmedex.TurboSystem.CCMGUI.GUIForm(this, context.RootContext);
                Melmedex.CFX.Foundation.Events.EditorTitleObserver.Attach(context, this);
                // ShowDialog blocks until the form closes. Only then are the title observers
                // removed and the flag cleared, so the next Edit can open a fresh form.
                form.ShowDialog();
                RemoveEditorLifetimeObservers();
                PopupOpen = false;
            }
            else
            {
                BringEditorToFront();
            }
        }

        public override void SetEditorTitle(String title)
        {
            // The given title comes first, followed by the fixed banner text and then the add-in
            // release string.
            VistaCCMTitle = title + "Northwind Turbine Works                                    Vista Centrifugal Compressor Blade Design " + TSBaseAddin.Release;
        }
    }
}
