/*
 * Hidden command registered under two journaling names for the MaterialPropertyData
 * DeleteMaterialPropertyData method. It does no work itself: it passes its single data reference
 * to the DeleteMaterialPropertyData command and waits for that command to finish.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Deprecated version for OO journals.
    /// </summary>
    [Command(Exposure = ExposureLevel.Hidden)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data",
                "MaterialPropertyData", "DeleteMaterialPropertyData")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library",
                "MaterialPropertyData", "DeleteMaterialPropertyData")]
    public class DeleteMaterialPropertyDataDeprecated
    {
        [Parameter]
        public DataReference MaterialPropertyData;

        public void Execute(IFullContext context)
        {
            // No null check or lock is taken here, so MaterialPropertyData reaches the invoked
            // command exactly as given.
            DeleteMaterialPropertyData.InvokeAndWait(context, MaterialPropertyData);
        }
    }
}
