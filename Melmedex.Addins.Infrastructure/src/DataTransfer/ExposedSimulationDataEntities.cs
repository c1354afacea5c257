/*
 * String keys for simulation data entities as public constants, plus a second class of keys.
 * Callers compare against the string values, not the field names.
 */
namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class ExposedSimulationDataEntities
    {
        /// <summary>
        /// MechanicalSystemType here and SimulationSystemType in the class below are distinct
        /// strings, so code that matches one will not match the other.
        /// </summary>
        public const string MechanicalSystemType = "MechanicalSystemType";
        public const string MechanicalModel = "MechanicalModel";
        public const string MechanicalMesh = "MechanicalMesh";
        public const string MechanicalMeshFile = "MechanicalMeshFile";
        public const string SimulationGeneratedMesh = "SimulationGeneratedMesh";
        public const string SimulationGeneratedPMDB = "SimulationGeneratedPMDB";
        public const string SimulationSetup = "SimulationSetup";
        /// <summary>
        /// The value differs from the field name. SimulationSolutionData and SimulationResultData
        /// below likewise hold "MechanicalSolution" and "MechanicalResults".
        /// </summary>
        public const string SimulationSetupData = "MechanicalSetup";
        public const string SimulationSetupFile = "SimulationSetupFile";
        public const string SimulationSolution = "SimulationSolution";
        public const string SimulationSolutionData = "MechanicalSolution";
        public const string SimulationSolutionOutput = "SimulationSolutionOutput";
        public const string RBDSimulationSolutionOutput = "RBDSimulationSolutionOutput";
        public const string SimulationSolutionOutputProvider = "SimulationSolutionOutputProvider";
        public const string SimulationResults = "SimulationResults";
        public const string SimulationResultsStlZip = "SimulationResultsStlZip";
        public const string ResultsCDBChoices = "ResultsCDBChoices";
        public const string TopologyOptimizationResultsCDB = "TopologyOptimizationResultsCDB";
        public const string SimulationResultData = "MechanicalResults";
        public const string SimulationResultFile = "SimulationResultFile";
    }

    /// <summary>
    /// A second set of key strings; none of its four values equals a value in
    /// ExposedSimulationDataEntities.
    /// </summary>
    public static class LegacyExposedSimulationDataEntities120
    {
        public const string SimulationSystemType = "SimulationSystemType";
        public const string SimulationModel = "SimulationModel";
        public const string SimulationMesh = "SimulationMesh";
        public const string SimulationGeneralMesh = "SimulationGeneralMesh";
    }
}
