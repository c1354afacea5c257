/*
 * Adds an engineering-data item to the favorites list held by Addin.Favorite, then publishes a
 * FavoriteChanged event and waits for it to be handled. Execute and Redo both run the
 * reference-based overload on the Material parameter. Undo passes the same reference to
 * DeleteFromFavorite's removal routine. The reference-based overload reads the item under a
 * container read lock, works out the source, and acts only on materials. The string-based overload
 * takes no lock and acts only when the type is Material.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using System;
using CommandAttribute = Melmedex.Core.Commands.CommandAttribute;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Adds an item to the Favorites item list.</para>
    /// </summary>
    [CommandAttribute("AddToFavorites", Exposure = ExposureLevel.Core)]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "AddToFavorites")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "AddToFavorites")]
    public partial class AddToFavorite : ICommand, ICommandBase, IUndoRedo
    {
        /// <summary>
        /// Add a piece of favorite item.
        /// </summary>
        /// <param name="context">Command context.</param>
        internal static void DoAddToFavorite(IProtectedContext context, DataReference drItem)
        {
            // Starts empty and is assigned only on the Material path; Load, BeamSection and other
            // types never use it.
            string container_source = string.Empty;

            // The read lock covers the container lookup, binding, adding and publishing; the using
            // block releases it on every early return too.
            using (LockHelper.ContainerReadLock(context, drItem.Container))
            {
                EDContainer edContainer = Util.GetEDContainer(context, drItem.Container, false);
                if (drItem.Type == "Material")
                {
                    IMaterial matl = context.Project.Bind<IMaterial>(drItem);
                    // When neither the material nor its container gives a source, the method
                    // returns without adding or publishing, so the favorites stay unchanged.
                    if (string.IsNullOrEmpty(matl.UniqueSource(context)) &&
                        string.IsNullOrEmpty(edContainer.Source))
                        return;
                    // The material's own source wins and the container source is the fallback; for
                    // example, an empty material source with a container source of "X" yields "X".
                    container_source = string.IsNullOrEmpty(matl.UniqueSource(context))
                        ? edContainer.Source
                        : matl.UniqueSource(context);

                    Addin.Favorite.AddItem(container_source, edContainer.Format, matl.DisplayName,
                        EngineeringDataType.Material);

                    // The event carries both the item reference and the reference of the container
                    // it came from.
                    EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", new[] { drItem }, edContainer.ContainerReference);
                    context.EventManager.PublishAndWait(evt);
                }
                else if (drItem.Type == "Load")
                {
                    // Loads are not supported yet.
                    return;
                }
                else if (drItem.Type == "BeamSection")
                {
                    // BeamSection is not supported yet.
                    return;
                }
            }
        }

        /// <summary>
        /// Has no lock and no source fallback, and silently ignores non-Material types;
        /// DeleteFromFavorite.Undo calls it with that command's Source, Format and Name.
        /// </summary>
        internal static void DoAddToFavorite(IProtectedContext context, string source, string format, string name, EngineeringDataType type)
        {
            if (type == EngineeringDataType.Material) 
            {
                Addin.Favorite.AddItem(source, format, name, type);
                // Unlike the reference overload, this event names only the favorites container,
                // not an item.
                context.EventManager.PublishAndWait(new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Addin.Favorite.ContainerReference));
            }
        }

        /// <summary>
        /// Command Execute.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Execute(IFullContext context)
        {
            DoAddToFavorite(context, Material);
        }

        /// <summary>
        /// Command Redo.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Redo(IFullContext context)
        {
            DoAddToFavorite(context, Material);
        }

        /// <summary>
        /// Command Undo.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Undo(IFullContext context)
        {
            // Reverses Execute by removing the entry through the same Material reference, under a
            // write lock on its container.
            DeleteFromFavorite.DoDeleteFromFavorite(context, Material);
        }

        #region "Not part of UI Guidelines"
        /// <summary>
        /// <para>The item which will be added to Favorites item list.</para>
        /// </summary>
        [ParameterAttribute]
        public DataReference Material;
        #endregion
    }
}
