using Melmedex.Core.DataSpecs;

namespace Melmedex.Rom.Data
{
    /// <summary>
    /// Option labels map by position to enum values, so reorder both together.
    /// </summary>
    [Spec(OptionLabels = new string[] { "Not Set", "Field" })]
    public enum ResultType
    {
        /// <summary>
        /// Result Type is not set or recognized.
        /// </summary>
        None = 0,
        /// <summary>
        /// Result Type is a Field.
        /// </summary>
        Field = 1
    }
}
