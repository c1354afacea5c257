using System;
using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Class for use in writing out the necessary data to use Mock Output for testing.
    /// </summary>
    internal class MockOutputHandler
    {
        /// <summary>
        /// The environment variable to use for a simplified Mock Output file.
        /// </summary>
        private const string EnvironmentVariableNameMockOutputLocationSimple = "WB_MOCK_OUTPUT_LOCATION_SIMPLE";
        /// <summary>
        /// The environment variable to use for a non-simplified Mock Output file.
        /// </summary>
        private const string EnvironmentVariableNameMockOutputLocation = "WB_MOCK_OUTPUT_LOCATION";

        /// <summary>
        /// The mock output file location.
        /// </summary>
        private readonly string mockOutputLocation;
        /// <summary>
        /// Whether to use a simplified mock output file.
        /// </summary>
        private readonly bool enableMockOutputSimple;

        /// <summary>
        /// <see cref="DesignPointSystemProvider"/> to use.
        /// </summary>
        private readonly DesignPointSystemProvider designPointSystemProvider = new DesignPointSystemProvider();

        /// <summary>
        /// Constructor of MockOutputHandler.
        /// </summary>
        internal MockOutputHandler()
        {
            // Check environment variable for simplfied mock output file
            if (!String.IsNullOrEmpty(mockOutputLocation = Environment.GetEnvironmentVariable(EnvironmentVariableNameMockOutputLocationSimple)))
            {
                // The simple variable takes precedence, so the non-simple variable is never read
                // when both are set.
                enableMockOutputSimple = true;
                return;
            }

            // Here mockOutputLocation may still be null or empty, because this constructor does
            // not check the non-simple variable.
            enableMockOutputSimple = false;

            // Check environment variable for non-simplified mock output file
            mockOutputLocation = Environment.GetEnvironmentVariable(EnvironmentVariableNameMockOutputLocation);
        }

        /// <summary>
        /// Whether the environment variables were found and assigned values.
        /// </summary>
        /// <returns>Whether the environment variables were found and assigned values.</returns>
        internal static bool CheckMockOutputEnvironmentVariables()
        {
            // True when either variable is non-empty; callers construct the handler only then, so
            // the location written later is set.
            return !String.IsNullOrEmpty(Environment.GetEnvironmentVariable(EnvironmentVariableNameMockOutputLocation)) ||
                !String.IsNullOrEmpty(Environment.GetEnvironmentVariable(EnvironmentVariableNameMockOutputLocationSimple));
        }

        /// <summary>
        /// Writes out the Mock Output information to the SEC.
        /// </summary>
        /// <param name="expertProperties">The <see cref="ExpertProperties"/> (No Mock Output Modifiers/Inputs should be present)</param>
        /// <param name="secInputWriter">The <see cref="AddinSecInputWriter"/> to use.</param>
        /// <param name="containerReference">The current <see cref="DataContainerReference"/>.</param>
        /// <param name="containerLocked">Whether the container is locked.</param>
        internal void WriteMockOutputData(ExpertProperties expertProperties, AddinSecInputWriter secInputWriter, DataContainerReference containerReference, bool containerLocked)
        {
            // Mock output always disables the real solver run, in both simple and non-simple
            // modes.
            secInputWriter.WriteMockOutputLocation(mockOutputLocation);
            secInputWriter.WriteEnableMockOutput();
            secInputWriter.WriteDoNotRunSolver();

            // EnableTesting is added only when the expert properties do not already define it, so
            // it is never written twice.
            if (!expertProperties.IsModifierDefined("EnableTesting"))
            {
                secInputWriter.WriteEnableTesting();
            }

            // if simple, stop here
            if (enableMockOutputSimple)
            {
                // Simple mode writes no design point or system name, so the container is not
                // queried.
                return;
            }

            // Non-simple can have specific design points or all can be generated
            secInputWriter.WriteModifyMockOutputLocation();
            // Non-simple mode ties the mock output to the current design point and system, read
            // with the given lock state.
            secInputWriter.WriteDesignPointNumber(designPointSystemProvider.GetDesignPointNumber(containerReference, containerLocked));
            secInputWriter.WriteSystemName(designPointSystemProvider.GetSystemName(containerReference, containerLocked));
        }
    }
}
