/*
 * Supplies an external data component's input as a global, exposed entity, can gather its Files
 * and TransferFile into one set for transfer, and answers no when asked whether it may signal
 * modification after its first connection.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Core;
using Melmedex.Utilities.Collections;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DesignPoints;


namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// Provides the external data input for an external data component
    /// </summary>
    [DataEntity("ExternalDataInput", Usage = SpecUsage.Output, Exposure=ExposureLevel.Exposed, IsGlobal = true)]
    public class ExternalDataInput : ComponentDataTransferProvider, ITransferable
    {
        public ExternalDataInput(string name, DataObjectContainer container) : base(name, container) { }
        
        #region Public Methods
        public Set<DataReference> GetTransferFiles()
        {
            // The result is never null: when neither Files nor TransferFile is populated, an empty
            // set is returned.
            Set<DataReference> files = new Set<DataReference>();
            // A null or empty Files collection is skipped, so only TransferFile can contribute in
            // that case.
            if (this.Files != null && this.Files.Count > 0)
            {
                files.AddMany(this.Files);        
            }
            if (this.TransferFile != null)
            {
                files.Add(this.TransferFile);
            }
            return files;
        }
        #endregion

        #region Protected Methods
        protected internal override bool CanSignalModifiedAfterFirstConnection()
        {
            // Returns false unconditionally, whatever the connection state.
            return false;
        }
        #endregion   
    }
}
