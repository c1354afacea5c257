/*
 * Declares an internal data entity that holds three file data references and a unit system string,
 * and sets its TransferDataObject from the inherited GetDataReference call whichever constructor
 * builds it.
 */
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.DataTransfer;


namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    /// <summary>
    /// Just pass the names of the files needed to run the wave diffraction analysis and let it take
    /// care of the rest.
    /// </summary>
    [DataEntity(
        "GeneratedMeshOutputForAQWAModelProvider",
         Usage = SpecUsage.Internal,
         Exposure = ExposureLevel.Advanced)]
    public class GeneratedMeshOutputForAQWAModelProvider: DataTransferProvider
    {
        [Spec(
         Usage = SpecUsage.Internal,
         Exposure = ExposureLevel.Normal,
         Access = SpecAccess.Both)]
        public DataReference PMDBFile;

        [Spec(
        Usage = SpecUsage.Internal,
        Exposure = ExposureLevel.Normal,
        Access = SpecAccess.Both)]
        public DataReference ACMOFile;

        [Spec(
        Usage = SpecUsage.Internal,
        Exposure = ExposureLevel.Normal,
        Access = SpecAccess.Both)]
        public DataReference Mechdb;


        /// <summary>
        /// Unlike the three file references, which use Normal exposure, the unit system is marked
        /// Advanced.
        /// </summary>
        [Spec(
        Usage = SpecUsage.Internal,
        Exposure = ExposureLevel.Advanced,
        Access = SpecAccess.Both)]
        public string UnitSystem;

        public GeneratedMeshOutputForAQWAModelProvider(string name) : base(name)
        {
            // Both constructors make this same assignment after the base constructor has run, so a
            // change to how TransferDataObject is set must be made in each.
            TransferDataObject = GetDataReference();
        }

        /// <summary>
        /// Same as the name-only constructor, but also hands the container to the base class.
        /// </summary>
        public GeneratedMeshOutputForAQWAModelProvider(string name, DataObjectContainer container) : base(name, container)
        {
            TransferDataObject = GetDataReference();
        }
    }
}
