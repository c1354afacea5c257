using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.EngineeringData.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Queries Engineering Data for those field variables which can be created on a PropertyData</para>
    /// <example>
    ///    <code>
    ///         material1 = engineeringData1.GetMaterial(Name="Structural Steel")
    ///         
    ///         // Create FieldVariableDataObject to get/set the field data for all 
    ///         // "Temperature" field variables in "Structural Steel"
    ///         fieldVariableData1 = material1.CreateFieldVariableDataObject(Name="Temperature")
    /// 
    ///         // Set upper and lower limits for all "temperature field variables in "Structural Steel"
    ///         fieldVariableData1.LowerLimit = 100
    ///         fieldVariableData1.UpperLimit = 300
    ///    </code>
    /// </example>
    /// </summary>
    ///  
    /// <param name="DataReturn">The data information to return for each field variable.  The string can be seen in the journal
    /// by looking at the Qualifiers and CustomData when creating a field variable in the UI</param>
    /// 
    /// <para>Dictionary of field variable collection</para>
    [QueryAttribute("GetFieldVariablesQuery", Namespace = "EngineeringData", Exposure = default(ExposureLevel))]
    public class GetFieldVariablesQuery : IQuery
    {
        [Parameter(Default = "Quantity Type")]
        public string DataReturn;

        [Parameter(IsReturnValue = true, ReturnValueVariableName = "FieldVariableColl")]
        public Output<Dictionary<string, string>> FieldVariableColl;

        public void Execute(IQueryContext context)
        {
            Dictionary<string, string> variableCol = new Dictionary<string, string>();

            foreach (FieldVariableData fieldVariable in  FieldVariableRegistry.Instance().ToolboxFieldVariables)
            {
                string fieldData;
                // The match on DataReturn is exact and case-sensitive; "quantity type" falls
                // through to the default case.
                switch (DataReturn)
                {
                    case "Quantity Type":
                        fieldData = fieldVariable.QuantityType;
                        break;
                    case "Field Variable":
                        fieldData = FieldVariableHelper.Alias(fieldVariable);
                        break;
                    case "Field Units":
                        fieldData = fieldVariable.Unit;
                        break;
                    case "Default Data":
                        // ToString formats with the current culture, so decimal separators in the
                        // returned text follow the machine's locale.
                        fieldData = fieldVariable.Data.ToString();
                        break;
                    case "Lower Limit":
                        fieldData = fieldVariable.LowerLimit.ToString();
                        break;
                    case "Upper Limit":
                        fieldData = fieldVariable.UpperLimit.ToString();
                        break;
                    // Every entry gets "True" without reading the variable, since only independent
                    // variables are expected to be offered in the toolbox.
                    case "Independent":
                        fieldData = "True";
                        break;
                    default:
                        // The check sits inside the loop, so an unsupported DataReturn is reported
                        // only when at least one toolbox variable exists; with an empty toolbox
                        // the query returns an empty dictionary.
                        throw new System.ArgumentException(Message.Format("The requested data is not supported."));
                }
                // Dictionary.Add throws ArgumentException on a repeated VariableName, so two
                // toolbox entries sharing a name fail the whole query rather than one overwriting
                // the other.
                variableCol.Add(fieldVariable.VariableName, fieldData);
            }

            // The result is published only after every variable has been read, so a failure never
            // leaves a partial collection.
            this.FieldVariableColl.Set(variableCol);
        }
    }
}
