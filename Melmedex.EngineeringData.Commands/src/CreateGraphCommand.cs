/*
 * Refreshes or creates the chart registered for a source key. It returns the chart reference, or
 * null when charting is switched off by environment variable, no registry exists, the source type
 * is unsupported under validation, the data is under-defined, or the generator leaves no chart. A
 * validation result drawn from the source type sets an existing live chart's Enabled flag before
 * anything else runs. Valid data then goes through dead-chart cleanup, generator update and range
 * update.
 */
using System;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.Graphics.Data;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Implementation of command for creating a generator graphic on a source key
    ///  </summary>
    public class CreateGraphCommand
    {
        /// <summary>
        /// Create a graph, assumes container and resource lock
        /// </summary>
        /// <param name="context">EngineeringData query context</param>
        /// <param name="sourceKey">key to use to specify the graph</param>
        /// <returns>graph</returns>
        public static DataReference DoCreateGraph(IFullContext context, SourceKey sourceKey)
        {
            // Any exception while reading the variable is swallowed and charting goes on, and only
            // the exact value "1" switches it off.
            try
            {
                if (Environment.GetEnvironmentVariable("ENGDATA_NOCHART") == "1")
                    return null;
            }
            catch (Exception) { }


            var registry = Addin.GraphingManager.GetRegistry(sourceKey);
            if (registry == null)
            {
                return null;
            }

            var cd = registry.ChartableDataReference;

            GraphValidationType gv = registry.Generator.GetValidationType(context, sourceKey);
            bool underDefined = false;
            // Checks run only when the generator asks for validation. With eNone, underDefined
            // stays false and every source type goes on to generation.
            if (gv != GraphValidationType.eNone)
            {
                if (sourceKey.SourceData.Type == "MaterialProperty")
                {
                    var prop = context.Project.Bind<IMaterialProperty>(sourceKey.SourceData);
                    if (prop != null)
                    {
                        // Each non-null data entry is checked only when it matches the property's
                        // DefinitionMethod and Behavior, where those are set. For example, if the
                        // property's Behavior is "A", an entry with Behavior "B" is skipped. The
                        // first matching entry that is under-defined or fails validation ends the
                        // loop.
                        foreach (IMaterialPropertyData data in prop.MaterialPropertyDatas)
                        {
                            if (data != null)
                            {
                                if (!string.IsNullOrEmpty(prop.DefinitionMethod))
                                {
                                    if (data.DefinitionMethod != prop.DefinitionMethod)
                                        continue;
                                }
                                if (!string.IsNullOrEmpty(prop.Behavior))
                                {
                                    if (data.Behavior != prop.Behavior)
                                        continue;
                                }

                                if (data.IsUnderDefined)
                                {
                                    underDefined = true;
                                    break;
                                }

                                DataReference dr = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(data);

                                string originID;
                                bool validData = ValidationUtil.GetValidation(context, dr, out originID);
                                if (!validData)
                                {
                                    underDefined = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (sourceKey.SourceData.Type == "MaterialPropertyData")
                {
                    // The data entry is flagged by its own IsUnderDefined. It is also checked by
                    // validating the data itself for eProperty, or the dependent variable for
                    // eVariable when one is set.
                    var md = context.Project.Bind<IMaterialPropertyData>(sourceKey.SourceData);
                    if (md.IsUnderDefined)
                        underDefined = true;
                    if (gv == GraphValidationType.eProperty)
                    {
                        string originID;
                        bool validData = ValidationUtil.GetValidation(context, sourceKey.SourceData, out originID);
                        if (!validData)
                        {
                            underDefined = true;
                        }
                    }

                    if (gv == GraphValidationType.eVariable && (sourceKey.DependentVariable != null))
                    {
                        string originID;
                        bool validData = ValidationUtil.GetValidation(context, sourceKey.DependentVariable, out originID);
                        if (!validData)
                        {
                            underDefined = true;
                        }
                    }
                }
                else if (sourceKey.SourceData.Type == "CurveFit")
                {
                }
                else
                    return null;
            }

            // before the generation, check the validity  

            if (registry.Chart != null && registry.Chart.IsAlive)
            {
                // A live chart's Enabled flag follows the validation outcome, so under-defined
                // data disables the chart but does not remove it, and null is then returned.
                var chartBase = context.Project.TryBind<ChartBase>(registry.Chart);
                if (chartBase != null) 
                    chartBase.Enabled = underDefined ? false : true;
            }
            if (underDefined)
                return null;

            // create a new chart if required             

            if (registry.Chart != null && !registry.Chart.IsAlive)
            {
                // A reference that is no longer alive is cleared, so the registry holds no chart
                // when UpdateChart runs.
                registry.SetChart(context, null);
            }

            registry.Generator.UpdateChart(context, sourceKey);

            // The chart is read only after UpdateChart has run, so it is whatever the generator
            // left. Ranges are updated only when that reference is non-null, otherwise null is
            // returned.
            Melmedex.Core.DataModel.DataReference chartDataReference = registry.Chart;

            if (chartDataReference != null)
            {
                GraphingManager.Instance.UpdateChartRanges(context, chartDataReference);
            }
            return chartDataReference;
        }
    }
}
