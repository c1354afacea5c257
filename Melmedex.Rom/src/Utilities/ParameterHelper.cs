using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ParameterManager;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Rom.Interop.Snapshot;
using Melmedex.Utilities.Collections;

namespace Melmedex.Rom.Utilities
{
    /// <summary>
    /// Parameter helper methods
    /// </summary>
    public static class ParameterHelper
    {
        /// <summary>
        /// Gets the persistent ID for the speciified parameter
        /// </summary>
        public static string GetParameterPlatformID(IQueryContext context, DataReference parameter)
        {
            // The persistent ID is the key used for values in snapshot points, so it must match
            // what IsSnapshotCacheEntryValid later looks up.
            return context.Project.GetPersistentId(parameter).ToString();
        }

        /// <summary>
        /// Gets the data reference for the specified platform ID
        /// </summary>
        /// <param name="context">Query context</param>
        /// <param name="platformId">Platform ID for the parameter</param>
        /// <returns>Data reference representing the parameter; null if it was not found</returns>
        public static DataReference GetParameter(IQueryContext context, string platformId)
        {
            DataReference parameter;
            // An unknown or stale ID yields null rather than an exception, so callers must check
            // the result.
            if (context.Project.TryGetPersistedDataReference(new PersistentDataId(platformId), out parameter))
            {
                return parameter;
            }

            return null;
        }

