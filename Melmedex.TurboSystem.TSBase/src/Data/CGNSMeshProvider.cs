/*
 * Exposes the CGNS file of the TurboMesh behind DataSource as a transfer object, with a file type
 * of "Cgns" and a dimension of 3. Retrieval reads DataSource under a container read lock, then has
 * the mesh write its CGNS file if required before returning this object's own reference, so
 * MeshFile names a file that has been written.
 */
using System;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("FluentImportable", Exposure = ExposureLevel.Low, Usage = SpecUsage.Input)]
    public class CGNSMeshProvider : TransferDataObject
    {
        #region Spec Source Data

        [SpecAttribute(Access = SpecAccess.Provide, IsPersistent = false, Exposure = ExposureLevel.Low)]
        public DataReference MeshFile
        {
            get { return ((TurboMesh)DataSource).CGNSFile; }
        }

        [SpecAttribute(IsOptional = true, Access = SpecAccess.Provide, Exposure = ExposureLevel.None)]
        public string FileType = "Cgns";

        [SpecAttribute(IsOptional = true, Access = SpecAccess.Provide, Exposure = ExposureLevel.None)]
        public int Dimension = 3;

        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            TurboMesh me = null;
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                me = DataSource as TurboMesh;
            }
            me.WriteCGNSFileIfRequired(context);
            return GetDataReference();
        }

        
        #endregion
        
        public CGNSMeshProvider(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container) { }
        public CGNSMeshProvider(string name, DataObjectContainer container) : base(name, container) { }
    }
}
