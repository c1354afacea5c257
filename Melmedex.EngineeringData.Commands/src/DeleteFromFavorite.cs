using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using System;
using System.ComponentModel;
using CommandAttribute = Melmedex.Core.Commands.CommandAttribute;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Events;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Removes an item from the Favorite items list.</para>
    /// </summary>
    /// <example>
    /// <para>
    /// The following example gets the list of favorites from Engineering Data.
    /// It then selects and deletes the "Gray Cast Iron" material from the list.
    /// </para>
    /// <code>
    /// favorites = EngData.LoadFavoriteItems()
    /// matl = favorites.GetMaterial(Name="Gray Cast Iron")
    /// EngData.DeleteFromFavorites(
    ///     Material=matl,
    ///     Type="Material")
    /// </code>
    /// </example>
    [CommandAttribute("DeleteFromFavorites", Exposure = ExposureLevel.Core)]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "RemoveFromFavorites")]
    [Melmedex.Core.DataModel.DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "RemoveFromFavorites")]
    public partial class DeleteFromFavorite : ICommand, ICommandBase, IUndoRedo
    {
        /// <summary>
        /// A write lock is held on the item's container for the whole removal and event, unlike the
        /// add path, which takes only a read lock.
        /// </summary>
        internal static void DoDeleteFromFavorite(IFullContext context, DataReference entity)
        {
            using (LockHelper.ContainerWriteLock(context, entity.Container))
            {
                Addin.Favorite.RemoveItem(context, entity);
                // The event is raised even if the item was not in the list, so listeners may
                // refresh with nothing changed.
                EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", entity.Container);
                context.EventManager.PublishAndWait(evt);
            }
        }

        /// <summary>
        /// This overload takes no lock and, unlike its add counterpart, does not filter on type;
        /// the type is passed through to RemoveItem.
        /// </summary>
        internal static void DoDeleteFromFavorite(IFullContext context, string source, string name, EngineeringDataType type)
        {
            Addin.Favorite.RemoveItem(source, name, type);
            EDAStandardDataEvent evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Addin.Favorite.ContainerReference);
            context.EventManager.PublishAndWait(evt);
        }

        /// <summary>
        /// Command DeleteFromFavorite execution.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Execute(IFullContext context)
        {
            // A data reference wins over the loose fields. When it is null and either Source or
            // Name is empty, nothing is removed and no event is raised.
            if (Material != null)
            {
                // we are deleting a material or mixture
                DoDeleteFromFavorite(context, Material);
            }
            else if (!string.IsNullOrEmpty(Source) && !string.IsNullOrEmpty(Name))
            {
                // We may be deleting a material or a load.
                // Loads are not supported at the moment
                DoDeleteFromFavorite(context, Source, Name, Type);
            }
        }

        /// <summary>
        /// Command DeleteFromFavorite Redo.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Redo(IFullContext context)
        {
            // Redo must follow the same order of checks as Execute so it repeats the removal that
            // Execute made.
            if (Material != null)
            {
                // we deleting a material or mixture
                DoDeleteFromFavorite(context, Material);
            }
            else if (!string.IsNullOrEmpty(Source) && !string.IsNullOrEmpty(Name))
            {
                // We may be deleting a material or a load.
                // Loads are not supported at the moment
                DoDeleteFromFavorite(context, Source, Name, Type);
            }
        }

        /// <summary>
        /// Command DeleteFromFavorite Undo.
        /// </summary>
        /// <param name="context">Command context.</param>
        public void Undo(IFullContext context)
        {
            // Undo also requires Format, because the re-add needs it, while Execute does not. A
            // command given only Source and Name can be executed, but its undo does nothing.
            if (Material != null)
            {
                // we are undoing the deletion of a material or mixture
                AddToFavorite.DoAddToFavorite(context, Material);
            }
            else if (!string.IsNullOrEmpty(Source) && !string.IsNullOrEmpty(Format) && !string.IsNullOrEmpty(Name))
            {
                // We may be undoing the deletion of a material or a load.
                // Loads are not supported at the moment
                AddToFavorite.DoAddToFavorite(context, Source, Format, Name, Type);
            }
        }

        #region "Not part of UI Guidelines"
        /// <summary>
        /// <para>
        /// A DataReference to the Material to delete.
        /// </para>
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public DataReference Material;

        /// <summary>
        /// <para>
        /// The location of the file that contains the item on disk.
        /// </para>
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public string Source;

        /// <summary>
        /// <para>
        /// The format of the file that contains the item.
        /// </para>
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public string Format;

        /// <summary>
        /// <para>
        /// The name of the item to delete.
        /// </para>
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public string Name;

        /// <summary>
        /// <para>
        /// The type of the object to delete.
        /// This is either a Material or a Mixture.
        /// </para>
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public Melmedex.EngineeringData.Utilities.EngineeringDataType Type;
        #endregion
    }
}
