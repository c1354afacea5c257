/*
 * Declares the steady static-data participant type, which adds no members to its static-data base
 * beyond entity registration and copying into another container. The results file is held as a
 * data reference together with a StaticDataTypeEnumeration value.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Units.Commands;
using Melmedex.Addins.Infrastructure.Interfaces;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
    /// <summary>
    /// Holds all the data representing a Steady Static Data Participant
    /// </summary>
    [DataEntity(
        "SystemCouplingSteadyStaticDataParticipant",
        Exposure = ExposureLevel.Invisible,
        JournalVariableName = "participant")]
    public sealed class SystemCouplingSteadyStaticDataParticipant : SystemCouplingStaticDataParticipant, ICopyableToContainer
    {
        /// <summary>
        /// Forwards all arguments, including the results-file reference and its type, unchanged to
        /// the base; unlike the transient type it takes no times or steps.
        /// </summary>
        public SystemCouplingSteadyStaticDataParticipant(
            string internalName,
            string displayName,
            UnitSystemType unitSystem,
            UnitSystemBaseUnitsType baseUnits,
            IEnumerable<SystemCouplingRegion> regions,
            IEnumerable<SystemCouplingVariable> variables,
            DataReference resultsFile,
            StaticDataTypeEnumeration resultsFileType,
            DataObjectContainer container) :
            base(internalName, displayName, unitSystem, baseUnits, regions, variables, resultsFile, resultsFileType, container)
        {
        }

        /// <summary>
        /// Name-only constructor; all further state is left to the base.
        /// </summary>
        public SystemCouplingSteadyStaticDataParticipant(string name,
            DataObjectContainer container) :
            base(name, container)
        { }

        /// <summary>
        /// Used only by CopyToContainer; the base copies the state from other.
        /// </summary>
        private SystemCouplingSteadyStaticDataParticipant(DataObjectContainer container, SystemCouplingSteadyStaticDataParticipant other) :
            base(container, other)
        { }

        /// <summary>
        /// copyArgs is ignored; only the new copy's reference is returned.
        /// </summary>
        public DataReference CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            var participant = new SystemCouplingSteadyStaticDataParticipant(container, this);

            return participant.GetDataReference();
        }

    }
}
