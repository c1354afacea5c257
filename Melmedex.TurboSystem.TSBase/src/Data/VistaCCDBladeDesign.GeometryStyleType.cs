/*
 * Nests inside the partial VistaCCDBladeDesign class an enum of the two geometry styles, with
 * display labels supplied through a Spec attribute.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.TurboSystem.CCDInterface;
    using Melmedex.TurboSystem.VistaCommonTools;

    public partial class VistaCCDBladeDesign : VistaToolsDataObject, IVistaCCDBladeDesign, IVistaToolsExport, IVistaToolsBGDImport
    {
        /// <summary>
        /// Two labels are given for the two members, listed in the same order.
        /// </summary>
        [Spec(OptionLabels=new string[] { "Interactive", "Parametric (obsolete)" })]
        public enum GeometryStyleType
        {
            Interactive,
            Parametric
        }
    }
}
