/*
 * Fills this fan design cell from at most one upstream meanline cell, runs the inherited fan
 * solver, then publishes a fixed set of inputs to the cell's design providers.
 * FindMeanlineProperties keeps MeanlineDataConnections matched to the current meanline sources,
 * and Update calls it first so every RetrieveData call carries a live connection key. Values
 * travel between cells as string lists: one entry for a plain value, value then unit for a
 * quantity. Edit shows a modal design form, guarded by PopupOpen so only one is open at a time.
 */
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.AFDGUI;
using System;
using System.Collections.Generic;
using System.Linq;
using Message = Melmedex.Core.Locale.Message;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// The design cell of the axial fan: it takes the meanline cell's inputs, runs the fan solver on them like the
    /// analysis cell (which it derives from) and hands its inputs with its solver controls on to the analysis cell.
    /// </summary>
    [DataEntity("VistaAFDDesign", MemberApplicabilityHandler = typeof(VistaAFDDesignMemberApplicabilityHandler), Exposure = ExposureLevel.All, JournalVariableName = "vistaAFDDesignProperties", ContainerTypes = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign")]
    public class VistaAFDDesign : VistaAFDAnalysis
    {
        // Key and GUID for each connection upstream to a Meanline cell
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Internal)]
        public Dictionary<DataReference, Guid> MeanlineDataConnections;

        // The inputs passed on to the analysis cell: as value and unit for quantities, as value otherwise
        static readonly string[] TransferKeys = { "SIunits", "IGV", "OGV", "MassFlow", "Omega", "StagPressure", "StagTemp", "HeadRise", "EtaInput",
            "Alpha1", "Alpha3", "MixLoss", "HubVelFactor", "HubLoadParam", "Diameter", "HtrIn", "HtrOut", "RatioIGV", "VanesIGV", "TrimIGV",
            "RatioRotor", "VanesRotor", "TrimRotor", "RatioOGV", "VanesOGV", "TrimOGV", "InnerIter", "OuterIter" };

        public VistaAFDDesign(string name, DataObjectContainer container) : base(name, container)
        {
            // Starts empty, so the first FindMeanlineProperties call acquires a connection from
            // every meanline provider.
            MeanlineDataConnections = new Dictionary<DataReference, Guid>();
            // An empty prefix leaves the title as the fixed banner text followed by the release.
            SetEditorTitle("");
        }

        /// <summary>
        /// Keeps one data connection to the upstream meanline cell: orphaned connections are released, a new
        /// meanline provider is acquired.
        /// </summary>
        public void FindMeanlineProperties(IFullContext context)
        {
            List<DataReference> meanlineProviders = GetSourceReferences(TSBaseAddin.VistaAFDMeanlineProviderType, context);
            // Two or more providers fail before any connection is touched; zero providers pass,
            // and every stored connection is then released as orphaned.
            if (meanlineProviders.Count > 1)
            {
                UserReadableFailureException exc = new UserReadableFailureException(Message.Format("VistaAFD: Design cell can depend on only one Meanline cell."));
                exc.SetDataContainerReference(Container.ContainerReference);
                throw exc;
            }
            // This is the same dictionary object as the field, so the removes and adds below
            // change MeanlineDataConnections directly; the assignment under the lock stores that
            // same object again.
            Dictionary<DataReference, Guid> connections = MeanlineDataConnections;
            // ToList snapshots the orphaned entries so that removing them from the dictionary
            // inside the loop does not break the enumeration.
            foreach (KeyValuePair<DataReference, Guid> kvp in connections.Where(c => !meanlineProviders.Contains(c.Key)).ToList())
            {
                // Release is sent only while the provider's container still exists; the entry is
                // dropped either way, so a deleted meanline cell just loses its entry without a
                // call.
                if (context.Project.HasContainer(kvp.Key.Container))
                {
                    ArgumentDictionary args = new ArgumentDictionary();
                    args.Add("ConnectionKey", kvp.Value);
                    context.InvokeMethodAndWait(kvp.Key, "ReleaseDataConnection", args);
                }
                connections.Remove(kvp.Key);
            }
            foreach (DataReference provider in meanlineProviders.Where(p => !connections.ContainsKey(p)))
            {
                // Receives the key the provider hands back; it is stored against that provider and
                // later passed to RetrieveData and ReleaseDataConnection.
                Output<Guid> connectionKey = new Output<Guid>();
                ArgumentDictionary argsAcquire = new ArgumentDictionary();
                argsAcquire.Add("DataType", TSBaseAddin.VistaAFDMeanlineProviderType);
                argsAcquire.Add("ConnectionKey", connectionKey);
                context.InvokeMethodAndWait(provider, "AcquireDataConnection", argsAcquire);
                connections.Add(provider, connectionKey.Get());
            }
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                MeanlineDataConnections = connections;
            }
        }

        /// <summary>
        /// Takes the meanline cell's inputs, runs the fan solver and stores its results (as the analysis cell does),
        /// then gives its inputs to the design provider for the analysis cell.
        /// </summary>
        public override void Update(IFullContext context)
        {
            FindMeanlineProperties(context);
            foreach (KeyValuePair<DataReference, Guid> kvp in MeanlineDataConnections)
            {
                Output<DataReference> transferDataReference = new Output<DataReference>();
                ArgumentDictionary args = new ArgumentDictionary();
                args.Add("ConnectionKey", kvp.Value);
                args.Add("Data", transferDataReference);
                context.InvokeMethodAndWait(kvp.Key, "RetrieveData", args);
                // A null data reference and a missing TransferData property both end in the
                // failure below.
                Dictionary<string, List<string>> properties = transferDataReference.Get() == null ? null
                    : (Dictionary<string, List<string>>)context.Project.GetProperty(transferDataReference.Get(), "TransferData");
                if (properties == null)
                {
                    UserReadableFailureException exc = new UserReadableFailureException(Message.Format("The transfer data is not available. Error reading the transferred meanline properties"));
                    exc.SetDataContainerReference(Container.ContainerReference);
                    throw exc;
                }
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    foreach (KeyValuePair<string, List<string>> property in properties)
                    {
                        // Two or more entries become a Quantity, parsed from the first with the
                        // second as unit, and one entry is stored as the string itself: ["1.5",
                        // "kg s^-1"] gives Quantity(1.5, "kg s^-1"), ["True"] gives "True". An
                        // empty list throws on the index. Parsing uses the current culture, as
                        // does the ToString call that wrote the value.
                        context.Project.SetProperty(GetDataReference(), property.Key, property.Value.Count > 1
                            ? (object)new Quantity(double.Parse(property.Value[0]), property.Value[1]) : property.Value[0]);
                    }
                }
            }

            // Runs after the meanline values are written, so the solver sees them.
            base.Update(context);

            Dictionary<string, List<string>> parameters = new Dictionary<string, List<string>>();
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                foreach (string key in TransferKeys)
                {
                    object value = GetProperty(key);
                    Quantity quantity = value as Quantity;
                    // Builds the list shape read back above: a Quantity becomes [value, unit],
                    // anything else [value.ToString()]. A null property throws here, so every key
                    // in TransferKeys must hold a value.
                    parameters.Add(key, quantity == null ? new List<string>() { value.ToString() } : new List<string>() { quantity.Value.ToString(), quantity.Unit });
                }
            }
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                // Every design provider in the container receives the same dictionary instance.
                foreach (VistaAFDDesignProvider provider in Container.GetDataObjectsByType<VistaAFDDesignProvider>())
                {
                    context.Project.SetProperty(provider.GetDataReference(), "TransferData", parameters);
                }
            }
        }

        public override void Edit(IFullContext context)
        {
            // A second Edit while the form is open brings the open editor to the front instead of
            // opening another one.
            if (!PopupOpen)
            {
                PopupOpen = true;
                DesignGUIForm form = new DesignGUIForm(this, context.RootContext);
                Melmedex.CFX.Foundation.Events.EditorTitleObserver.Attach(context, this);
                // ShowDialog blocks until the form closes, so the observers are removed and the
                // flag cleared only after the user is done.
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
            // Puts the given prefix first, then the fixed banner text, then the release.
            VistaAFDTitle = title + "Example Aero Works                               Vista Axial Fan Design " + TSBaseAddin.Release + " : Design";
        }
    }
}
