/*
 * Declares the transient co-simulation participant type, which differs from the steady one by
 * carrying lists of times and steps. It hands these lists to the co-simulation base, and the
 * shorter constructor supplies null for both. Copying into another container goes through a
 * private copy constructor, and the new object's reference is returned.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Units.Commands;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>
    /// Holds all the data representing a Transient Co-Simulation Participant
    /// </summary>
    [DataEntity(
        "SystemCouplingTransientCoSimulationParticipant",
        Exposure = ExposureLevel.Invisible,
        JournalVariableName = "participant")]
    public sealed class SystemCouplingTransientCoSimulationParticipant : SystemCouplingCoSimulationParticipant, ICopyableToContainer
    {
        /// <summary>
        /// Chains to the full constructor with null for both times and steps; how those nulls are
        /// handled is up to the base.
        /// </summary>
        public SystemCouplingTransientCoSimulationParticipant(
            string internalName,
            string displayName,
            UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits,
            IEnumerable<SystemCouplingRegion> regions,
            IEnumerable<SystemCouplingVariable> variables,
            bool couplingIterationsSupported,
            DataObjectContainer container) :
            this(internalName, displayName, unitSystem, baseUnits, regions, variables, couplingIterationsSupported, null, null, container)
        { }

        /// <summary>
        /// Passes times and steps to the base as given, alongside the regions, variables, unit data
        /// and coupling-iterations flag.
        /// </summary>
        public SystemCouplingTransientCoSimulationParticipant(
            string internalName,
            string displayName,
            UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits,
            IEnumerable<SystemCouplingRegion> regions,
            IEnumerable<SystemCouplingVariable> variables,
            bool couplingIterationsSupported,
            List<double> times,
            List<int> steps,
            DataObjectContainer container) :
            base(internalName, displayName, unitSystem, baseUnits, regions, variables, couplingIterationsSupported, times, steps, container)
        {
        }

        /// <summary>
        /// Name-only constructor; all further state is left to the base.
        /// </summary>
        public SystemCouplingTransientCoSimulationParticipant(string name,
            DataObjectContainer container) :
            base(name, container)
        {}

        /// <summary>
        /// Used only by CopyToContainer; the base copies the state from other.
        /// </summary>
        private SystemCouplingTransientCoSimulationParticipant(DataObjectContainer container, SystemCouplingTransientCoSimulationParticipant other) :
            base(container, other)
        { }

        /// <summary>
        /// copyArgs is ignored; the copy is built in the target container and only its reference is
        /// returned.
        /// </summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            var participant = new SystemCouplingTransientCoSimulationParticipant(container, this);

            return participant.GetDataReference();
        }

    }
}