        /// <summary>
        /// Fills the user points for the specified design point.
        /// </summary>
        public static void FillUserPoints(IQueryContext context, DataReference dp, PointBase inputPoint, PointBase outputPoint = null, 
            Dictionary<DataReference, string> parameterIdsToUse = null)
        {
            // Enumerate over all parameters in the project
            foreach (var parameter in GetAllParametersQuery.InvokeAndWait(context).Where(parameter => IsParameterUpToDateQuery.InvokeAndWait(context, parameter, dp)))
            {
                string platformId = null;
                // With a map given, only parameters present in it are written, and the mapped ID
                // replaces the persistent ID; without a map every up-to-date parameter is written
                // under its persistent ID.
                if (parameterIdsToUse == null || parameterIdsToUse.TryGetValue(parameter, out platformId))
                {
                    // The persistent ID is read under a read lock on the static Parameters
                    // container.
                    using (context.ContainerReadLock(context.Project.GetStaticContainer("Parameters")))
                    {
                        // Get the platform ID of the parameter
                        if (platformId == null)
                        {
                            platformId = GetParameterPlatformID(context, parameter);
                        }
                    }

                    // Usage is read after the lock is released, because GetParameterUsage takes
                    // its own lock on the parameter's container.
                    var usage = GetParameterUsage(context, parameter);
                    switch (usage)
                    {
                        case RomParameterUsage.Unused:
                            // Skip unused parameters
                            break;
                        case RomParameterUsage.Input:
                        {
                            // If input parameter, add it to the snapshot
                            double value = GetParameterValueSI(context, dp, parameter);
                            inputPoint.SetValue(platformId, value);
                            break;
                        }
                        case RomParameterUsage.Output:
                            // If an output point was given, add it to the snapshot
                            if (outputPoint != null)
                            {

                                // Output values are only read when an output point is wanted,
                                // which avoids failing on non-numeric outputs that nobody asked
                                // for.
                                double value = GetParameterValueSI(context, dp, parameter);
                                outputPoint.SetValue(platformId, value);
                            }

                            break;
                        default:
                            // Reached only if RomParameterUsage gains a value that this switch
                            // does not handle.
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if the cache entry is valid for proper ROM operation
        /// </summary>
        public static bool IsSnapshotCacheEntryValid(IQueryContext context, string systemId, SnapshotCacheEntry entry)
        {
            // Null is not valid
            if (entry == null)
            {
                return false;
            }

            // The data file must be valid
            if (string.IsNullOrEmpty(entry.SnapshotFile))
            {
                // An entry without a snapshot file is rejected even if every output value is
                // present.
                return false;
            }

            // The cached entry must be valid for this system
            foreach (var parameter in GetAllParametersForSystem(context, systemId))
            {
                // Get the parameter usage
                if (GetParameterUsage(context, parameter) == RomParameterUsage.Output)
                {
                    // The entry must have the output value if this is an output parameter
                    string platformId = GetParameterPlatformID(context, parameter);
                    // One missing output is enough to reject the entry; extra values in the point
                    // are ignored, and input values are not compared.
                    if (!entry.OutputPoint.HasValue(platformId))
                    {
                        return false;
                    }
                }
            }

            // Everything is valid
            return true;
        }

        /// <summary>
        /// Get the parameter value in SI units
        /// </summary>
        /// <param name="context">Query context used to invoke queries</param>
        /// <param name="dp">Design point for which to get the parameter value</param>
        /// <param name="parameter">Parameter representing the value to be retrieved</param>
        /// <returns>Value of the parameter for the design point in SI units</returns>
        internal static double GetParameterValueSI(IQueryContext context, DataReference dp, DataReference parameter)
        {
            var parameterValue = GetParameterValueForDesignPointQuery.InvokeAndWait(context, dp, parameter);

            double value;
            // A bare double is taken as already being in SI units and is not converted.
            if (parameterValue is double)
            {
                value = (double) parameterValue;
            }
            else if (parameterValue is Quantity)
            {
                var quantity = (Quantity) parameterValue;
                if (quantity.HasUnit)
                {
                    // The target is the SI computational unit for the quantity's own unit, for
                    // example a length in millimetres converts to metres, so 250 mm becomes 0.25.
                    string unit = UnitsManager.ToComputationalUnitForUnitSystem(quantity.Unit, "SI", true);
                    value = UnitsManager.ConvertUnit(quantity.Value, quantity.Unit, unit);
                }
                else
                {
                    value = quantity.Value;
                }
            }
            else
            {
                // Any value that is neither a double nor a Quantity, such as a string or a
                // discrete value, stops the ROM run instead of being skipped.
                throw new Exception(Melmedex.Core.Locale.Message.Format("The parameter {0} is not supported for ROM. Only continuous values are supported. The parameter "
                    + "must be removed, or the ROM production must be disabled from the systems configured for ROM.", parameter.Name));
            }

            return value;
        }

        /// <summary>
        /// Returns the list of parameters for a given system
        /// </summary>
        public static List<DataReference> GetAllParametersForSystem(IQueryContext context, string systemId)
        {
            // Get the system
            var system = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, systemId);

            // Get all the components in the system
            var components = GetEntityPropertyQuery.InvokeAndWait(context, system, "Components") as IEnumerable<DataReference>;
            if (components == null)
            {
                // A system without a Components property yields an empty list, not an exception.
                return new List<DataReference>();
            }

            // Get all the parameters
            return components.Select(component => GetContainerForComponentQuery.InvokeAndWait(context, component))
                    .Select(container => GetAllParametersForContainerQuery.InvokeAndWait(context, container))
                    .SelectMany(parameter => parameter).ToList();
        }
        
        /// <summary>
        /// Returns the full list of unique parameters for a system, including parameters upstream of components in the system.
        /// </summary>
        public static List<DataReference> GetAllParametersIncludingUpstreamForSystem(IQueryContext context, string systemId)
        {
            // Get the system
            var system = GetSystemForUniqueSystemDirectoryNameQuery.InvokeAndWait(context, systemId);

            // Get all the components in the system
            var components = GetEntityPropertyQuery.InvokeAndWait(context, system, "Components") as IEnumerable<DataReference>;
            if (components == null)
            {
                return new List<DataReference>();
            }

            // Get all the parameters
            var parameters = new List<DataReference>();
            foreach (var component in components)
            {
                var container = GetContainerForComponentQuery.InvokeAndWait(context, component);
                GetAllParametersIncludingUpstreamForSystemRecursive(context, container, parameters);
            }
            // Parameters that the collected ones depend on are added after the container walk, so
            // derived parameters pull in their drivers.
            parameters.AddRange(GetParameterDependenciesRecursivelyQuery.InvokeAndWait(context, parameters));

            // Return the list of distinct parameters
            return parameters.Distinct().ToList();
        }

        /// <summary>
        /// Returns the parameter usage (RomParameterUsage)
        /// </summary>
        public static RomParameterUsage GetParameterUsage(IQueryContext context, string parameterId)
        {
            var parameter = GetParameterQuery.InvokeAndWait(context, parameterId);
            return GetParameterUsage(context, parameter);
        }

        /// <summary>
        /// Returns the parameter usage (RomParameterUsage)
        /// </summary>
        public static RomParameterUsage GetParameterUsage(IQueryContext context, DataReference parameter)
        {
            ParameterUsage usageEnum;
            ExpressionType expressionTypeEnum;
            using (context.ContainerReadLock(parameter.Container))
            {
                usageEnum = (ParameterUsage)context.Project.GetProperty(parameter, "Usage");
                expressionTypeEnum = (ExpressionType)context.Project.GetProperty(parameter, "ExpressionType");
            }

            // If the expression type is unused in expressions, it should be considered unused for ROM
            if (expressionTypeEnum == ExpressionType.Unused)
            {
                return RomParameterUsage.Unused;
            }

            // Otherwise map by usage enum
            switch (usageEnum)
            {
                case ParameterUsage.Input:
                    return RomParameterUsage.Input;
                case ParameterUsage.Unused:
                    return RomParameterUsage.Unused;
                case ParameterUsage.Output:
                    return RomParameterUsage.Output;
                default:
                    // Any other usage value is treated as Unused, so it is left out of snapshots.
                    return RomParameterUsage.Unused;
            }
        }

        /// <summary>
        /// Helper for the function that recursively collects parameters
        /// </summary>
        private static void GetAllParametersIncludingUpstreamForSystemRecursive(IQueryContext context, DataContainerReference container, List<DataReference> parameters)
        {
            // Add all the parameters in this container
            parameters.AddRange(GetAllParametersForContainerQuery.InvokeAndWait(context, container));

            // Get all the containers that this container uses data from
            var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
            foreach (var source in sources)
            {
                // Do not include the specified container, as its parameters have
                // already been added
                foreach (var sourceContainer in source.Value)
                {
                    // Only self-references are skipped; there is no visited set, so shared
                    // upstream containers are walked again and their parameters added again.
                    if (sourceContainer != container)
                    {
                        GetAllParametersIncludingUpstreamForSystemRecursive(context, sourceContainer, parameters);
                    }
                }
            }
        }
    }
}
