/*
 * Defines two journaled commands that work on a data container. The import command finds the first
 * TurboGeometryProperties object, uses its system ID to find the add-in's TS directory, and has
 * that geometry import a named file from it. The operating-point command runs only on Windows. It
 * reads the grid of operating points, mass flows and speeds stored on the first
 * TurboSetupProperties object, refreshes the grid from Parameter Manager design point values, and
 * writes it back. Parameter Manager is queried between a read lock and a later write lock, so no
 * lock is held during those queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Commands
{
[Command(Name = "ImportSelectedBladerow", Namespace = "CFX", Exposure = ExposureLevel.Developer)]
[DataContainerMethodForJournaling(ContainerType = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry",
                                  MethodName = "ImportSelectedBladerow")]
public partial class ImportSelectedBladerowCommand : ICommand
{
    [Parameter] public DataContainerReference Container;
    [Parameter] public string Filename;

    public void Execute(IFullContext context)
    {
        var container = (DataObjectContainer) context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
        DataReference dr = null;
        using (((IReadLockContainer) context).ContainerReadLock(Container))
        {
            // Only the first matching reference is used; the loop stops after one.
            foreach (var data in context.Project.GetDataReferencesByType(Container, "TurboGeometryProperties"))
            {
                dr = data;
                break;
            }
        }

        if (dr == null)
            throw new Exception("Could not find TurboGeometry object for Cell!");

        var id = "";
        using (((IReadLockContainer) context).ContainerReadLock(Container))
        {
            id = ((SourceDataObject) container.GetDataObject(dr)).GetSystemID(context);
        }

        // The system ID is the key for the add-in directory, so geometry files are looked up per
        // system.
        var directory = context.Project.FileManager.GetActiveAddinDirectoryPath(id, "TS");

        ((TurboGeometry) container.GetDataObject(dr)).ImportCase(context, directory + Path.DirectorySeparatorChar + Filename);
    }
}

[Command(Name = "ReadOperatingPointsFromParameterManager", Namespace = "Turbo", Exposure = ExposureLevel.Developer)]
[DataContainerMethodForJournaling(ContainerType = "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", MethodName = "ReadOperatingPoints")]
public partial class ReadOperatingPointsFromParameterManagerCommand : ICommand
{
    [Parameter]
    public DataContainerReference Container = null;

    public void Execute(IFullContext context)
    {
        // Any platform string other than Win32 or Win64 throws a user-readable failure tied to
        // this container.
        if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
        {
            var ex = new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("This command is only available on Windows platforms."));
            ex.SetDataContainerReference(Container);
            throw ex;
        }
        DataReference dr = null;
        using (((IReadLockContainer) context).ContainerReadLock(Container))
        {
            foreach (var data in context.Project.GetDataReferencesByType(Container, "TurboSetupProperties"))
            {
                dr = data;
                break;
            }
        }

        DataReferenceSet parameters = Melmedex.ParameterManager.Queries.GetAllParametersQuery.InvokeAndWait(context);
        DataReferenceSet designPoints = Melmedex.ParameterManager.Queries.GetAllDesignPointsQuery.InvokeAndWait(context);

        DataReference baseDutyPoint = null;
        List<List<DataReference>> operatingPts = new List<List<DataReference>>();
        List<List<Quantity>> massFlowRates = new List<List<Quantity>>();
        List<int> NFlows = new List<int>();
        DataReference massFlowParam = null;
        List<int> speeds = new List<int>();
        DataReference speedParam = null;
        DataReference baseSpeedParam = null;
        using (((IReadLockContainer) context).ContainerReadLock(Container))
        {
            // These properties are read together under one lock, giving the loop below a
            // consistent snapshot of the stored grid.
            baseDutyPoint = (DataReference) context.Project.GetProperty(dr, "BaseDutyPoint");
            operatingPts = (List<List<DataReference>>) context.Project.GetProperty(dr, "OperatingPts");
            massFlowRates = (List<List<Quantity>>) context.Project.GetProperty(dr, "MassFlowRates");
            massFlowParam = (DataReference) context.Project.GetProperty(dr, "MassParam");
            speeds = (List<int>) context.Project.GetProperty(dr, "Speeds");
            speedParam = (DataReference) context.Project.GetProperty(dr, "SpeedParam");
            baseSpeedParam = (DataReference) context.Project.GetProperty(dr, "BaseSpeedParam");
        }

        var flowProp = new Quantity(1.0, "kg s^-1");
        var speedProp = new Quantity(1.0, "rev min^-1");

        // The base duty point is kept only if parameters exist and it is still a design point.
        // Otherwise it is set to null, which is written back, and MassFlow and Omega keep their
        // stored values.
        if (parameters.Count > 0 && designPoints.Contains(baseDutyPoint))
        {
            flowProp = (Quantity) Melmedex.ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(baseDutyPoint, massFlowParam);
            speedProp = (Quantity) Melmedex.ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(baseDutyPoint, baseSpeedParam);
        }
        else
        {
            baseDutyPoint = null;
        }

        var NSpeeds = 0;
        // The loop walks the full fixed grid of speedlines by flow rates. It indexes the stored
        // lists directly, so they must be at least that size.
        for (var i = 0; i < TSBaseAddin.TurboSetupMaxSpeedlines; i++)
        {
            NFlows.Add(0);
            for (var j = 0; j < TSBaseAddin.TurboSetupMaxFlowrates; j++)
            {
                // A cell has three cases. If it points to a live design point, its flow is
                // refreshed and counted. If it points to a design point that is gone, it is
                // cleared. If it is empty, its flow is zeroed. Cleared and empty cells keep their
                // flow unit but get the value 0.
                if (operatingPts[i][j] != null)
                {
                    if (parameters.Count > 0 && designPoints.Contains(operatingPts[i][j]))
                    {
                        var temp = (Quantity) Melmedex.ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(operatingPts[i][j], massFlowParam);
                        if (massFlowRates[i][j] != temp)
                        {
                            massFlowRates[i][j] = temp;
                        }
                        NFlows[i] += 1;
                        // The speed is cast to double and rounded to an int. Each live cell in a
                        // row overwrites speeds[i], so the last live cell in the row sets that
                        // speedline's speed.
                        var speed = Convert.ToInt32((double) Melmedex.ParameterManager.Queries.GetParameterValueForDesignPointQuery.InvokeAndWait(operatingPts[i][j], speedParam));
                        if (speeds[i] != speed)
                        {
                            speeds[i] = speed;
                        }
                    }
                    else
                    {
                        operatingPts[i][j] = null;
                        var unit = massFlowRates[i][j].Unit;
                        massFlowRates[i][j] = new Quantity(0.0, unit);
                    }
                }
                else
                {
                    var unit = massFlowRates[i][j].Unit;
                    massFlowRates[i][j] = new Quantity(0.0, unit);
                }
            }

            // A speedline counts toward NSpeeds only if it has at least one live point. For
            // example, rows with 3, 0 and 2 live points give NFlows [3, 0, 2] and NSpeeds 2.
            if (NFlows[i] > 0)
            {
                NSpeeds += 1;
            }
        }

        using (((IWriteLockContainer) context).ContainerWriteLock(Container))
        {
            context.Project.SetProperty(dr, "BaseDutyPoint", baseDutyPoint);
            if (baseDutyPoint != null)
            {
                context.Project.SetProperty(dr, "MassFlow", flowProp);
                context.Project.SetProperty(dr, "Omega", speedProp);
            }
            context.Project.SetProperty(dr, "OperatingPts", operatingPts);
            context.Project.SetProperty(dr, "MassFlowRates", massFlowRates);
            context.Project.SetProperty(dr, "NFlows", NFlows);
            context.Project.SetProperty(dr, "NSpeeds", NSpeeds);
            context.Project.SetProperty(dr, "Speeds", speeds);
        }
    }
}
}
