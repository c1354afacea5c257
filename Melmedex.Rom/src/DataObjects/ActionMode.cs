using Melmedex.Core.DataSpecs;

namespace Melmedex.Rom.DataObjects
{
    /// <summary>
    /// Labels align positionally with members: index 0 "Not Set" is None, 1 Production, 2
    /// Consumption. Keep both lists in step when editing.
    /// </summary>
    [Spec(OptionLabels = new string[] { "Not Set", "Production", "Consumption" })]
    internal enum ActionMode
    {
        /// <summary>
        /// Action Mode is not set or recognized.
        /// </summary>
        None = 0,
        /// <summary>
        /// Action Mode is Production.
        /// </summary>
        Production = 1,
        /// <summary>
        /// Action Mode is Consumption.
        /// </summary>
        Consumption = 2
    }
}
