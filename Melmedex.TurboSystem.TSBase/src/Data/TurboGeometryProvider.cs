using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using System;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// DataProvider for TurboGeometry
    /// </summary>
    [DataEntity("TurboGeometry", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.ActionProvider)]
    public class TurboGeometryProvider : TransferDataObject
    {
        #region Properties
        /// <summary>
        /// Gets the INF filename.
        /// </summary>
        /// <value>The INF filename.</value>
        [Spec(Access = SpecAccess.Out, IsPersistent = false, Exposure = ExposureLevel.Hidden)]
        public DataReference INFFilename
        {
            get
            {
                // Each output property yields null when the data source is not a TurboGeometry, so
                // downstream components must allow for null.
                TurboGeometry dataSource = this.DataSource as TurboGeometry;
                if (dataSource != null)
                {
                    return dataSource.FileName;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the geometry filename.
        /// </summary>
        /// <value>The geometry filename.</value>
        [Spec(Access = SpecAccess.Out, IsPersistent = false, Exposure = ExposureLevel.Hidden)]
        public DataReference GeometryFilename
        {
            get
            {
                TurboGeometry dataSource = this.DataSource as TurboGeometry;
                if (dataSource != null)
                {
                    return dataSource.BGCaseFile;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the import options.
        /// </summary>
        /// <value>The import options.</value>
        [Spec(Access = SpecAccess.Out, IsPersistent = false, Exposure = ExposureLevel.Hidden)]
        public Dictionary<string, string> ImportOptions
        {
            get
            {
                TurboGeometry dataSource = this.DataSource as TurboGeometry;
                if (dataSource != null)
                {
                    // The options come from the data source on each read and are not persisted by
                    // this provider.
                    return dataSource.GetImportOptions();
                }
                return null;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="TurboGeometryProvider" /> class.
        /// </summary>
        /// <param name="sourceRef">The source reference.</param>
        /// <param name="container">The container.</param>
        public TurboGeometryProvider(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TurboGeometryProvider" /> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="container">The container.</param>
        public TurboGeometryProvider(string name, DataObjectContainer container) : base(name, container) { }
        #endregion

        #region Protected Functions

        /// <summary>
        /// This function is for the actual work of
        /// resolving data provider dependency.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="connectionKey">The connection key.</param>
        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            TurboGeometry dataSource;
            // The data source is fetched under the container read lock; the file work below runs
            // after the lock is released.
            using (context.ContainerReadLock(this.Container.ContainerReference))
            {
                dataSource = this.DataSource as TurboGeometry;
            }

            // The connection key must be registered in DataConnections, or the lookup throws; only
            // the INFFile connection builds the blade info file.
            if (DataConnections[connectionKey] == "INFFile")
            {
                //create/update the blade info file if needed
                return dataSource.CreateBladeInfoFile(context);
            }
            else
            {
                // Any other connection first saves the open geometry so the case file on disk is
                // current before it is handed on.
                dataSource.SaveIfOpen(context);
                if ((TurboGeometry.DataTransferType)dataSource.GeometryTransferOption == TurboGeometry.DataTransferType.BGD)
                {
                    // Only the BladeGenerator mode passes this provider's reference downstream;
                    // every other mode returns null, so no geometry is transferred.
                    return this.GetDataReference();
                }
            }
            return null;

        }

        #endregion

    }
}
