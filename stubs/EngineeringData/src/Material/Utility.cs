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
        /// <summary>Writes an RGB colour into the material's "Appearance" property table (nothing for no colour).</summary>
        public static void SetColor(IMaterial material, Melmedex.Utilities.Color? color)
        {
            IMaterialPropertyData data = material?.GetPropertyByType("Appearance")?.MaterialPropertyDatas.FirstOrDefault();
            if (data == null || color == null) return;
            Melmedex.Utilities.Color c = color.Value;
            data.GetVariableByType("Red")?.SetDatum(0, c.Red, "", false);
            data.GetVariableByType("Green")?.SetDatum(0, c.Green, "", false);
            data.GetVariableByType("Blue")?.SetDatum(0, c.Blue, "", false);
        }
    }

}

namespace Melmedex.EngineeringData.Material
{
    /// <summary>Hands out the colours new materials get, in a fixed rotation.</summary>
    public class MaterialColorHandler
    {
        static readonly MaterialColorHandler _instance = new MaterialColorHandler();
        static readonly int[][] Palette = { new[] { 132, 139, 179 }, new[] { 166, 166, 166 }, new[] { 190, 190, 142 }, new[] { 125, 157, 125 }, new[] { 196, 140, 140 }, new[] { 142, 175, 196 } };
        int _next;
        public static MaterialColorHandler Instance() => _instance;
        public Melmedex.Utilities.Color NextColor() { int[] c = Palette[_next++ % Palette.Length]; return new Melmedex.Utilities.Color(c[0], c[1], c[2]); }
    }
}

namespace Melmedex.EngineeringData.DataResponder
{
    /// <summary>Runs the responses the data model attaches to a property table (none in the stand-in).</summary>
    public static class DataResponseController
    {
        public static void ExecutePropertyData(object context, object propertyData, bool force) { }
    }
}
