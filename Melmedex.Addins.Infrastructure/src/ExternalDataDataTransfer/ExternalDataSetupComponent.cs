using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.DataTransfer;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// This class provides the external data setup component.
    /// </summary>
    [DataEntity(ExternalDataSetupDataTransferProvider.Type, Exposure = default(ExposureLevel), Usage = default(SpecUsage), MemberApplicabilityHandler = typeof(ExternalLoadSetupComponentApplicabilityHandler))]
    public sealed class ExternalDataSetupDataTransferProvider : DataTransferProvider, ICopyableToContainer
    {
        /// <summary>
        /// Must match the type named in the DataEntity attribute above, or binding to this class
        /// fails.
        /// </summary>
        public const string Type = "ExternalDataSetup";

        /// <summary>
        /// File Import Type to 'By Copy'.
        /// </summary>
        public const string Copy = "By Copy";

        /// <summary>
        /// File Import Type to 'By Reference'.
        /// </summary>
        public const string ByReference = "By Reference";

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataSetupDataTransferProvider"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        public ExternalDataSetupDataTransferProvider(string name)
            : base(name)
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalDataSetupDataTransferProvider"/> class
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container in which to create the new object.</param>
        public ExternalDataSetupDataTransferProvider(string name, DataObjectContainer container)
            : base(name, container)
        {
        }


        /// <summary>
        /// Configuration of copy settings.
        /// </summary>
        [Spec(Label = "Files Import Type", Group = "Import Settings", Default = Copy, OptionLabels = new string[] { Copy, ByReference}, Options = new string[] { Copy, ByReference}, IsParameterizable = false, Exposure = default(ExposureLevel), Usage = default(SpecUsage))]
        public string ImportType { get; set; }

        /// <inheritdoc/>
        DataReference ICopyableToContainer.CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // The copy takes the same name in the target container. Its transfer object is
            // deep-copied below.
            ExternalDataSetupDataTransferProvider copy = new ExternalDataSetupDataTransferProvider(this.Name, container);
            copy.ImportType = this.ImportType;

            if (this.TransferDataObject != null)
            {
                // TryBind gives null when the reference does not bind to an ExternalDataOutput. In
                // that case the copy keeps no transfer object.
                ExternalDataOutput externalDataOutputSrc = Melmedex.Core.Commands.CurrentContext.AsQueryContext.Project.TryBind<ExternalDataOutput>(this.TransferDataObject);
                if (externalDataOutputSrc != null)
                {
                    // copyArgs is passed on unchanged. ExternalDataOutput.CopyToContainer throws
                    // if it is null or not CopyToContainerArguments.
                    copy.TransferDataObject = externalDataOutputSrc.CopyToContainer(container, copyArgs);
                }
            }

            return copy.GetDataReference();
        }

        /// <inheritdoc/>
        public override void Reset()
        {
            // Reset returns ImportType to "By Copy", the same value as the spec default.
            this.SetProperty("ImportType", Copy);
        }

        /// <inheritdoc/>
        protected internal override Guid AcquireDataConnection(string transferDataType)
        {
            // Always adds a new data connection and never calls the base acquire.
            // ExternalModelOutputProvider does this only while its flag is false.
            return this.AddDataConnection(transferDataType);
        }
    }

    /// <summary>
    /// This class provides the applicability handler of the external data setup specs.
    /// </summary>
    public class ExternalLoadSetupComponentApplicabilityHandler
    {
        /// <summary>
        /// This is a static applicability handler method that will get picked by the framework to determine the applicability member list.
        /// </summary>
        /// <param name="typeSpec">TypeSpec for which the applicability is being evaluated.</param>
        /// <param name="obj">Object for which TypeSpecs are being evaluated.</param>
        /// <param name="data">Runtime data for the data components of the entity.</param>
        /// <param name="context">Query Context.</param>
        /// <returns>Array of applicable members of TypeSpec</returns>
        public static string[] GetApplicableMembers(TypeSpec typeSpec, object obj, Dictionary<string, object> data, Melmedex.Core.Commands.IQueryContext context)
        {
            //External Data Setup component specs for identification.
            List<string> applicableMembers = new List<string>() { "ImportType" };

            // Only ImportType is applicable, whatever typeSpec, obj or data are passed.
            return applicableMembers.ToArray();
        }

    }
}
