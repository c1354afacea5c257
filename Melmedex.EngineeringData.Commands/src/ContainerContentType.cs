using System;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Enum <see cref="ContainerContentType"/> classifies the containers based on their content.
    /// </summary>
    [Flags]
    public enum ContainerContentType
    {
        Unknown = 0,
        Material = 1,
        Load = 2,
        BeamSection = 4,
        /// <summary>
        /// Equals 7, every defined flag combined (1 | 2 | 4).
        /// </summary>
        All = 3 | 4
    }
}
