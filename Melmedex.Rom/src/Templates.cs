using System;
using System.Collections.Generic;

using Melmedex.Core.Commands;

using Melmedex.Rom.Queries;

namespace Melmedex.Rom
{
    /// <summary>
    /// Provides methods for registering solver addin templates.
    /// </summary>
    public static class Templates
    {
        /// <summary>
        /// Registries are keyed by solver name; registering the same solver again replaces the
        /// earlier entry. They are static, so entries last for the life of the process.
        /// </summary>
        private static readonly Dictionary<string, string> SolverFilesQueries =
            new Dictionary<string, string>();

        private static readonly Dictionary<string, string> ParametersSolverIdsQueries =
            new Dictionary<string, string>();

        private static readonly Dictionary<string, QuantityNameConverter> QuantityConversionMethods =
            new Dictionary<string, QuantityNameConverter>();

        private static readonly Dictionary<string, UnitNameConverter> UnitConversionMethods =
            new Dictionary<string, UnitNameConverter>();

        /// <summary>
        /// Read-only views over the same dictionaries, so later registrations show up through them.
        /// </summary>
        internal static IReadOnlyDictionary<string, string> GetSolverFilesQueries => SolverFilesQueries;

        internal static IReadOnlyDictionary<string, string> GetParametersSolverIdsQueries => ParametersSolverIdsQueries;

        internal static IReadOnlyDictionary<string, QuantityNameConverter> GetQuantityConversionMethods => QuantityConversionMethods;

        internal static IReadOnlyDictionary<string, UnitNameConverter> GetUnitConversionMethods => UnitConversionMethods;

        /// <summary>
        /// Method to convert a solver's internal quantity name to a user-friendly units system quantity name.
        /// </summary>
        /// <param name="solverQuantityName">Name of the solver quantity.</param>
        /// <returns>Converted quantity name.</returns>
        public delegate string QuantityNameConverter(string solverQuantityName);

        /// <summary>
        /// Method to convert a solver's unit name to a Workbench unit name.
        /// </summary>
        /// <param name="solverUnitName">Name of the solver unit.</param>
        /// <returns>Converted Workbench unit name.</returns>
        public delegate string UnitNameConverter(string solverUnitName);

        /// <summary>
        /// Registers command for querying solver files.
        /// </summary>
        /// <param name="solverName">Name of the solver.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <exception cref="ArgumentException">Provided query type must derive from GetSolverFilesForRomExportQueryBase.</exception>
        public static void SetGetSolverFilesQuery(string solverName, Type queryType)
        {
            // IsSubclassOf is false for the base type itself, so only a derived query type passes.
            // A null queryType throws NullReferenceException here, not ArgumentException.
            if (!queryType.IsSubclassOf(typeof(GetSolverFilesForRomExportQueryBase)))
            {
                throw new ArgumentException(
                    $"Provided query to retrieve solver files must derive from {nameof(GetSolverFilesForRomExportQueryBase)}.", nameof(queryType));
            }

            // Stores the registered command name rather than the Type, so the query is later
            // invoked by name.
            SolverFilesQueries[solverName] = CommandAttribute.GetCommandName(queryType);
        }

        /// <summary>
        /// Registers command for querying solver IDs of solver-linked parameters.
        /// </summary>
        /// <param name="solverName">Name of the solver.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <exception cref="ArgumentException">Provided query type must derive from GetParametersSolverIdsQueryBase.</exception>
        public static void SetGetParametersSolverIdsQuery(string solverName, Type queryType)
        {
            // Same rule as for solver files: the base class itself is rejected.
            if (!queryType.IsSubclassOf(typeof(GetParametersSolverIdsQueryBase)))
            {
                throw new ArgumentException(
                    $"Provided query to retrieve solver files must derive from {nameof(GetParametersSolverIdsQueryBase)}.", nameof(queryType));
            }

            ParametersSolverIdsQueries[solverName] = CommandAttribute.GetCommandName(queryType);
        }

        /// <summary>
        /// Registers method to convert a solver's internal quantity name to a user-friendly units system quantity name.
        /// </summary>
        /// <param name="solverName">Name of the solver.</param>
        /// <param name="solverQuantityToWorkbenchQuantityMethod">Method to convert quantity.</param>
        public static void SetQuantityConversionMethod(string solverName, QuantityNameConverter solverQuantityToWorkbenchQuantityMethod)
        {
            // A null converter is stored as given; readers must expect a null value for that
            // solver.
            QuantityConversionMethods[solverName] = solverQuantityToWorkbenchQuantityMethod;
        }

        /// <summary>
        /// Registers method to convert a solver's unit name to a Workbench unit name.
        /// </summary>
        /// <param name="solverName">Name of the solver.</param>
        /// <param name="solverUnitToWorkbenchUnitMethod">Method to convert unit.</param>
        public static void SetUnitConversionMethod(string solverName, UnitNameConverter solverUnitToWorkbenchUnitMethod)
        {
            UnitConversionMethods[solverName] = solverUnitToWorkbenchUnitMethod;
        }
    }
}
