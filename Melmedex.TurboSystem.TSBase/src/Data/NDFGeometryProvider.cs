/*
 * Exposes the NDF output file of a TurboGeometry data source as a project-level data entity. The
 * name-based constructor binds to a TurboGeometry in the container, the NDFFile property reads
 * that geometry's current file reference, and retrieval saves the geometry and builds a new NDF
 * file.
 */
using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation.Data;


namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// This Data-Entity provides the output .ndf file for SC.
    /// </summary>
    [DataEntity("NDFGeometry", Exposure = ExposureLevel.Project, Usage = SpecUsage.InternalOutput)]
    public class NDFGeometryProvider : TransferDataObject
    {
        /// <summary>
        /// Not persisted; it yields null whenever the source is missing or not a TurboGeometry.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Project, IsPersistent = false, Access = SpecAccess.Publish)]
        public DataReference NDFFile
        {
            get
            {
                TurboGeometry geometryInstance = DataSource as TurboGeometry;
                if (geometryInstance != null)
                    return geometryInstance.NDFFile;
                return null;
            }
        }


        public NDFGeometryProvider(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container)
        { }

        public NDFGeometryProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
            TurboGeometry geo = null;
            // Takes only the first TurboGeometry the container yields; with none, DataSourceRef
            // stays unset.
            foreach (TurboGeometry geometry in container.GetDataObjectsByType<TurboGeometry>())
            {
                geo = geometry;
                break;
            }
            if (geo != null)
                DataSourceRef = geo.GetDataReference();
        }

        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            TurboGeometry geometryInstance = null;
            // The lock covers only resolving the source; saving and file creation run after it is
            // released.
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                geometryInstance = DataSource as TurboGeometry;
            }
            if (geometryInstance == null)
                return null;
            // The geometry is saved before the file is created, and a null is returned for any
            // transfer option other than NDF.
            geometryInstance.SaveIfOpen(context);

            if (geometryInstance.GeometryTransferOption == TurboGeometry.DataTransferType.NDF)
            {
                return geometryInstance.CreateNDFFile(context);
            }
            else
                return null;
        }
    }
}
