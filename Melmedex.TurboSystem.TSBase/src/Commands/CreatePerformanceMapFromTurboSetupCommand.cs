/*
 * Builds a performance map setup from a Turbo setup, and runs only on Windows. It first finds the
 * container's TurboSetupProperties entry, then creates four workbench input parameters and a
 * Turboflow system. It sends CCL text to that system's Setup and Results components to expose
 * input and response fields. Exposure happens after the send call returns, so GetExposedParameters
 * polls until the expected count appears; only then does Execute link the parameters to the design
 * point or rename them by index. It also prepares a report template, records the setup reference
 * in the system's Attributes and returns the system.
 */
using System;
using System.Collections.Generic;
using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Commands;
using Melmedex.CFX.Foundation.Data;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core.Locale;
using System.IO;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using System.Diagnostics;
using System.Threading;
using Melmedex.Core.Commands.Standard;
using Melmedex.ProjectReporting.Commands;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Utils.AppData;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("CreatePerformanceMapFromTurboSetup", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup", "CreatePerformanceMap")]
    public partial class CreatePerformanceMapFromTurboSetupCommand : ICommand
    {
        #region Input Parameters
        /// <summary>
        /// The Turbo setup container. It is searched for TurboSetupProperties, and it is attached
        /// to the failure raised on non-Windows platforms.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #endregion

        #region Output Parameters
        /// <summary>
        /// Set only on the last line of Execute, so it keeps its null default if any earlier step
        /// throws.
        /// </summary>
        [Parameter(Default = null, IsReturnValue = true)]
        public Output<DataReference> turboFlowRef;
        #endregion

        public void Execute(IFullContext context)
        {
            // Cancel command and provide feedback message if not windows
            if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                UserReadableFailureException ex = new UserReadableFailureException(Message.Format(
                    "This command is only available on Windows platforms."));
                // Ties the failure to the setup container, so feedback is reported against it.
                ex.SetDataContainerReference(this.Container);
                throw ex;
            }

            DataReference setupProps = null;

            using (context.ContainerReadLock(this.Container))
            {
                // Only the first TurboSetupProperties reference is kept. If there is none,
                // setupProps stays null and is then used when the Attributes entry is built.
                foreach (DataReference dataRef in context.Project.GetDataReferencesByType(this.Container, "TurboSetupProperties"))
                {
                    setupProps = dataRef;
                    break;
                }
            }

            // Each call passes a parameter name, a default expression (units in brackets) and a
            // display text. The Name of each returned parameter is linked to the exposed fields
            // further down.
            var MaxIterParam = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, this.Container, "MaxIterParam", "200", "Max Iterations");
            var BaseSpeedParam = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, this.Container, "BaseSpeedParam", "90000 [rev min^-1]", "Base Duty Speed");
            var MassParam = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, this.Container, "MassParam", "0.6 [kg s^-1]", "Mass Flow");
            var SpeedParam = CreateInputParameterForPerformanceMapCommand.InvokeAndWait(context, this.Container, "SpeedParam", "100", "Percent Speed");

            //create TF system
            var turboFlowDataRef = CreateTurboflowFromTurboSetupCommand.InvokeAndWait(context, this.Container);

            //get original ts setup container 
            DataContainerReference tsContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, turboFlowDataRef, "Setup");

            //expose input parameters
            var InputCCmd = "\r\nPARAMETERIZATION:\r\n  INPUT FIELD: Max Iterations\r\n    Method = Parameter\r\n    Parameter Path = /FLOW:Flow Analysis 1/SOLVER CONTROL/CONVERGENCE CONTROL/Maximum Number of Iterations\r\n    WB Parameter Value = 200\r\n    WB Parameter Variable Type = IntegerVar\r\n  END\r\n  INPUT FIELD:baseSpeed\r\n    Expression Name = baseSpeed\r\n    Method = Expression\r\n  END\r\n  INPUT FIELD:massflow\r\n    Expression Name = massflow\r\n    Method = Expression\r\n  END\r\n  INPUT FIELD:percentSpeed\r\n    Expression Name = percentSpeed\r\n    Method = Expression\r\n  END\r\nEND\r\n";
            // Defines four input fields: the iteration limit through a solver control path, and
            // the baseSpeed, massflow and percentSpeed expressions.
            SendCommandCommand.InvokeAndWait(context, tsContainer, InputCCmd);
 
            // need to wait until everything is exposed before we set default values
            DataReferenceSet tfExposedParameters = GetExposedParameters(context, tsContainer, 4); 

            //set default values
            DataReference designPoint = GetActiveDesignPointQuery.InvokeAndWait(context);
            // Indexes 0 to 3 pair the exposed fields with the created parameters in the order the
            // input fields appear in InputCCmd: iterations, base speed, mass flow, percent speed.
            SetParameterInDesignPointCommand.InvokeAndWait(context, designPoint, tfExposedParameters[0], MaxIterParam.Name);
            SetParameterInDesignPointCommand.InvokeAndWait(context, designPoint, tfExposedParameters[1], BaseSpeedParam.Name);
            SetParameterInDesignPointCommand.InvokeAndWait(context, designPoint, tfExposedParameters[2], MassParam.Name);
            SetParameterInDesignPointCommand.InvokeAndWait(context, designPoint, tfExposedParameters[3], SpeedParam.Name);

            //get new ts containers
            DataContainerReference solveContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, turboFlowDataRef, "Results");
  
            //clear state for "Results" cell
            DataReference settingsRef = null;
            using (context.ContainerWriteLock(solveContainer))
            {
                // The first data reference in the Results container is taken as its settings
                // object. It is reused in the later write lock for the report properties.
                settingsRef = context.Project.GetAllDataReferences(solveContainer)[0];
                context.Project.SetProperty(settingsRef, "ClearState", false);
            }

            //expose response variables
            var ResponseCCmd2 = "\r\nLIBRARY:\r\n  CEL:\r\n    EXPRESSIONS:\r\n      Current Time Step = 1\r\n      Effs out = 100.0\r\n      Stage 1 Total Pressure Ratio = 1.1\r\n      Stage 1 Total Temperature Ratio = 1.1\r\n    END\r\n  END\r\nEND\r\n\r\nPARAMETERIZATION:\r\n\r\n  RESPONSE FIELD:Current Time Step\r\n    Expression Name = Current Time Step\r\n    Method = Expression\r\n  END\r\n  RESPONSE FIELD:Effs out\r\n    Expression Name = Effs out\r\n    Method = Expression\r\n  END\r\n  RESPONSE FIELD:Stage 1 Total Pressure Ratio\r\n    Expression Name = Stage 1 Total Pressure Ratio\r\n    Method = Expression\r\n  END\r\n  RESPONSE FIELD:Stage 1 Total Temperature Ratio\r\n    Expression Name = Stage 1 Total Temperature Ratio\r\n    Method = Expression\r\n  END\r\n  RESPONSE FIELD:massflow\r\n    Expression Name = massflow\r\n    Method = Expression\r\n  END\r\nEND\r\n";
            // The finally block resets the global suppression flag, so an exception from clearing
            // the directory or sending the CCL cannot leave error messages suppressed.
            try
            {
                // The returned Post directory path is recreated if missing before the response CCL
                // is sent to the Results component.
                string postDirectory = ClearContainerReportDirectoryCommand.InvokeAndWait(context, solveContainer, "Post");
                if (!Directory.Exists(postDirectory))
                {
                    Directory.CreateDirectory(postDirectory);
                }
                ErrorMessage.SupressErrorMessages = true;
                // Declares four library expressions with placeholder values, plus five response
                // fields, massflow among them. That count of five is what the later poll waits
                // for.
                SendCommandCommand.InvokeAndWait(context, solveContainer, ResponseCCmd2);
            }
            finally
            {
                ErrorMessage.SupressErrorMessages = false;
            }

			//create report files
			string defaultTemplatePath = Path.Combine(new string[] { ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath,
			"CFX", "etc", "PostReports", "CentrifugalCompressorBladeRowReportBeta.cse" });
			// The template is looked for in the custom template directory, and only its file name
			// is stored in the settings.
			string customTemplatePath = Path.Combine(FilePaths.GetDefaultCustomTemplateDir(context), "CentrifugalCompressorBladeRowReportBeta.cse");

			// The default template is copied only when no custom copy exists, so an already
			// present custom file is kept as it is. File.Copy throws if the default template is
			// absent.
			if(!File.Exists(customTemplatePath))
			{
				File.Copy(defaultTemplatePath, customTemplatePath);
			}

			using (context.ContainerWriteLock(solveContainer))
			{
				// settingsRef comes from the earlier Results lock. The value 17 is passed as
				// given.
				context.Project.SetProperty(settingsRef, "LoadReport", 17);
				context.Project.SetProperty(settingsRef, "CustomReportTemplate", Path.GetFileName(customTemplatePath));
			}

			
			//set new names for response params to match ts names
			DataReferenceSet exposedParameters = GetExposedParameters(context, solveContainer, 5);
            // Index 0, Current Time Step, keeps its name. Indexes 1 to 4 are renamed in the order
            // of the response fields in ResponseCCmd2.
            SetEntityDisplayTextCommand.InvokeAndWait(context, exposedParameters[1], "Isentropic Efficiency (t-t)");
            SetEntityDisplayTextCommand.InvokeAndWait(context, exposedParameters[2], "P0 Ratio (t-t)");
            SetEntityDisplayTextCommand.InvokeAndWait(context, exposedParameters[3], "T0 Ratio (t-t)");
            SetEntityDisplayTextCommand.InvokeAndWait(context, exposedParameters[4], "Mass Flow");

            //add ts setup dataRef. we need somewhere to store this path
            Dictionary<string, string> dict = new Dictionary<string, string>();
            using (context.ContainerReadLock(turboFlowDataRef.Container))
            {
                // The Attributes property is cast directly to a string dictionary. The new
                // instance created above is replaced here.
                dict = (Dictionary<string, string>)context.Project.GetProperty(turboFlowDataRef, "Attributes");
            }

            // Dictionary.Add throws ArgumentException if the Attributes already contain a
            // TurboSetup key. It also calls ToString on setupProps.
            dict.Add("TurboSetup", setupProps.ToString());

            using (context.ContainerWriteLock(turboFlowDataRef.Container))
            {
                // The modified dictionary is written back under a write lock, so the stored
                // Attributes hold the TurboSetup entry.
                context.Project.SetProperty(turboFlowDataRef, "Attributes", dict);
            }

            //return turbo flow system
            turboFlowRef.Set(turboFlowDataRef);
        }

        /// <summary>
        /// Method to return parameters once they're available
        /// </summary>
        /// <returns>reference to exposed params</returns>
        private DataReferenceSet GetExposedParameters(IFullContext context, DataContainerReference container, int numParams)
        {
            var watch = new Stopwatch();
            watch.Start();
            DataReferenceSet tfExposedParameters = GetAllParametersForContainerQuery.InvokeAndWait(context, container);
            // The parameter list is re-queried every 10 ms until at least numParams entries exist.
            // For example, the Results container is polled until its five response fields appear.
            while (tfExposedParameters.Count < numParams)
            {
                Thread.Sleep(10);
                // The check reads the Seconds component of Elapsed, not total seconds. On a
                // timeout it throws a user-readable failure instead of returning a short set.
                if (watch.Elapsed.Seconds > 30)
                {
                    throw new UserReadableFailureException(Message.Format("Turbo Setup: Error creating performance map. Timeout trying to find exposed parameters."));
                }
                tfExposedParameters = GetAllParametersForContainerQuery.InvokeAndWait(context, container);
            }
            watch.Stop();
            return tfExposedParameters;
        }
    }
}
