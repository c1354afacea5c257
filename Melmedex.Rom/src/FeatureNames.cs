/*
 * Holds string constants naming features; each value is the member name prefixed with "Rom.", so
 * code can refer to features by constant.
 */
namespace Melmedex.Rom
{
    public static class FeatureNames
    {
        public const string DcsSnapshotProduction = "Rom.DCSSnapshotProduction";
        public const string RemoveParameterLocks = "Rom.RemoveParameterLocks";
        public const string MultiphysicsProduction = "Rom.MultiphysicsProduction";
        public const string ExportTBLearningData = "Rom.ExportTBLearningData";
    }
}
