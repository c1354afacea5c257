using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.MatMLReaderWriter;
using Melmedex.EngineeringData.ContainerService;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Undoable command that deletes rows from a variable table and keeps the removed rows so undo
    /// can put them back.
    /// </summary>
    public class DeleteRows
    {
        /// <summary>
        /// Delete specified row in the distribution table and remove continuous independents if any
        /// </summary>
        /// <param name="context"></param>

        #region Parameters
        [Parameter]
        public DataReference thisObject;
        /// <summary>
        /// Row selector text, resolved to indexes through the table's row lookup.
        /// </summary>
        [Parameter]
        public String rowIndex;
        private List<int> rowIndexes;
        /// <summary>
        /// Always reset to false during execute, so rows are deleted and reinserted by their
        /// unsorted index whatever the caller passes.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool useSortedIndex;
        private List<IDatumColl> undoDatumColls;
        /// <summary>
        /// Set on the first execute, so a later execute reuses the same table without binding it
        /// again or rechecking suppression.
        /// </summary>
        private IVariableTable undoPropertyData = null;
        #endregion

        #region IExecutable Members

        ///<summary>
        ///Execute the DeleteRows Command.<para/>
        ///Delete specified row in the distribution table and remove continuous independents if any.
        /// </summary>
        /// <param name = "context">The context</param>

        // This method checks if the parameters are valid and retrieves VariableTable
        public void Execute(IFullContext context)
        {
            if (!Addin.hasInitialized)
                return;

            if (thisObject == null || rowIndex == null)
            {
                throw new ArgumentNullException();
            }

            // Check and set write lock on the container
            using (LockHelper.ContainerWriteLock(context, thisObject.Container))
            {
                IVariableTable propertyData = null;
                if (undoPropertyData != null)
                {
                    propertyData = undoPropertyData;
                }
                else
                {
                    propertyData = Util.TryBind<IVariableTable>(context, thisObject);
                    if (propertyData == null)
                    {
                        throw new ArgumentNullException();
                    }

                    if (Util.IsEntitySuppressedForEditing(context, thisObject))
                    {
                        return; // Do not undo this change
                    }

                    undoPropertyData = propertyData;
                }

                // An empty result throws the row-not-found error and leaves the table unchanged.
                rowIndexes = Util.FindRow(rowIndex, propertyData);
                useSortedIndex = false;
                if (rowIndexes.Count > 0)
                {
                    // Sorting ascending makes the saved rows line up with their indexes, which
                    // undo needs to reinsert them in the right order.
                    rowIndexes.Sort();
                    undoDatumColls = new List<IDatumColl>();
                    for (int i = 0; i < rowIndexes.Count; i++)
                    {
                        IDatumColl datumColl = propertyData.GetRow((uint)rowIndexes[i], useSortedIndex);
                        // A null row is skipped, which would shift later saved rows against their
                        // indexes during undo.
                        if (datumColl != null)
                            undoDatumColls.Add(datumColl);
                    }
                    DoDeleteRows(context, propertyData);
                }

                else
                    throw new ArgumentException(Locale.RowNotFound(rowIndex));
            }
        }

        // This method actually performs the job of editing the owner MaterialPropertyDataDataObject
        protected void DoDeleteRows(IFullContext context, IVariableTable propertyData)
        {
            // Delete the rows
            for (int i = rowIndexes.Count - 1; i >= 0; i--)
            {
                // Deleting from the highest index down keeps the lower indexes valid; deleting
                // rows 2 and 5 in ascending order would remove the old row 6 second.
                propertyData.RemoveRows((uint)rowIndexes[i], (uint)rowIndexes[i], useSortedIndex);
            }

            EDContainer edContainer = Util.GetEDContainer(context.Project, thisObject.Container, false);

            if (edContainer != null)
            {
                // Signal property changes on the MaterialPropertyDataDataObject, after removing the rows
                MaterialPropertyDataDataObject mpDataDataObj = edContainer.GetDataObject<MaterialPropertyDataDataObject>(thisObject.Name);
                if (mpDataDataObj != null)
                {
                    mpDataDataObj.SignalPropertyChanges();
                }
            }
        }

        /// <summary>
        /// Replays the deletion on the table saved by execute, using the indexes saved there.
        /// </summary>
        public void Redo(IFullContext context)
        {
            // Check and set write lock on the container
            using (LockHelper.ContainerWriteLock(context, thisObject.Container))
            {
                if (rowIndexes.Count > 0)
                {
                    DoDeleteRows(context, undoPropertyData);
                }
            }
        }

        public void Undo(IFullContext context)
        {
            // Check and set write lock on the container
            using (LockHelper.ContainerWriteLock(context, thisObject.Container))
            {
                // Ascending reinsertion restores each row to its original position; with rows 2
                // and 5, row 2 goes back first, so index 5 again points where it did before.
                for (int i = 0; i < rowIndexes.Count; i++)
                {
                    undoPropertyData.InsertRow(rowIndexes[i], undoDatumColls[i]);
                }

                EDContainer a2Container = Util.GetEDContainer(context.Project, thisObject.Container, false);

                // Signal property changes on the MaterialPropertyDataDataObject
                MaterialPropertyDataDataObject mpDataDataObj = a2Container.GetDataObject<MaterialPropertyDataDataObject>(thisObject.Name);
                if (mpDataDataObj != null)
                {
                    mpDataDataObj.SignalPropertyChanges();
                }
            }
        }

        #endregion
    }
}
