/*
 * Keeps the old journaled DeleteFromFavorites call working by forwarding the Material reference to
 * DeleteFromFavoritesInvoker, with every other argument null.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    [Command("DeleteFromFavoriteDeprecated", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.DeprecatedExposure)]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "DeleteFromFavorites")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "DeleteFromFavorites")]
    public partial class DeleteFromFavoriteDeprecated: ICommand
    {
        [Parameter]
        public DataReference Material;

        /// <summary>
        /// Deprecated version for OO journals.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // InvokeAndWait blocks until the forwarded command has completed; the four nulls leave
            // its other parameters unset.
            DeleteFromFavoritesInvoker.InvokeAndWait(context, Material
                , null
                , null
                , null
                , null);
        }
    }
}
