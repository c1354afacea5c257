/*
 * Syncs a cell's Turbo Setup performance map with parameter-manager design points. Execute runs
 * the work as a UI operation when interactive, and directly otherwise. The worker rejects
 * non-Windows platforms and calls a command for four input parameters. It reads the speed lines,
 * flow-rate grid, stored design point grid, base duty point and base values under a read lock. It
 * then creates, updates or deletes one design point per grid cell, and writes the base duty point
 * and grid back under a write lock.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Messaging;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;
using Melmedex.UI;
using System;
using System.Collections.Generic;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("WriteOperatingPointsToParameterManager", Namespace = "Turbo", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "WriteOperatingPoints")]
	public partial class WriteOperatingPointsToParameterManagerCommand : ICommand
	{
		/// <doc>
		/// <para>
		/// This command class creates/updates the parameter manager with the design points defined by the Turbo Setup performance map.
		/// </para>
		/// </doc>
		/// <param name="Container">Container representing the Turbo Setup cell.</param>
		[Parameter]
		public DataContainerReference Container;

		/// <summary>
		/// Id:	WriteOperatingPointsToParameterManager
		/// Namespace:	Turbo
		/// Exposure:	Internal
		/// </summary>
		public void Execute(IFullContext context)
		{
            if (UIManager.IsRunningInteractively)
            {
                // When interactive, the same worker is wrapped in an operation named
                // "WriteOperatingPoints"; both branches run identical logic.
                UIManager.Instance.InvokeOperation("WriteOperatingPoints", delegate
                {
                    WriteOperatingPointsToParameterManager(context);
                }, true);
            }
            else
            {
                WriteOperatingPointsToParameterManager(context);
            }
        }
        private void WriteOperatingPointsToParameterManager(IFullContext context)
        {
            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                // The exception is tied to Container so the failure is reported against this cell.
                var exception = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
                exception.SetDataContainerReference(Container);
                throw exception;
            }

            DataReference turboSetupPropertiesReference = null;
            using (context.ContainerReadLock(Container))
            {
                // Only the first TurboSetupProperties reference is kept; if the cell has none, the
                // reference stays null for every later property read and write.
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(Container, "TurboSetupProperties"))
                {
                    turboSetupPropertiesReference = dataRef;
                    break;
                }
            }

            // Measured before any parameter is created, so it reflects the project on entry; it
            // chooses whether a missing base duty point reuses the active design point or gets a
            // new one.
            bool inputParamEmpty = GetAllParametersQuery.InvokeAndWait(context).Count == 0;
            // Default values are unit-bearing quantity strings; only the references for base
            // speed, mass flow and percent speed are kept, since those are the three values set on
            // each design point.
            CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, Container, "MaxIterParam", "200", "Max Iterations");
            DataReference baseSpeedParameter;
            baseSpeedParameter = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, Container, "BaseSpeedParam", "90000[rev min^-1]", "Base Duty Speed");
            DataReference massParameter;
            massParameter = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, Container, "MassParam", "0.6 [kg s^-1]", "Mass Flow");
            DataReference speedParameter;
            speedParameter = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, Container, "SpeedParam", "100", "Percent Speed");

            List<int> speeds = new List<int>();
            List<List<Quantity>> massFlowRates = new List<List<Quantity>>();
            List <List<DataReference>> operatingPts = new List<List<DataReference>>();
            DataReference baseDutyPoint = null;
            Quantity omega = new Quantity(1.0, "rev min^-1");
            Quantity massFlow = new Quantity(1.0, "kg s^-1");
            using (context.ContainerReadLock(Container))
            {
                // The casts require the stored properties to have exactly these types; entries of
                // operatingPts are replaced in the loop below and the list is written back at the
                // end.
                speeds = (List<int>)context.Project.GetProperty(turboSetupPropertiesReference, "Speeds");
                massFlowRates = (List<List<Quantity>>) context.Project.GetProperty(turboSetupPropertiesReference, "MassFlowRates");
                operatingPts = (List<List<DataReference>>) context.Project.GetProperty(turboSetupPropertiesReference, "OperatingPts");
                baseDutyPoint = (DataReference)context.Project.GetProperty(turboSetupPropertiesReference, "BaseDutyPoint");
                omega = (Quantity)context.Project.GetProperty(turboSetupPropertiesReference, "Omega");
                massFlow = (Quantity)context.Project.GetProperty(turboSetupPropertiesReference, "MassFlow");
            }

            DataReferenceSet designPoints = GetAllDesignPointsQuery.InvokeAndWait(context);

            // A base duty point is replaced when it is unset or no longer among the project's
            // design points. Example: with no parameters on entry, the active design point becomes
            // the base duty point; otherwise a new design point is created.
            if (baseDutyPoint == null || baseDutyPoint != null && !designPoints.Contains(baseDutyPoint))
            {
                if (inputParamEmpty)
                {
                    baseDutyPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
                    inputParamEmpty = false;
                }
                else
                {
                    baseDutyPoint = CreateDesignPointCommand.InvokeAndWait(context, false, true);
                }
            }

            // The base duty point always runs at full speed: base speed omega, base mass flow and
            // percent speed "100".
            SetParameterInDesignPointCommand.InvokeAndWait(context, baseDutyPoint, baseSpeedParameter, omega.ToString());
            SetParameterInDesignPointCommand.InvokeAndWait(context, baseDutyPoint, massParameter, massFlow.ToString());
            SetParameterInDesignPointCommand.InvokeAndWait(context, baseDutyPoint, speedParameter, "100");

            // Read once before the loop so the active design point can be protected from deletion.
            DataReference activeDesignPointReference = GetActiveDesignPointQuery.InvokeAndWait(context);
            // Iterates the fixed maximum grid size, so speeds, massFlowRates and operatingPts must
            // each hold at least these many rows and columns or indexing throws.
            for (int i = 0; i < TSBaseAddin.TurboSetupMaxSpeedlines; i++)
            {
                for (int j = 0; j < TSBaseAddin.TurboSetupMaxFlowrates; j++)
                {
                    // A zero flow with a stored design point means the point was removed from the
                    // map. Example: if slot [1][2] has 0 kg s^-1 and holds the active design
                    // point, an error is shown and the point survives, but the slot is still
                    // cleared.
                    if ((massFlowRates[i][j].GetConvertedValue("kg s^-1") == 0) && (operatingPts[i][j] != null))
                    {
                        if (operatingPts[i][j] != activeDesignPointReference)
                        {
                            DeleteDesignPointCommand.InvokeAndWait(context, operatingPts[i][j]);
                        }
                        else
                        {
                            ErrorMessage.showMessage(context, MessageType.Error, "Turbo Setup", Message.Format("DP {0} is the Current Design Point and can not be removed using Turbo Setup. Please delete this using the Parameter Manager.", operatingPts[i][j].Name), "");
                        }

                        // Clearing the slot in both branches means the grid no longer references
                        // the point, whether or not it was deleted.
                        operatingPts[i][j] = null;
                    }
                    else if (massFlowRates[i][j].GetConvertedValue("kg s^-1") > 0)
                    {
                        // A positive flow reuses the stored design point only if it still exists;
                        // otherwise a new one is created. Negative flows, and zero flows with an
                        // empty slot, are left untouched.
                        if (operatingPts[i][j] == null || operatingPts[i][j] != null && !designPoints.Contains(operatingPts[i][j]))
                        {
                            operatingPts[i][j] = CreateDesignPointCommand.InvokeAndWait(context, false, true);
                        }

                        // Example: speeds[i] = 80 and a flow of 0.5 kg s^-1 give SpeedParam "80",
                        // MassParam from that quantity's string and BaseSpeedParam from omega.
                        SetParameterInDesignPointCommand.InvokeAndWait(context, operatingPts[i][j], baseSpeedParameter, omega.ToString());
                        SetParameterInDesignPointCommand.InvokeAndWait(context, operatingPts[i][j], massParameter, massFlowRates[i][j].ToString());
                        SetParameterInDesignPointCommand.InvokeAndWait(context, operatingPts[i][j], speedParameter, speeds[i].ToString());
                    }
                }
            }

            using (context.ContainerWriteLock(Container))
            {
                // Persisting both values lets the next run recognise and reuse these design points
                // instead of creating duplicates.
                context.Project.SetProperty(turboSetupPropertiesReference, "BaseDutyPoint", baseDutyPoint);

                context.Project.SetProperty(turboSetupPropertiesReference, "OperatingPts", operatingPts);
            }
        }
	}
}
