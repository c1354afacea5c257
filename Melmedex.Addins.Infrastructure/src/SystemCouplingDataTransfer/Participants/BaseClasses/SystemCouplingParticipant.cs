/*
 * Holds a coupling participant's internal name, display text, unit system, base units, optional
 * save times and steps, restart flag and solver name, plus references to its region and variable
 * data objects. The constructors turn region and variable objects into DataReferences. The copy
 * constructor binds each referenced object in the current project and copies it into the target
 * container, so a copy owns new regions and variables rather than sharing the originals. Regions
 * and Variables re-bind the stored references on every enumeration through the current execution
 * context. DeleteContainedDataObjects and WriteMemberDataToString both walk the two reference
 * sets, regions and variables in turn.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    [DataEntity("SystemCouplingParticipant", Exposure = ExposureLevel.Local)]
    public abstract class SystemCouplingParticipant : DataObject, IWriteMemberDataToString, IDeeplyDeletableFromContainer
    {
        #region members

        /// <summary>Internal name of this participant for the solver.</summary>
        private string internalName;

        /// <summary>Unit system to work in.</summary>
        private UnitSystemType unitSystem;

        /// <summary>Base units object to include quantities in.</summary>
        private UnitSystemBaseUnitsType baseUnits;

        /// <summary>List of times to save on.</summary>
        private List<double> times;

        /// <summary>List of steps to save on.</summary>
        private List<int> steps;

        /// <summary>References to regions associated with this participant.</summary>
        private DataReferenceSet regionReferences;

        /// <summary>References to variables associated with this participant.</summary>
        private DataReferenceSet variableReferences;

        /// <summary>Indicates whether or not the participant supports restarts. The default is true.</summary>
        private bool supportsRestarts;

        /// <summary>
        /// Solver name, printed by WriteMemberDataToString. Only the copy constructor assigns it,
        /// so under the other constructors it stays null until SolverName is set.
        /// </summary>
        private string solverName;

        #endregion members

        #region constructors

        /// <summary>
        /// Passes null for times and steps, so a participant built this way has no save times or
        /// steps until Times or Steps is assigned.
        /// </summary>
        protected SystemCouplingParticipant(
            string internalName,
            string displayName,
            UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits,
            IEnumerable<SystemCouplingRegion> regions,
            IEnumerable<SystemCouplingVariable> variables,
            DataObjectContainer container)
            : this(internalName, displayName, unitSystem, baseUnits, regions, variables, null, null, container)
        {
        }

        /// <summary>
        /// Main constructor; regions and variables must be non-null because both are enumerated
        /// with foreach, though either may be empty and then gives an empty reference set.
        /// </summary>
        protected SystemCouplingParticipant(
            string internalName,
            string displayName,
            UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits,
            IEnumerable<SystemCouplingRegion> regions,
            IEnumerable<SystemCouplingVariable> variables,
            List<double> times,
            List<int> steps,
            DataObjectContainer container)
            : base(internalName, container)
        {
            DisplayText = displayName;
            this.internalName = internalName;
            this.unitSystem = unitSystem;
            this.times = times;
            this.steps = steps;
            BaseUnits = baseUnits;

            // Create the region references.
            var regionRefs = new List<DataReference>();
            // Each region is stored only as its DataReference, in the order the sequence yields
            // them; Regions later re-binds them in that same order.
            foreach (SystemCouplingRegion region in regions)
            {
                regionRefs.Add(region.GetDataReference());
            }
            regionReferences = new DataReferenceSet(regionRefs);

            // Create the variable references.
            var variableRefs = new List<DataReference>();
            foreach (SystemCouplingVariable variable in variables)
            {
                variableRefs.Add(variable.GetDataReference());
            }
            variableReferences = new DataReferenceSet(variableRefs);
        }

        /// <summary>
        /// Leaves every field at its default, including both reference sets as null, so
        /// RegionReferences and VariableReferences must be assigned before Regions, Variables,
        /// DeleteContainedDataObjects or WriteMemberDataToString is used.
        /// </summary>
        protected SystemCouplingParticipant(string name, DataObjectContainer container) : base(name, container)
        {
        }

        /// <summary>Copy constructor.</summary>
        protected SystemCouplingParticipant(DataObjectContainer container, SystemCouplingParticipant other) : base(other.Name, container)
        {
            DisplayText = other.DisplayText;
            internalName = other.internalName;
            unitSystem = other.unitSystem;
            // Only the list references are assigned here, so the copy and the original share the
            // same times and steps list instances, and changing one list's contents shows in both
            // participants.
            times = other.times;
            steps = other.steps;
            BaseUnits = other.BaseUnits;
            supportsRestarts = other.supportsRestarts;
            solverName = other.solverName;

            // Copy the region references.
            var regionRefs = new List<DataReference>();
            // Every referenced region is bound in the current project and copied into the new
            // container, and the copy's reference is kept, so deleting the copy's regions later
            // leaves the original's regions in place. The current query context must be an
            // IExecutionContext or the cast throws.
            foreach (DataReference regionRef in other.regionReferences)
            {
                var region = ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ICopyableToContainer>(regionRef);
                regionRefs.Add(region.CopyToContainer(container, null));
            }
            regionReferences = new DataReferenceSet(regionRefs);

            // Copy the variable references.
            var variableRefs = new List<DataReference>();
            // Variables are duplicated the same way as regions, after them, into the same target
            // container.
            foreach (DataReference variableRef in other.variableReferences)
            {
                var variable = ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<ICopyableToContainer>(variableRef);
                variableRefs.Add(variable.CopyToContainer(container, null));
            }
            variableReferences = new DataReferenceSet(variableRefs);
        }

        #endregion constructors

        #region public properties

        [Spec(Default = null, Usage = SpecUsage.Required, Exposure = ExposureLevel.Local)]
        public string InternalName
        {
            get { return internalName; }
            set { internalName = value; }
        }

        [Spec(Default = null,
            Usage = SpecUsage.Required,
            Exposure = ExposureLevel.Global,
            SpecType = typeof(EnumSpec<UnitSystemType>))]
        public UnitSystemType UnitSystem
        {
            get { return unitSystem; }
            set { unitSystem = value; }
        }

        [Spec(Default = null, Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public UnitSystemBaseUnitsType BaseUnits
        {
            get { return baseUnits; }
            set { baseUnits = value; }
        }

        [Spec(Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public List<double> Times
        {
            get { return times; }
            set { times = value; }
        }

        [Spec(Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public List<int> Steps
        {
            get { return steps; }
            set { steps = value; }
        }

        [Spec(Default = null, Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public DataReferenceSet RegionReferences
        {
            get { return regionReferences; }
            set { regionReferences = value; }
        }

        [Spec(Default = null, Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public DataReferenceSet VariableReferences
        {
            get { return variableReferences; }
            set { variableReferences = value; }
        }

        [Spec(Default = true, Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public bool SupportsRestarts
        {
            get { return supportsRestarts; }
            set { supportsRestarts = value; }
        }

        [Spec(Default = null, Usage = SpecUsage.Required, Exposure = ExposureLevel.Global)]
        public string SolverName
        {
            get { return solverName; }
            set { solverName = value; }
        }

        /// <summary>
        /// The lazy iterator binds each reference only as the caller advances, so every enumeration
        /// queries the project again in whichever context is current at that moment.
        /// </summary>
        public IEnumerable<SystemCouplingRegion> Regions
        {
            get
            {
                foreach (var region in regionReferences)
                {
                    yield return ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<SystemCouplingRegion>(region);
                }
            }
        }

        public IEnumerable<SystemCouplingVariable> Variables
        {
            get
            {
                foreach (var variable in variableReferences)
                {
                    yield return ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<SystemCouplingVariable>(variable);
                }
            }
        }

        #endregion public properties

        #region public methods

        /// <summary>
        /// Implementation of <see cref="IDeeplyDeletableFromContainer.DeleteContainedDataObjects"/>. This function will delete
        /// the regions and variables referenced by this participant.
        /// </summary>
        public void DeleteContainedDataObjects()
        {
            // Removes the bound regions and then the bound variables from this participant's own
            // Container, so they must live in that container. The reference sets themselves are
            // not cleared.
            foreach (var regionRef in regionReferences)
            {
                var region = ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<SystemCouplingRegion>(regionRef);
                Container.DeleteDataObject(region);
            }

            foreach (var variableRef in variableReferences)
            {
                var variable = ((IExecutionContext)CurrentContext.AsQueryContext).Project.Bind<SystemCouplingVariable>(variableRef);
                Container.DeleteDataObject(variable);
            }
        }

        public string WriteMemberDataToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat(CultureInfo.InvariantCulture, "InternalName: {0}\n", InternalName);
            sb.AppendFormat(CultureInfo.InvariantCulture, "DisplayName: {0}\n", DisplayText);
            sb.AppendFormat(CultureInfo.InvariantCulture, "UnitSystem: {0}\n", UnitSystem);
            sb.AppendFormat(CultureInfo.InvariantCulture, "SolverName: {0}\n", SolverName);
            // BaseUnits must be non-null here; the field and the property read the same value.
            sb.AppendFormat(CultureInfo.InvariantCulture, "Base Units: Length: {0}, Mass: {1}, Angle: {2}, Solid Angle: {3}, Temperature: {4}, Chemical Amount: {5}, Time: {6}, Current: {7}, Luminance: {8}\n", BaseUnits.Length, BaseUnits.Mass, BaseUnits.Angle, BaseUnits.SolidAngle, BaseUnits.Temperature, BaseUnits.ChemicalAmount, baseUnits.Time, baseUnits.Current, BaseUnits.Luminance);
            // GetType().Name gives the concrete subclass name, not this abstract base.
            sb.AppendFormat(CultureInfo.InvariantCulture, "System Type: {0}\n", GetType().Name);

            // Write out the variables.
            if (variableReferences.Count == 0)
                sb.AppendFormat(CultureInfo.InvariantCulture, "Variables: none\n");
            else
            {
                // A non-empty set prints a header followed by each variable's own text on its own
                // line; an empty set prints "none" instead.
                sb.AppendFormat(CultureInfo.InvariantCulture, "Variables:\n");
                foreach (var variable in Variables)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0}\n", variable.WriteMemberDataToString());
                }
            }

            // Write out the regions.
            if (regionReferences.Count == 0)
                sb.AppendFormat(CultureInfo.InvariantCulture, "Regions: none\n");
            else
            {
                // Regions are written after variables, each bound through Regions and printed with
                // its own WriteMemberDataToString.
                sb.AppendFormat(CultureInfo.InvariantCulture, "Regions:\n");
                foreach (var region in Regions)
                {
                    sb.AppendFormat(CultureInfo.InvariantCulture, "{0}\n", region.WriteMemberDataToString());
                }
            }

            return sb.ToString();
        }

        #endregion public methods
    }
}
