// Engineering Data stand-in: helpers on materials and tables.
using System;
using System.Linq;
using Melmedex.EngineeringData.Core;

namespace Melmedex.EngineeringData.Material
{
    public static class Utility
    {
        sealed class Scope : IDisposable { public void Dispose() { } }
        public static IDisposable BeginTabularDataBatchUpdate(object table) => new Scope();
        /// <summary>A user-defined material model property ("User Material" or "Custom").</summary>
        public static bool IsPropertyUserMat(IMaterialProperty property) => property != null && (property.TypeName.StartsWith("User Material") || property.TypeName.StartsWith("Custom"));
        /// <summary>Empties the columns of a new table.</summary>
        public static void RemoveVariables(IVariableTable table) { foreach (IDataVariable v in table.Variables.ToList()) table.Variables.Remove(v); }
        /// <summary>Writes an RGB colour into the material's "Color" property table.</summary>
        public static void SetColor(IMaterial material, Melmedex.Utilities.Color color)
        {
            IMaterialPropertyData data = material?.GetPropertyByType("Color")?.MaterialPropertyDatas.FirstOrDefault();
            if (data == null) return;
            data.GetVariableByType("Red")?.SetDatum(0, color.Red, "", false);
            data.GetVariableByType("Green")?.SetDatum(0, color.Green, "", false);
            data.GetVariableByType("Blue")?.SetDatum(0, color.Blue, "", false);
        }
    }

}
