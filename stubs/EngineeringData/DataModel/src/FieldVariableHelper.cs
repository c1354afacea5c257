// Engineering Data data-model stand-in: helpers on field variables.
namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>Field variables of property tables (e.g. Temperature).</summary>
    public static class FieldVariableHelper
    {
        /// <summary>The name a field variable shows in the toolbox.</summary>
        public static string Alias(Melmedex.EngineeringData.DataModel.FieldVariableData fieldVariable) => fieldVariable?.Name;
        /// <summary>Brings the field variables of a table in line with its material (nothing to do in the stand-in).</summary>
        public static void SyncPropertyData(object table, object material) { }
    }

    /// <summary>Feature flags of property tables: every table is enabled in the stand-in.</summary>
    public static class FeatureHelper
    {
        public static bool IsEnabled(object table) => true;
    }
}
