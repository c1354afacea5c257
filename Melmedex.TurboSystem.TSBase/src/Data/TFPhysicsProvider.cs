/*
 * Holds persisted physics data in TransferData, as string keys mapped to string lists. Retrieval
 * does no refresh and only returns this object's reference, so consumers see TransferData exactly
 * as other code last stored it.
 */
using System;
using System.Collections.Generic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("VistaTFPhysics", Exposure = ExposureLevel.Low, Usage = SpecUsage.Input)]
    public class TFPhysicsProvider : TransferDataObject
    {

        //This dictionary gathers all of the necessary RTD information
        //for the TurboFlow System, when the provider is retrieved
        [SpecAttribute(Usage = SpecUsage.DMInput, Exposure = ExposureLevel.Low, IsPersistent = true)]
        public Dictionary<string, List<string>> TransferData;
        
        
        public TFPhysicsProvider(string name, DataObjectContainer container) : base(name, container) { }
        public TFPhysicsProvider(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container) { }

        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            return GetDataReference();
        }
    }
}
