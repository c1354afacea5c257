using Melmedex.Core.DataSpecs;

namespace Melmedex.Rom.Data
{
    /// <summary>
    /// Option labels are matched to enum members by position, so "Not Set" must stay first for None
    /// = 0. Adding a member needs a label at the same index.
    /// </summary>
    [Spec(OptionLabels = new string[] { "Not Set", "Node", "Element", "Face", "Edge" })]
    public enum SupportEntityType
    {
        /// <summary>
        /// Support entity type is not recognized.
        /// </summary>
        None = 0,
        /// <summary>
        /// Support entity type is Node.
        /// </summary>
        Node = 1,
        /// <summary>
        /// Support entity type is Element.
        /// </summary>
        Element = 2,
        /// <summary>
        /// Support entity type is Face.
        /// </summary>
        Face = 3,
        /// <summary>
        /// Support entity type is Edge.
        /// </summary>
        Edge = 4
    }
}
