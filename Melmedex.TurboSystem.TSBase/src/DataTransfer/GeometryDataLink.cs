#pragma warning disable 1591 // start

namespace Melmedex.TurboSystem.TSBase.DataTransfer
{
    using Core.DataModel.DataObjects;
    using Core.DataSpecs;
    using Melmedex.CFX.Foundation.DataTransfer;

    /// <summary>
    /// Link to a geometry provider. The Geometry is contained within a BladeArrayProfile.
    /// </summary>
    [Melmedex.Core.DataModel.DataEntity(Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Output)]
    public class GeometryDataLink : DataLink
    {
        /// <summary>
        /// The type of the data entity referenced by this link
        /// </summary>
        [Melmedex.Core.DataSpecs.Spec]
        public string DataEntityType;

        /// <summary>Initializes a new instance of the <see cref="GeometryDataLink" /> class.
        /// Initializes a default link.
        /// </summary>
        /// <param name="name">The name for the new data object.</param>
        /// <param name="container">The container in which the new data object resides.</param>
        public GeometryDataLink(string name, DataObjectContainer container) : base(name, container)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GeometryDataLink" /> class.
        /// Creates a new instance of a link for a geometry.
        /// </summary>
        /// <param name="name">The name for the new data object.</param>
        /// <param name="container">The container in which the new data object resides.</param>
        /// <param name="entity">The data entity referenced by this link</param>
        /// <param name="dataEntityType">The type of the referenced data entity</param>
        public GeometryDataLink(string name, DataObjectContainer container, Melmedex.Core.DataModel.DataReference entity, string dataEntityType) : base(name, container, entity, null)
        {
            // DataEntityType is set before the checks so that the exception message can report the
            // rejected value.
            DataEntityType = dataEntityType;
            // Only the exact, case-sensitive strings "TurboGeometry" and "Geometry" are accepted;
            // any other value, including null or an empty string, makes the constructor throw.
            if (DataEntityType == "TurboGeometry")
            {
                // A TurboGeometry source yields its data as an INF file, so the link's DataType
                // must be set to "INFFile".
                DataType = "INFFile";
            }
            else if (DataEntityType == "Geometry")
            {
                // A plain Geometry source yields a blade profile, so the link's DataType must be
                // set to "BladeProfileGeometry".
                DataType = "BladeProfileGeometry";
            }
            else
            {
                throw new System.ApplicationException("Unknown DataEntity type " + DataEntityType);
            }
        }
    }
}
#pragma warning restore 1591
