using System;
using System.Collections.Generic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using static Melmedex.TurboSystem.VistaCommonTools.VistaRTDOptionTypes;

namespace Melmedex.TurboSystem.TSBase.Data
{
    /// <summary>
    /// Transfers geometry to the TurboFlow system. When the provider is retrieved, the data comes
    /// from this container's TurboGeometry.
    /// </summary>
    [DataEntity("VistaGeometry", Exposure = ExposureLevel.Low, Usage = SpecUsage.Input)]
    public class TFGeometryProvider : TransferDataObject
    {
        //The GeoData attribute and the method below are used to bring a "geometry transfer"
        //into this geometry object, even though most persistance is handled in the AFD and RTDs
        //What is stored in AFD/RTDs natively is a VistaReader--this attribute created with it
        //what is underneath geometry in the actual TF System, the entire response of the data
        //provider
        [SpecAttribute(Default = null, Usage = SpecUsage.DMInput, Exposure = ExposureLevel.Low, IsPersistent = true)]
        public string GeoData = null;

        [SpecAttribute(Usage = SpecUsage.DMInput, Exposure = ExposureLevel.Low, IsPersistent = true)]
        public List<Dictionary<string, string>> TransferData;
        
        public TFGeometryProvider(string name, DataObjectContainer container) : base(name, container) { }
        public TFGeometryProvider(DataReference sourceRef, DataObjectContainer container)
            : base(sourceRef, container) { }

        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {

            foreach (TurboGeometry geom in Container.GetDataObjectsByType<TurboGeometry>())
            {
                geom.UpdateTFGeometryTransferData(context);
                // Only the first TurboGeometry in the container is updated. If there is none,
                // nothing is updated and the stored transfer data is returned as it stands.
                break;
            }
            return GetDataReference();
        }
    }
}
