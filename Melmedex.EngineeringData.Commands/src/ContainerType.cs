using System;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Enum of engineering data container types.
    /// </summary>
    public enum ContainerType
    {
        /// <summary>
        /// Project container.
        /// </summary>
        Project = 0,
        /// <summary>
        /// Meta-content container.
        /// </summary>
        MetaContent = 1,
        /// <summary>
        /// External library container.
        /// </summary>
        ExternalLibrary = 2,
        /// <summary>
        /// Favorites container.
        /// </summary>
        FavoriteItemsContainer = 3,
        /// <summary>
        /// Generated chart data
        /// </summary>
        GeneratedChartData = 4,
        /// <summary>
        /// Curve fit container.
        /// 
        /// Should not be used.  Provided for "enhancement" support only.
        /// </summary>
        CurveFit = 5
    }
}
