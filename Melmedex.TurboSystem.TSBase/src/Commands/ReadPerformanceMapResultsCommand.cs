/*
 * Gathers result parameter values for every fluid flow system linked to a setup container and
 * writes them onto that setup's property object. After a platform check, it reads the operating
 * point grid and the base duty point from the first TurboSetupProperties reference, taking a read
 * lock for each read. It then queries each system's Results container for its parameters and asks
 * for each parameter's value at each design point. Missing grid entries, or a missing base duty
 * point, yield zero-valued quantities, so every system gets a grid of the same shape. Both result
 * maps are stored under one write lock, and the system list is returned through TFFsystems.
 */
using System.Collections.Generic;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.TurboSystem.TSBase.Queries;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class reads the results parameters from the Turbo Fluid Flow systems referenced by the Turbo Setup and populates the corresponding Turbo Setup results properties.
    /// </para>
    /// </summary>
    [Command("ReadPerformanceMapResults", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "ReadPerformanceMapResults")]
    public partial class ReadPerformanceMapResultsCommand : ICommand
    {
        /// <summary>
        /// Container representing the Turbo Setup cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// List of Turbo Fluid Flow Systems
        /// </summary>
        [Parameter(IsReturnValue = true, Default = null)]
        public Output<List<DataReference>> TFFsystems;

        /// <summary>
        /// Fails early on platforms other than Windows, then builds both result maps from queries
        /// before any write takes place.
        /// </summary>
        public void Execute(IFullContext context)
        {

            // Only the exact strings "Win32" and "Win64" pass. Any other platform value throws
            // before any project data is read.
            if (Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
                ex.SetDataContainerReference(Container);
                throw ex;
            }


            // Only the first matching reference is kept. If the container holds none, TSP stays
            // null and is still used by the property reads below.
            DataReference TSP = null;
            using (context.ContainerReadLock(Container))
            {
                foreach (DataReference TSPvar in context.Project.GetDataReferencesByType(Container, "TurboSetupProperties"))
                {
                    TSP = TSPvar;
                    break;
                }
            }

            // The same system list drives both result loops and is returned at the end.
            var TFFSystems = GetTurboFluidFlowSystemsForTurboSetupQuery.InvokeAndWait(context, Container);
            List<List<DataReference>> OperatingPts = new List<List<Core.DataModel.DataReference>>();
            using (context.ContainerReadLock(Container))
            {
                // The cast expects lists indexed as [speedline][flowrate]. The loops below read
                // TurboSetupMaxSpeedlines by TurboSetupMaxFlowrates cells, so each list must be at
                // least that long or indexing throws.
                OperatingPts = (List<List<DataReference>>)context.Project.GetProperty(TSP, "OperatingPts");
            }
            // Keyed by system, then speedline index, then flowrate index, then result parameter.
            // For example, 2 systems with 3 speedlines and 4 flowrates give 2 entries, each
            // holding 12 dictionaries.
            Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>> Results = new Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>();
            foreach (DataReference TFFSystem in TFFSystems)
            {
                // Each system has its own Results container, so its parameter list is looked up
                // per system.
                var ResultsReference = GetContainerForSystemComponentQuery.InvokeAndWait(context, TFFSystem, "Results");
                var ResultsParams = GetResultsParametersQuery.InvokeAndWait(context, ResultsReference);
                List<List<Dictionary<DataReference, Quantity>>> OperatingPointResult = new List<List<Dictionary<DataReference, Quantity>>>();
                for (int i = 0; i < TSBaseAddin.TurboSetupMaxSpeedlines; i++)
                {
                    List<Dictionary<DataReference, Quantity>> QtyDictList = new List<Dictionary<DataReference, Quantity>>();
                    for (int j = 0; j < TSBaseAddin.TurboSetupMaxFlowrates; j++)
                    {
                        Dictionary<DataReference, Quantity> QtyDict = new Dictionary<DataReference, Quantity>();
                        // A null cell still gets an entry for every parameter, which keeps every
                        // system's grid complete and the same shape.
                        if (OperatingPts[i][j] != null)
                        {
                            foreach (DataReference ResultsParam in ResultsParams)
                            {
                                var qty = (Quantity)GetParameterValueForDesignPointQuery.InvokeAndWait(context, OperatingPts[i][j], ResultsParam);
                                // Dictionary.Add throws if ResultsParams contains the same
                                // reference twice.
                                QtyDict.Add(ResultsParam, qty);
                            }
                        }
                        else
                        {
                            foreach (DataReference ResultsParam in ResultsParams)
                            {
                                Quantity qty = new Quantity(0.0, "");
                                QtyDict.Add(ResultsParam, qty);
                            }
                        }
                        QtyDictList.Add(QtyDict);
                    }
                    OperatingPointResult.Add(QtyDictList);
                }
                Results.Add(TFFSystem, OperatingPointResult);
            }
            DataReference BaseDutyPoint;
            using (context.ContainerReadLock(Container))
            {
                // A single design point read separately from the grid; it may be null.
                BaseDutyPoint = (DataReference)context.Project.GetProperty(TSP, "BaseDutyPoint");
            }
            Dictionary<DataReference, Dictionary<DataReference, Quantity>> BaseDutyResults = new Dictionary<DataReference, Dictionary<DataReference, Quantity>>();
            foreach (DataReference TFFSystem in TFFSystems)
            {
                // The Results container and its parameters are queried again here rather than
                // reused from the first loop.
                var ResultsReference = GetContainerForSystemComponentQuery.InvokeAndWait(context, TFFSystem, "Results");
                var ResultsParams = GetResultsParametersQuery.InvokeAndWait(context, ResultsReference);
                Dictionary<DataReference, Quantity> BasedutyOperatingPointResult = new Dictionary<DataReference, Quantity>();
                // With no base duty point, each parameter maps to a zero-valued quantity instead
                // of a queried value.
                if(BaseDutyPoint != null)
                {
                    foreach (DataReference ResultsParam in ResultsParams)
                    {
                        var qty = (Quantity)GetParameterValueForDesignPointQuery.InvokeAndWait(context, BaseDutyPoint, ResultsParam);
                        BasedutyOperatingPointResult.Add(ResultsParam, qty);
                    }
                }
                else
                {
                    foreach (DataReference ResultsParam in ResultsParams)
                    {
                        Quantity qty = new Quantity(0.0, "");
                        BasedutyOperatingPointResult.Add(ResultsParam, qty);
                    }
                }
                BaseDutyResults.Add(TFFSystem, BasedutyOperatingPointResult);
            }
            // This is the command's only write. All value queries finish before it, so the write
            // lock is not held while results are fetched.
            using (context.ContainerWriteLock(Container))
            {
                context.Project.SetProperty(TSP, "Results", Results);
                context.Project.SetProperty(TSP, "BaseDutyResults", BaseDutyResults);
            }
            // Returns the same list that was used to key both result maps.
            TFFsystems.Set(TFFSystems);
        }
     }
}
