/*
 * Deletes one material variable from the property data that owns it, along with any parameter
 * links on it. Execute returns early if the add-in isn't initialized. Otherwise it holds a
 * container write lock for the whole operation, binds the variable, stops if the entity is
 * suppressed for editing, and then calls DoDeletePropertyDataVariable. That method first clears
 * the variable's parameters through DeletePropertyDataVariableParameters. It then removes the
 * variable from its owner, handles field variables, deletes the backing data object and refreshes
 * the owner's values.
 */
using System;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Deletes an additional variable in the property data from a material property.
    /// </summary>
    [Command(Exposure = ExposureLevel.Visible)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data",
                "MaterialVariable", "Delete")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library",
                "MaterialVariable", "Delete")]
    public class DeletePropertyDataVariable
    {
        // Parameters
        [Parameter]
        public DataReference Variable;

        public void Execute(IFullContext context)
        {
            // When the add-in hasn't initialized, the command returns without error and changes
            // nothing.
            if (!Addin.hasInitialized)
                return;

            if (Variable == null)
            {
                // A null reference is reported as ArgumentNullException with no parameter name.
                throw new ArgumentNullException();
            }

            // Check and set write lock on the container
            using (LockingHelper.ContainerWriteLockAndGC(context, Variable.Container))
            {
                // If the variable can be bound, will set write lock on the object
                IDataVariable vableToDelete = Util.TryBind<IDataVariable>(context, Variable);
                if (vableToDelete == null)
                {
                    // A reference that doesn't bind to an IDataVariable is reported the same way
                    // as a null one.
                    throw new ArgumentNullException();
                }

                if (Util.IsEntitySuppressedForEditing(context, Variable))
                {
                    // Returning here disposes the lock from the using block before any change is
                    // made.
                    return; // Do not undo this change
                }

                DoDeletePropertyDataVariable(context, Variable);
            }
        }

        /// <summary>
        /// Do the required delete actions for the Variable
        /// </summary>
        /// <param name="context">The context</param>
        /// <param name="drVariable">The property data variable</param>
        internal static void DoDeletePropertyDataVariable(IFullContext context, DataReference drVariable)
        {
            // Get the object to be deleted
            IDataVariable vableToDelete = Util.TryBind<IDataVariable>(context, drVariable);

            DataObjectContainer container = Util.GetEDContainer(context, drVariable.Container, false);
            // If no container is found, nothing is deleted and the method returns silently.
            if (container != null)
            {
                // The data object is looked up by the reference's identifier name; a null result
                // skips only the data object deletion further down.
                MaterialVariableDataObject propVar = container.GetDataObject<MaterialVariableDataObject>(drVariable.DataIdentifier.Name);

                // Parameter links are cleared first, while the variable still binds and still sits
                // in its owner.
                DeletePropertyDataVariableParameters(context, drVariable);

                // Get the PropertyData
                DataReference ownerPropertyDataRef = Util.GetOwnerPropertyData(context, drVariable.Container, vableToDelete.ID);
                // If this bind yields null, the owner update below is skipped.
                IMaterialPropertyData ownerPropertyData = Util.TryBind<IMaterialPropertyData>(context, ownerPropertyDataRef);

                // Remove the variable
                if (ownerPropertyData != null)
                {
                    ownerPropertyData.RemoveVariable(vableToDelete);
                    // If the removal left no primary independent but others remain, the first one
                    // is promoted. For example, with independents Temperature and Strain, removing
                    // Temperature makes Strain primary.
                    if (ownerPropertyData.PrimaryIndependent == null && ownerPropertyData.Independents != null && ownerPropertyData.Independents.Count > 0)
                        ownerPropertyData.SetPrimaryIndependent(ownerPropertyData.Independents.Get(0).Name);
                }

                if (vableToDelete is FieldVariableClass)
                {
                    // Field variables are also passed to the DataModel Addin's
                    // RemoveFieldVariable.
                    Melmedex.EngineeringData.DataModel.Addin.RemoveFieldVariable((FieldVariableClass)vableToDelete);
                }

                if (propVar != null)
                {
                    propVar.PrepareForDeletion(container);
                    container.DeleteDataObject(propVar);
                }

                // Call MaterialPropertyDataDataObject's RefreshPropertyValues
                if (ownerPropertyDataRef != null)
                {
                    MaterialPropertyDataDataObject mpDataDataObj = Util.TryBind<MaterialPropertyDataDataObject>(context, ownerPropertyDataRef);
                    if (mpDataDataObj != null)
                    {
                        // The refresh follows the deletion so the owner's values reflect only the
                        // remaining variables.
                        mpDataDataObj.RefreshPropertyValues();
                    }
                }
            }
        }

        /// <summary>
        /// Checks which of the variable's properties are parameterized and calls DoParameterize
        /// with the flag true for each one found. DoDeletePropertyDataVariable calls this before it
        /// removes the variable.
        /// </summary>
        public static void DeletePropertyDataVariableParameters(IProtectedContext context, DataReference variableDataRef)
        {
            IDataVariable vableToDelete = Util.TryBind<IDataVariable>(context, variableDataRef);

            bool isValueParameterized = false;
            bool isScaleParameterized = false;
            bool isOffsetParameterized = false;

            // Only the queries run with locks suspended; the DoParameterize calls below run after
            // the suspension is disposed.
            using (Melmedex.EngineeringData.Utilities.Locking.LockHelper.SuspendLocks(context))
            {
                // A variable with zero or one datum is checked only for ParameterValue. One with
                // two or more, for example three datums, is checked only for Scale and Offset.
                if (vableToDelete.DatumColl.Count == 0 || vableToDelete.DatumColl.Count == 1)
                {
                    isValueParameterized = Melmedex.ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context, variableDataRef, "ParameterValue");
                }
                else // MultiLinear variable can be associated with 2 params, one for Independency Offset and the other Scale, so delete these params too
                {
                    isScaleParameterized = Melmedex.ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context, variableDataRef, "Scale");
                    isOffsetParameterized = Melmedex.ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context, variableDataRef, "Offset");
                }
            }

            if (isValueParameterized || isScaleParameterized || isOffsetParameterized)
            {
                if (isValueParameterized)
                {
                    Util.DoParameterize(context, variableDataRef, variableDataRef, "ParameterValue", true);

                }
                if (isScaleParameterized)
                {
                    // Each flag gets its own call, so a multi-datum variable parameterized on both
                    // Scale and Offset triggers two calls.
                    Util.DoParameterize(context, variableDataRef, variableDataRef, "Scale", true);
                }
                if (isOffsetParameterized)
                {
                    Util.DoParameterize(context, variableDataRef, variableDataRef, "Offset", true);
                }
            }
        }
    }
}
