using System;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// An instance of ExternalModelOutputProvider can be added to a component that "imports" data from an external source to format, import and copy
    /// a list of files and folders produced by a external-data-generation-caused in accordance to parameter values to read in to MELMEDEX Workbench schematic as input of another component.
    /// dataObject that will allow a component to transfer data to another component.
    /// </summary>
    [DataEntity(ExternalModelOutputProvider.Type, Exposure = ExposureLevel.Hidden, Usage = SpecUsage.Input)]
    public sealed class ExternalModelOutputProvider : DataTransferProvider, ICopyableToContainer
    {
        /// <summary>
        /// The data type must match the Type in the DataEntity attibute
        /// above for the binding to work properly.
        /// </summary>
        public const string Type = "ExternalModelOutputProvider";

        /// <summary>
        /// Decides which acquire path AcquireDataConnection takes.
        /// </summary>
        private bool signalModifiedDuringAcquire;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalModelOutputProvider"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        public ExternalModelOutputProvider(string name)
            : base(name)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalModelOutputProvider"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container in which to create the new object.</param>
        public ExternalModelOutputProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
            
        }

        /// <summary>
        /// The default is false, so unless it is set, acquiring only adds a data connection.
        /// </summary>
        [Spec(Default = false)]
        public bool SignalModifiedDuringAcquire
        {
            get
            {
                return this.signalModifiedDuringAcquire;
            }
            set
            {
                this.signalModifiedDuringAcquire = value;
            }
        }

        /// <inheritdoc/>
        DataReference ICopyableToContainer.CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // The flag is copied into the new provider's field through the object initializer.
            ExternalModelOutputProvider copy = new ExternalModelOutputProvider(this.Name, container){ signalModifiedDuringAcquire = this.SignalModifiedDuringAcquire };

            if (this.TransferDataObject != null)
            {
                // TryBind gives null when the reference does not bind to an ExternalModelOutput.
                // The copy then keeps no transfer object.
                ExternalModelOutput externalDataOutputSrc = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ExternalModelOutput>(this.TransferDataObject);
                if (externalDataOutputSrc != null)
                {
                    // copyArgs is passed on unchanged and must be CopyToContainerArguments, or
                    // ExternalModelOutput.CopyToContainer throws.
                    copy.TransferDataObject = externalDataOutputSrc.CopyToContainer(container, copyArgs);
                }
            }

            return copy.GetDataReference();
        }

        /// <inheritdoc/>
        protected internal override Guid AcquireDataConnection(string transferDataType)
        {
            // When the flag is true, the base acquire is used instead of only adding a connection.
            if (this.signalModifiedDuringAcquire)
            {
                return base.AcquireDataConnection(transferDataType);
            }

            // When the flag is false, a new data connection is added and its Guid is returned.
            return this.AddDataConnection(transferDataType);
        }
    }
}
