// Engineering Data stand-in: validation of materials, tables and variables, and their cached states.
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Validation;

namespace Melmedex.EngineeringData.State
{
    public interface IState
    {
        EnumState State { get; }
        string Message { get; }
    }

    public class StateClass : IState
    {
        public StateClass(EnumState state, string message) { State = state; Message = message; }
        public EnumState State { get; }
        public string Message { get; }
    }

    /// <summary>The validation state of materials.</summary>
    public static class ResultCache
    {
        public static IState GetState(IMaterial material) => Validation.ResultCache.GetValidation(material, out string m, out _) ? new StateClass(EnumState.Valid, string.Empty) : new StateClass(EnumState.Invalidset, m);
        public static void RemoveCachedState(object entity) { }
        public static void RemoveCachedState(object context, object container) { }
    }
}

namespace Melmedex.EngineeringData.Validation
{
    using Melmedex.EngineeringData.State;

    /// <summary>Checks data for missing values: a table whose dependent columns hold no value, or a column with an undefined value.</summary>
    public static class ResultCache
    {
        public static bool GetValidation(IMaterial material, out string message, out IFixValidation fix)
        {
            fix = null; message = string.Empty;
            foreach (IMaterialProperty p in material.MaterialProperties)
            {
                if (p.Suppressed) continue;
                foreach (IMaterialPropertyData d in p.MaterialPropertyDatas)
                    if (!d.Suppressed && !GetValidation(d, material, out message, out fix)) return false;
            }
            return true;
        }

        public static bool GetValidation(IVariableTable table, IMaterial material, out string message, out IFixValidation fix)
        {
            fix = null; message = string.Empty;
            foreach (IDataVariable v in table.Variables)
                if (!GetValidation(v, table, material, out message, out fix)) return false;
            return true;
        }

        public static bool GetValidation(IDataVariable variable, IVariableTable table, IMaterial material, out string message, out IFixValidation fix)
        {
            fix = null; message = string.Empty;
            if (!variable.Dependent) return true;
            if (variable.DatumColl.Count == 0 || variable.DatumColl.Cast<IDatum>().Any(d => d == null || Util.IsUndefinedValue(d.Value)))
            {
                message = "The property \"" + table.TypeName + "\" has no value for \"" + variable.TypeName + "\".";
                return false;
            }
            return true;
        }

        public static bool GetValidation(uint row, IDataVariable variable, IVariableTable table, IMaterial material, out string message, out IFixValidation fix)
        {
            fix = null; message = string.Empty;
            IDatum d = variable.DatumColl.Get((int)row);
            if (variable.Dependent && (d == null || Util.IsUndefinedValue(d.Value))) { message = "The value of \"" + variable.TypeName + "\" in row " + (row + 1) + " is undefined."; return false; }
            return true;
        }

        public static void RemoveCachedValidationResult(object context, object entity) { }
    }
}

namespace Melmedex.EngineeringData.Validation
{
    /// <summary>A fix offered for a validation failure.</summary>
    public interface IFixValidation
    {
        string Description { get; }
        void Fix();
    }
}
