namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The entities that are registered up components for use with the MELMEDEX Data Transfer participant provider.
    /// </summary>
    public static class ExposedSystemCouplingDataTransferDataEntities
    {

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Participant.
        /// </summary>
        public const string SystemCouplingParticipantType =
            "SystemCouplingParticipant";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Static Data Participant.
        /// </summary>
        public const string SystemCouplingStaticDataParticipantType =
            "SystemCouplingStaticDataParticipant";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Static Data Participant.
        /// </summary>
        public const string SystemCouplingSteadyStaticDataParticipantType =
            "SystemCouplingSteadyStaticDataParticipant";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Static Data Participant.
        /// </summary>
        public const string SystemCouplingTransientStaticDataParticipantType =
            "SystemCouplingTransientStaticDataParticipant";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Co-simulation Participant.
        /// </summary>
        public const string SystemCouplingCoSimulationParticipantType =
            "SystemCouplingCoSimulationParticipant";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Co-simulation Participant.
        /// </summary>
        public const string SystemCouplingSteadyCoSimulationParticipantType =
            "SystemCouplingSteadyCoSimulationParticipant";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Co-simulation Participant.
        /// </summary>
        public const string SystemCouplingTransientCoSimulationParticipantType =
            "SystemCouplingTransientCoSimulationParticipant";

        /// <summary>
        /// The type name of the entity that MELMEDEX Data Transfer components can output and receive for half of a binding setup.
        /// </summary>
        public const string SystemCouplingSetupDataTransferProviderType =
            "SystemCouplingSetupData";

        /// <summary>
        /// The type name of the entity that MELMEDEX Data Transfer components can output and receive for half of a binding solution.
        /// </summary>
        public const string SystemCouplingSolutionDataTransferProviderType =
            "SystemCouplingSolutionData";

        /// <summary>
        /// The type name for entities of type SystemCouplingVariableType.
        /// </summary>
        public const string SystemCouplingVariableType =
            "SystemCouplingVariable";

        /// <summary>
        /// The type name for entities of type SystemCouplingRegionType.
        /// </summary>
        public const string SystemCouplingRegionType =
            "SystemCouplingRegion";
    }
}
