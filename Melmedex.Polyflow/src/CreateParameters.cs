/*
 * Reconciles a Polyflow setup's parameters with a text file that lists parameters in repeating
 * groups of three lines: ID, name and value. Execute first indexes the setup's existing parameters
 * by trimmed ID. It then reads the file once, updates matched parameters whose value changed,
 * rejects changes to input parameters and creates parameters for unknown IDs. Finally it deletes
 * each indexed parameter that was not confirmed while reading, so that step relies on the whole
 * file having been read.
 */
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Create Polyflow input Parameters in Polyflow Addin
    /// </summary>
    [Command("CreateParameters", Namespace = "Polyflow", Exposure = ExposureLevel.Advanced)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "CreateParameters")]
    public partial class CreateParameters
    {
        /// <summary>
        /// Input : Polyflow setup container
        /// </summary>
        [Parameter]
        public DataContainerReference SetupContainer;

        /// <summary>
        /// The readable upd filename
        /// </summary>
        [Parameter]
        public string updfilename;

        public void Execute(IFullContext context)
        {
            var parameters = GetParametersQuery.InvokeAndWait(context, SetupContainer);

            var access = string.Empty;
            // Keys are trimmed so they match the trimmed IDs read from the file; two existing IDs
            // that differ only in trailing whitespace would collide and make Add throw.
            var parametersDictionaryForJournaling = new Dictionary<string, DataReference>();
            foreach (var parameterId in parameters.Keys)
            {
                var parameter = parameters[parameterId];
                var keyParameterID = parameterId.TrimEnd();

                parametersDictionaryForJournaling.Add(keyParameterID, parameter);
            }

            var nonEditableParameterNames = new List<string>();

            // units stays null for the whole run, so every Quantity and the type spec built below
            // carry null units.
            var units = (string)null;
            var reader = new StreamReader(updfilename);
            string line;
            // Each pass consumes three lines; a final group shorter than three lines leaves a null
            // line, and the trim or parse then throws.
            while ((line = reader.ReadLine()) != null)
            {
                var parameterID = line.TrimEnd();
                line = reader.ReadLine();
                var parameterName = line.TrimEnd();
                line = reader.ReadLine();
                // The value is parsed with the invariant culture, so it must use a dot as decimal
                // separator, e.g. "1.5", whatever the machine locale.
                var value = double.Parse(line, CultureInfo.InvariantCulture);

                var keyForJournaling = parameterID;
                if (parametersDictionaryForJournaling.ContainsKey(keyForJournaling))
                {
                    var paramDataReference = parametersDictionaryForJournaling[keyForJournaling];

                    Quantity currentQuantity;
                    // Access and the current Value are read together under the container's read
                    // lock before any change is made.
                    using (context.ContainerReadLock(paramDataReference.Container))
                    {
                        access = (string)context.Project.GetProperty(paramDataReference, "Access");
                        currentQuantity = (Quantity)context.Project.GetProperty(paramDataReference, "Value");
                    }

                    // An input parameter whose value changed is reported and left untouched; a
                    // value that compares equal needs no change at all.
                    if (access.Equals("input", StringComparison.OrdinalIgnoreCase)
                        && PrecisionConverter.CompareDoubleInExponentialNotation(value, currentQuantity.Value) != 0)
                    {
                        Session.PublishError(context, "PolyData Input Failure", "PolyData", Message.Format("Input parameters can only be modified from the Workbench Parameter Set"), Message.Format("Input parameters may not be updated from the PolyData application.  The original value has been kept and will be re-applied to PolyData on next edit operation."), null);
                    }
                    else if (PrecisionConverter.CompareDoubleInExponentialNotation(value, currentQuantity.Value) != 0)
                    {
                        // Reached for non-input parameters, such as outputs, whose value changed;
                        // Value and CachedValue are both set to the file value.
                        SetEntityPropertyCommand.InvokeAndWait(context, paramDataReference, "ParameterName", parameterName);
                        SetEntityPropertyCommand.InvokeAndWait(context, paramDataReference, "Value", new Quantity(value, units));
                        SetEntityPropertyCommand.InvokeAndWait(context, paramDataReference, "CachedValue", new Quantity(value, units));
                    }

                    // Only parameters whose Value is linked to at least one parameter are recorded
                    // as confirmed and so survive the final deletion pass.
                    if (GetParametersForEntityPropertyQuery.InvokeAndWait(context, paramDataReference, "Value").Count > 0)
                    {
                        nonEditableParameterNames.Add(keyForJournaling);
                    }
                    else
                    {
                        var system = Addin.GetSystemDisplayName(context, SetupContainer);
                        // The throw ends the whole command, so the remaining file lines are not
                        // read and no parameter is deleted.
                        var Excp = new Exception(Message.Format("Incoherence detected for Input Parameter: {0}.\nPlease, perform a 'repair parameters' (beta option) on setup cell of system {1},\nfollowed by an Edit on the same setup cell.", parameterName, system));
                        Melmedex.Core.Events.StandardMessageEvent message = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Error, "Polyflow Setup", "Edit", Excp.ToString(), null);
                        context.EventManager.PublishAndWait(message);
                        throw Excp;
                    }

                }
                else
                {
                    // Parameter is not present in current setup, so create it on the fly
                    access = "input";

                    DataContainerReference SetupContainerReference = SetupContainer;
                    var storeContainer = ((PolyflowSetup)Utilities.GetPolyflowDatObject(SetupContainerReference, context)).Container;
                    ParameterAdapterTypeSpec typeSpec = Utilities.CreateParameterTypeSpec(storeContainer, units);
                    DataObject paramt;
                    // Properties are set under the setup container's write lock before the object
                    // is registered as a parameter.
                    using (context.ContainerWriteLock(SetupContainer))
                    {
                        paramt = new DynamicDataObject(typeSpec, "PolyflowParameter", storeContainer);
                        paramt.SetProperty("Value", new Quantity(value, units));

                        paramt.SetProperty("CachedValue", new Quantity(value, units));

                        paramt.SetProperty("ParameterId", parameterID);
                        paramt.SetProperty("Access", access);
                        paramt.SetProperty("ParameterName", parameterName);
                        paramt.SetProperty("PolyflowUnits", "<undefined>");
                    }

                    // access was just set to "input", so the output flag passed here is always
                    // false.
                    CreateParameterCommand.InvokeAndWait(context, paramt.GetDataReference(), "Value", null, access == "output", null, parameterName);
                }

            }
            reader.Close();

            // Existing parameters not confirmed above are deleted. For example, if the setup has A
            // and B and the file lists A and C, then C is created, A survives if linked, and B is
            // removed. Newly created parameters are not in this dictionary, so they are never
            // deleted here.
            foreach (var parameterName in parametersDictionaryForJournaling.Keys)
            {
                if (!nonEditableParameterNames.Contains(parameterName))
                {
                    DeleteParameter.InvokeAndWait(context, SetupContainer, parameterName);
                }
            }
        }
    }
}
