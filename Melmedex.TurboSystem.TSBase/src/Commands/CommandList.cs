/*
 * Three hidden commands in the Turbo namespace each make one kind of Vista blade design by
 * overriding the same two members of a shared base command. One member builds the main data object
 * inside a given container. The other returns the container type string for that variant. The
 * three classes differ only in the object type they build and in the suffix of that string.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    #region Create Bladedesign Containers

    [Command("CreateRTDBladeDesign", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class CreateRTDBladeDesignCommand : CreateVistaToolsBladeDesign
    {
        /// <summary>
        /// The name given gets " Source" added: "Stage1" gives a VistaRTDBladeDesign called "Stage1
        /// Source" in cont.
        /// </summary>
        public override DataObject CreateMainEntity(string name, DataObjectContainer cont)
        {
            return new VistaRTDBladeDesign(name + " Source", cont);
        }

        public override string GetContainerType()
        {
            return "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD";
        }
    }

    [Command("CreateCCDBladeDesign", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class CreateCCDBladeDesignCommand : CreateVistaToolsBladeDesign
    {
        public override DataObject CreateMainEntity(string name, DataObjectContainer cont)
        {
            return new VistaCCDBladeDesign(name + " Source", cont);
        }

        public override string GetContainerType()
        {
            // Same add-in prefix as the RTD variant; only the label after the colon changes.
            return "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD";
        }
    }

    [Command("CreateCCMBladeDesign", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    public class CreateCCMBladeDesignCommand : CreateVistaToolsBladeDesign
    {
        public override DataObject CreateMainEntity(string name, DataObjectContainer cont)
        {
            return new VistaCCMBladeDesign(name + " Source", cont);
        }

        public override string GetContainerType()
        {
            return "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM";
        }
    }

    #endregion
}
