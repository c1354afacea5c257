/*
 * Exposes the mesh file of the TurboMesh behind DataSource as a transfer object, labelled with the
 * fixed pre-import type "GTM". When the data is retrieved, the mesh is first asked to write its
 * GTM file if required, so a consumer reading FileName afterwards gets a file that has been
 * written.
 */
using System;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("CFXMesh", Exposure = ExposureLevel.Low, Usage = SpecUsage.Input)]
    public class CFXMeshProvider : TransferDataObject, IPreImportableMesh
    {
        public CFXMeshProvider(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container) { }
        public CFXMeshProvider(string name, DataObjectContainer container) : base(name, container) { }

        #region Spec Source Data

        [SpecAttribute(Access = SpecAccess.Provide, IsPersistent = false, Exposure = ExposureLevel.Low)]
        public DataReference FileName
        {
            // Not persisted: each read goes back to the current TurboMesh, so the value follows
            // the mesh rather than a stored copy.
            get { return ((TurboMesh)DataSource).MeshFile; }
        }

        [SpecAttribute(Access = SpecAccess.Provide, IsPersistent = false, Exposure = ExposureLevel.Low)]
        public string PreFileType
        {
            get { return "GTM"; }
        }

        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            TurboMesh me = null;
            // Only the DataSource lookup runs under the container read lock; the file write
            // happens after the lock is released.
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                me = DataSource as TurboMesh;
            }
            me.WriteGTMFileIfRequired(context);
            return GetDataReference();
        }

        #endregion
    }
}
