/*
 * Registers a Polyflow data entity under its type string with unsupported exposure; both
 * constructors only hand the container to the base class and add no state.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System;

namespace Melmedex.Polyflow
{
    [DataEntity(PolyflowTransferMesh.Type, Exposure = ExposureLevel.Unsupported)]
	public class PolyflowTransferMesh : PFLDataObject
    {
        public const string Type = "PolyflowTransferMesh";

        // Creation Constructor
        public PolyflowTransferMesh(DataObjectContainer container) : base(container) { }
        /// <summary>
        /// The name argument is not stored or passed on; this constructor behaves like the
        /// container-only one.
        /// </summary>
        public PolyflowTransferMesh(string name, DataObjectContainer container) : base(container) { }
    }
}
