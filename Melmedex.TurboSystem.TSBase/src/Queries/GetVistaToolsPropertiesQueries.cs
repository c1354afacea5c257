using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Queries
{
    /// <summary>
    /// <para> This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaRTD Blade Design container.  </para>
    /// </summary>
    [Query("GetVistaRTDProperties", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD", "GetVistaRTDBladeDesignProperties")]
    public class GetRTDPropertiesQuery : IQuery
    {
        /// <summary>
        /// Reference to a VistaRTD Blade Design container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Reference to the requested Data Entity
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                PropertiesEntity.Set(ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "VistaRTDBladeDesign")));
            }
        }
    }

    /// <summary>
    /// <para> This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaAFD Design container.  </para>
    /// </summary>
    [Query("GetVistaAFDDesignProperties", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign", "GetVistaAFDDesignProperties")]
    public class GetAFDDesignPropertiesQuery : IQuery
    {
        /// <summary>
        /// Reference to a VistaAFD Design container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Reference to the requested Data Entity
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                PropertiesEntity.Set(ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "VistaAFDDesign")));
            }
        }
    }

    /// <summary>
    /// <para> This query takes a container reference and returns the Data Entity which contains user settings and properties for the VistaAFD Analysis container.  </para>
    /// </summary>
    [Query("GetVistaAFDAnalysisProperties", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis", "GetVistaAFDAnalysisProperties")]
    public class GetAFDAnalysisPropertiesQuery : IQuery
    {
        /// <summary>
        /// Reference to a VistaAFD Analysis container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Reference to the requested Data Entity
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                PropertiesEntity.Set(ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "VistaAFDAnalysis")));
            }
        }
    }
}
