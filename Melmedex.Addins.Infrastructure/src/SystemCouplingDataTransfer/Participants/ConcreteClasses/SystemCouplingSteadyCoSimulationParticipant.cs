/*
 * Declares the steady co-simulation participant type, which adds nothing to its co-simulation base
 * beyond entity registration and copying into another container.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Units.Commands;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
using Melmedex.Addins.Infrastructure.Interfaces;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>
    /// Holds all the data representing a Steady Co-Simulation Participant
    /// </summary>
    [DataEntity(
        "SystemCouplingSteadyCoSimulationParticipant",
        Exposure = ExposureLevel.Invisible,
        JournalVariableName = "participant")]
    public sealed class SystemCouplingSteadyCoSimulationParticipant : SystemCouplingCoSimulationParticipant, ICopyableToContainer
    {
        /// <summary>
        /// Passes every argument unchanged to the base, which holds the regions, variables, unit
        /// data and coupling-iterations flag.
        /// </summary>
        public SystemCouplingSteadyCoSimulationParticipant(
           string internalName,
           string displayName,
           UnitSystemType unitSystem,
           UnitSystemBaseUnitsType baseUnits,
           IEnumerable<SystemCouplingRegion> regions,
           IEnumerable<SystemCouplingVariable> variables,
           bool couplingIterationsSupported,
           DataObjectContainer container) :
           base(internalName, displayName, unitSystem, baseUnits, regions, variables, couplingIterationsSupported, container)
        {
        }

        /// <summary>
        /// Name-only constructor; all further state is left to the base.
        /// </summary>
        public SystemCouplingSteadyCoSimulationParticipant(string name,
            DataObjectContainer container) :
            base(name, container)
        {}

        /// <summary>
        /// Used only by CopyToContainer; the base copies the participant state from other.
        /// </summary>
        private SystemCouplingSteadyCoSimulationParticipant(DataObjectContainer container, SystemCouplingSteadyCoSimulationParticipant other) :
            base(container, other)
        { }

        /// <summary>
        /// copyArgs is ignored; the new copy is built in the target container and only its
        /// reference is returned.
        /// </summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            var participant = new SystemCouplingSteadyCoSimulationParticipant(container, this);

            return participant.GetDataReference();
        }

    }
}
