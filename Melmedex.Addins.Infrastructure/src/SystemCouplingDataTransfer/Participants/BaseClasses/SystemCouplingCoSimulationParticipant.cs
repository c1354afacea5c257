namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;

    /// <summary>
    /// Abstract base class for SystemCoupling Steady and Transient Co-Simulation participants.
    /// </summary>
    [DataEntity("SystemCouplingCoSimulationParticipant", Exposure = ExposureLevel.None)]
    public abstract class SystemCouplingCoSimulationParticipant : SystemCouplingParticipant, Interfaces.IWriteMemberDataToString
    {
        /// <summary>
        /// This is the backing field for CouplingIterationsSupported. Constructors write it
        /// directly instead of going through the property setter.
        /// </summary>
        private bool couplingIterationsSupported;

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingCoSimulationParticipant"/> class.
        /// </summary>
        /// <param name="internalName">Internal name for the participant and, the first token in the CoSimulationParticipant 
        /// section of the ParticipantConfiguration.xml file.</param>
        /// <param name="displayName">User-visible name to correlate to the user interface component.</param>
        /// <param name="unitSystem">see <see cref="SystemCouplingDataTransfer.Participants.BaseClasses.UnitSystemType"/>.</param>
        /// <param name="baseUnits">see <see cref="SystemCouplingDataTransfer.Participants.BaseClasses.UnitSystemBaseUnitsType"/>.</param>
        /// <param name="regions">Corresponding to the ParticipantInfo.xml file Participant.Region section. </param>
        /// <param name="variables">Write format depends upon actual participant variables.</param>
        /// <param name="container">see <see cref="SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant.Container"/>.</param>
        protected SystemCouplingCoSimulationParticipant(string internalName, string displayName, UnitSystemType unitSystem, 
            UnitSystemBaseUnitsType baseUnits, System.Collections.Generic.IEnumerable<SystemCouplingRegion> regions,
            System.Collections.Generic.IEnumerable<SystemCouplingVariable> variables, bool couplingIterationsSupported,
            DataObjectContainer container)
            : this(internalName, displayName, unitSystem, baseUnits, regions, variables, couplingIterationsSupported, null, null, container)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingCoSimulationParticipant"/> class.
        /// </summary>
        /// <param name="internalName">Internal name for the participant and, the first token in the CoSimulationParticipant 
        /// section of the ParticipantConfiguration.xml file.</param>
        /// <param name="displayName">User-visible name to correlate to the user interface component.</param>
        /// <param name="unitSystem">see <see cref="SystemCouplingDataTransfer.Participants.BaseClasses.UnitSystemType"/>.</param>
        /// <param name="baseUnits">see <see cref="SystemCouplingDataTransfer.Participants.BaseClasses.UnitSystemBaseUnitsType"/>.</param>
        /// <param name="regions">Corresponding to the ParticipantInfo.xml file Participant.Region section. </param>
        /// <param name="variables">Write format depends upon actual participant variables.</param>
        /// <param name="times">The list of output times for transient participants, or null for steady participants.</param>
        /// <param name="steps">The multistage time steps for transient participants, or null for steady participants.</param>
        /// <param name="container">see <see cref="SystemCouplingDataTransfer.Participants.BaseClasses.SystemCouplingParticipant.Container"/>.</param>
        protected SystemCouplingCoSimulationParticipant(string internalName, string displayName, UnitSystemType unitSystem, 
            UnitSystemBaseUnitsType baseUnits, System.Collections.Generic.IEnumerable<SystemCouplingRegion> regions,
            System.Collections.Generic.IEnumerable<SystemCouplingVariable> variables, bool couplingIterationsSupported, 
            List<double> times, List<int> steps, DataObjectContainer container)
            : base(internalName, displayName, unitSystem, baseUnits, regions, variables, times, steps, container)
        {
            // This is stored only after the base constructor has run. The shorter overload reaches
            // here with null times and steps, which marks a steady participant.
            this.couplingIterationsSupported = couplingIterationsSupported;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingCoSimulationParticipant"/> class.
        /// Constructor for use in CreateDataObject() (in order to be able to use default(from attributes) values for 
        /// construction. This should probably not be used by user code.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="container">The container.</param>
        protected SystemCouplingCoSimulationParticipant(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Objects built through this path report no coupling-iteration support until the
            // property is set, even though the spec attribute lists no default.
            this.couplingIterationsSupported = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemCouplingCoSimulationParticipant"/> class.
        /// Constructor for Copy
        /// </summary>
        /// <param name="container">The container into which the copy will be placed.</param>
        /// <param name="other">The other.</param>
        protected SystemCouplingCoSimulationParticipant(DataObjectContainer container, SystemCouplingCoSimulationParticipant other)
            : base(container, other)
        {
            // Without this copy the duplicate would fall back to false and silently lose the
            // setting of the source participant.
            this.couplingIterationsSupported = other.couplingIterationsSupported;
        }

        /// <summary>
        /// Gets a value indicating whether Coupling Iterations are Supported (true) or not Supported (false).
        /// </summary>
        [Spec(Default = null, Usage = SpecUsage.Input, Exposure = ExposureLevel.Expert)]
        public bool CouplingIterationsSupported
        {
            get
            {
                return this.couplingIterationsSupported;
            }

            set
            {
                // The value is stored as given, with no validation or change notification. It only
                // appears in the output on the next call to WriteMemberDataToString.
                this.couplingIterationsSupported = value;
            }
        }

        /// <summary>
        /// WriteMemberDataToString
        /// Creates output in the ParticipantInfo.xml format:
        ///     CouplingIterationsSupported: False.
        /// Parser expects exactly one space between ":" and the value.
        /// </summary>
        /// <returns>the string value of the object.</returns>
        public string WriteMemberDataToString()
        {
            // The base class's member text comes first and this setting is appended after it.
            // Reordering these would change the layout of the written configuration text.
            StringBuilder represent = new StringBuilder(base.WriteMemberDataToString());
            // Formatting a bool gives "True" or "False" with a capital letter, and the invariant
            // culture keeps that the same on every machine. No line break is added after the
            // value, so whatever follows must supply its own separator.
            represent.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "CouplingIterationsSupported: {0}",
                this.couplingIterationsSupported);
            return represent.ToString();
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingCoSimulationParticipantEntityReader
    {
        public const string TypeString = "SystemCouplingCoSimulationParticipant";

        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;

        public SystemCouplingCoSimulationParticipantEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SystemCouplingCoSimulationParticipant, got " + entityReference.DataIdentifier.ToString(), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }

        public bool CouplingIterationsSupported
        {
            get { return (bool)_project.GetProperty(_entity, "CouplingIterationsSupported"); }
        }

        public static bool GetCouplingIterationsSupported(DataReference entity, IReadDataModel project)
        {
            return new SystemCouplingCoSimulationParticipantEntityReader(entity, project).CouplingIterationsSupported;
        }

        public static void SetCouplingIterationsSupported(DataReference entity, bool CouplingIterationsSupported, Project project)
        {
            new SystemCouplingCoSimulationParticipantEntityWriter(entity, project).CouplingIterationsSupported = CouplingIterationsSupported;
        }
    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingCoSimulationParticipantEntityWriter : SystemCouplingCoSimulationParticipantEntityReader
    {
        private readonly Project _project;

        public SystemCouplingCoSimulationParticipantEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new bool CouplingIterationsSupported
        {
            get { return base.CouplingIterationsSupported; }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("CouplingIterationsSupported", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
