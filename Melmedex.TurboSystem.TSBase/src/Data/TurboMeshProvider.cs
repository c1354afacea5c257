/*
 * Provider data object for TurboMesh that exposes the mesh file of its TurboMesh data source as a
 * read-only, non-persisted property.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("TurboMesh", Usage = SpecUsage.AppliesToGroup, Exposure = ExposureLevel.AllVaries)]
    public class TurboMeshProvider : ProviderDataObject
    {

        [Spec(Access = SpecAccess.ReadOnly, IsPersistent = false, Exposure = ExposureLevel.AllVaries)]
        public DataReference FileName
        {
            // If DataSource is not a TurboMesh, the as-cast yields null and this access throws
            // NullReferenceException.
            get { return (DataSource as TurboMesh).MeshFile; }
        }

        public TurboMeshProvider(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container)
        {
        }

        public TurboMeshProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
        }
    }
}
