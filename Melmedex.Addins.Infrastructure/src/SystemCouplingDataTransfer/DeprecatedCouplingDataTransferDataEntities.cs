namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// The entities that are registered up components for use with the MELMEDEX Data Transfer participant provider.
    /// </summary>
    public static class DeprecatedCouplingDataTransferDataEntities
    {

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Participant.
        /// </summary>
        public const string SystemCouplingParticipantType =
            "SystemCouplingParticipantType";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Static Data Participant.
        /// </summary>
        public const string SystemCouplingStaticDataParticipantType =
            "SystemCouplingStaticDataParticipantType";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Static Data Participant.
        /// </summary>
        public const string SystemCouplingSteadyStaticDataParticipantType =
            "SystemCouplingSteadyStaticDataParticipantType";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Static Data Participant.
        /// </summary>
        public const string SystemCouplingTransientStaticDataParticipantType =
            "SystemCouplingTransientStaticDataParticipantType";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Co-simulation Participant.
        /// </summary>
        public const string SystemCouplingCoSimulationParticipantType =
            "SystemCouplingCoSimulationParticipantType";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Co-simulation Participant.
        /// </summary>
        public const string SystemCouplingSteadyCoSimulationParticipantType =
            "SystemCouplingSteadyCoSimulationParticipantType";

        /// <summary>
        /// An MELMEDEX Data Transfer data transfer provider that provides data of type System Coupling Co-simulation Participant.
        /// </summary>
        public const string SystemCouplingTransientCoSimulationParticipantType =
            "SystemCouplingTransientCoSimulationParticipantType";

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
            "SystemCouplingVariableType";

        /// <summary>
        /// The type name for entities of type SystemCouplingRegionType.
        /// </summary>
        public const string SystemCouplingRegionType =
            "SystemCouplingRegionType";
    }
}
