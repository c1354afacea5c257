/*
 * Reads and clears cached validation and state results for materials, their property data tables
 * and the variables inside them. The lookups bind a data reference to model objects. For a
 * variable, they walk up to its table, property and material, because the cache calls take the
 * object together with its owners. GetState builds a working material without suppressed
 * properties and tables before asking the state cache. The removal methods drop entries for an
 * object and, for a table, for each of its variables.
 */
namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.Collections.Generic;
    using DataModel;
    using Material;
    using Core;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel;
    using Validation;
    using Melmedex.Core.Commands;
    using Melmedex.Core;
    using Melviren.ComponentSystem;
    using Melmedex.EngineeringData;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.State;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Utility class to determine the Validation for a given dataobject.
    /// </summary>
    public static class ValidationUtil
    {
        /// <summary>
        /// Gets whether the given object is valid or not from the cache.
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <param name="drUnknown">datareference of the object for which you want to retrieve the validation process</param>
        /// <param name="message">Message</param>
        /// <returns>returns true or false based on validation result</returns>
        public static bool GetValidation(IQueryContext context, DataReference drUnknown, out string message)
        {
            IFixValidation fix;
            // The fix is discarded; only the flag and the message reach the caller.
            return ValidationUtil.GetValidation(context, drUnknown, out message, out fix);
        }

        /// <summary>
        /// Gets whether the given object is valid or not from the cache.
        /// Also returns the <see cref="IFixValidation"/> for error fixes.
        /// </summary>
        /// <param name="context">Query Context</param>
        /// <param name="drUnknown">Data Reference</param>
        /// <param name="message">mesage</param>
        /// <param name="fix">fix validation returned</param>
        /// <returns>bool validation</returns>
        public static bool GetValidation(IQueryContext context, DataReference drUnknown, out string message, out IFixValidation fix)
        {
            // Outputs are set first so the fall-through path returns false with an empty message
            // and a null fix.
            message = string.Empty;
            fix = null;

            Material.IMaterial mat = null;

            switch (drUnknown.Type)
            {
                // Each supported case either returns the cache's answer or, when binding yields
                // null, breaks out to the assert below, so an unbound reference is reported the
                // same way as an unsupported type.
                case DataModel.ModuleSystemSchema.Material:

                    mat = Util.TryBind<IMaterial>(context, drUnknown);

                    if (mat != null)
                    {
                        return Validation.ResultCache.GetValidation(mat, out message, out fix);
                    }

                    break;
                case DataModel.ModuleSystemSchema.MaterialPropertyData:

                    var dataTable = Util.TryBind<IMaterialPropertyData>(context, drUnknown);

                    if (dataTable != null)
                    {
                        var owner = Util.GetOwnerMaterial(context, drUnknown);
                        // The owner material is bound with Bind, unlike the table, which uses
                        // TryBind.
                        mat = context.Project.Bind<Material.IMaterial>(owner);
                        return Validation.ResultCache.GetValidation(dataTable, mat, out message, out fix);
                    }

                    break;

                case DataModel.ModuleSystemSchema.MaterialVariable:
                    var variable = Util.TryBind<IDataVariable>(context, drUnknown);

                    if (variable != null)
                    {
                        // A variable is found only by its ID, so its owners are reached step by
                        // step: the table in the variable's container that holds that ID, the
                        // property owning that table, then the material owning that property.
                        var dataTableReference = Util.GetOwnerPropertyData(context, drUnknown.Container, variable.ID);
                        var propertyReference = Util.GetOwnerProperty(context, dataTableReference);
                        var materialReference = Util.GetOwnerMaterial(context, propertyReference);
                        var dataTable2 = context.Project.TryBind<IVariableTable>(dataTableReference);
                        mat = context.Project.Bind<IMaterial>(materialReference);
                        return Validation.ResultCache.GetValidation(variable, dataTable2, mat, out message, out fix);
                    }

                    break;
                default: break;
            }

            // Reached for any type other than the three above and for references that do not bind;
            // after DebugAssertHelper reports it, the method returns false.
            Melmedex.EngineeringData.Core.DebugAssertHelper.Assert(false, "GetValidation called on an unsupported type");
            return false;
        }

        /// <summary>
        /// The method is used to get the validation based on the datum using the interpolation factor corresponding to the datum.
        /// </summary>
        /// <param name="context">Queray context.</param>
        /// <param name="drUnknown">Represents DataReference.</param>
        /// <param name="datumIndex">Indicates the datumIndex.</param>
        /// <param name="message">Represents a message.</param>
        /// <param name="fixes">Gets the collection of fixes.</param>
        /// <returns>Returns a boolean value based on the Validation check.</returns>
        public static bool GetDatumValidation(IQueryContext context, DataReference drUnknown, int datumIndex, out string message, List<IFixValidation> fixes = null)
        {
            message = string.Empty;

            IFixValidation fix;

            // Only MaterialVariable references have datum-level results; every other type goes to
            // the assert and returns false.
            switch (drUnknown.Type)
            {
                case DataModel.ModuleSystemSchema.MaterialVariable:
                    var variable = Util.TryBind<IDataVariable>(context, drUnknown);

                    if (variable != null)
                    {
                        var dataTableReference = Util.GetOwnerPropertyData(context, drUnknown.Container, variable.ID);
                        var propertyReference = Util.GetOwnerProperty(context, dataTableReference);
                        var materialReference = Util.GetOwnerMaterial(context, propertyReference);
                        var dataTable2 = context.Project.TryBind<IVariableTable>(dataTableReference);
                        var mat = context.Project.Bind<IMaterial>(materialReference);
                        // The datum index is cast to uint without a check, so callers pass a
                        // non-negative index; -1 would become 4294967295.
                        var result = Validation.ResultCache.GetValidation((uint)datumIndex, variable, dataTable2, mat, out message, out fix);

                        // A supplied list receives the fix as returned by the cache; nothing is
                        // appended on the unsupported path.
                        if (fixes != null)
                        {
                            fixes.Add(fix);
                        }

                        return result;
                    }

                    break;
                default: break;
            }

            Melmedex.EngineeringData.Core.DebugAssertHelper.Assert(false, "GetDatumValidation called on an unsupported type");
            return false;
        }

        /// <summary>
        /// Compares against the literal "Material" and returns null for any other type or for a
        /// material that does not bind.
        /// </summary>
        internal static IState GetState(IQueryContext context, DataReference drUnknown)
        {
            switch (drUnknown.Type)
            {
                case "Material":

                    var material = context.Project.TryBind<IMaterial>(drUnknown);
                    if (material != null)
                    {
                        return ValidationUtil.DoMaterialStateCheckForUnsuppressed(context, material);
                    }
                    break;

                default: break;
            }
            return null;
        }

        /// <summary>
        /// Builds a temporary MaterialClass holding only the material's unsuppressed properties,
        /// each limited to its unsuppressed data tables, and asks the state cache about that
        /// instead of the real material. Properties without suppressed tables are added as the same
        /// objects; only properties that lose a table are cloned.
        /// </summary>
        internal static IState DoMaterialStateCheckForUnsuppressed(Melmedex.Core.Commands.IQueryContext queryContext, Material.IMaterial material)
        {
            var tempMaterial = new MaterialClass();
            // The enumerator is walked by hand and disposed in the finally block only when it
            // implements IDisposable, matching what a foreach loop does.
            var enumerator = material.MaterialProperties.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    var originalProperty = (Material.IMaterialProperty)enumerator.Current;

                    var dataRef = DataModel.Addin.GetPropertyDataReference(originalProperty.ID);
                    // A property with no data reference is written to StackFrameHelper together
                    // with its material, and the null reference still goes on to the suppression
                    // check.
                    if (dataRef == null)
                    {
                        StackFrameHelper.Instance().Write(material);
                        StackFrameHelper.Instance().Write(originalProperty);
                    }

                    if (!Util.IsEntitySuppressed(queryContext, dataRef, true))
                    {
                        // Indices of suppressed tables are collected first so the clone can be
                        // rebuilt in the original order; for example, with tables 0, 1 and 2 and
                        // table 1 suppressed, the list is [1] and the clone keeps tables 0 and 2.
                        List<int> indices = new List<int>();
                        for (int i = 0; i < originalProperty.MaterialPropertyDatas.Count; i++)
                        {
                            var dataTable = originalProperty.MaterialPropertyDatas.Get(i) as Material.IMaterialPropertyData;
                            if (Util.IsEntitySuppressed(queryContext, DataModel.Addin.GetPropertyDataDataReference(dataTable.ID), true))
                            {
                                indices.Add(i);
                            }
                        }
                        if (indices.Count > 0)
                        {
                            var tempProperty = tempMaterial.MaterialProperties.AddNew();
                            tempProperty.Clone(originalProperty);
                            // Clearing after Clone makes the copy hold only the tables re-added
                            // below, whatever Clone brought over.
                            tempProperty.MaterialPropertyDatas.RemoveAll();
                            for (int i = 0; i < originalProperty.MaterialPropertyDatas.Count; i++)
                            {
                                if (!indices.Contains(i))
                                {
                                    tempProperty.MaterialPropertyDatas.Add(originalProperty.MaterialPropertyDatas.Get(i));
                                }
                            }
                            tempMaterial.MaterialProperties.Add(tempProperty);
                        }
                        else
                        {
                            tempMaterial.MaterialProperties.Add(originalProperty);
                        }
                    }
                }
            }
            finally
            {
                var disposable = enumerator as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }

            // The returned state is looked up for the working material built above.
            return State.ResultCache.GetState(tempMaterial);
        }

        /// <summary>
        /// Clears both the validation cache and the state cache for a whole container.
        /// </summary>
        internal static void CleanCachedValidationResults(IQueryContext queryContext, DataContainerReference container)
        {
            Validation.ResultCache.RemoveCachedValidationResult(queryContext, container);
            State.ResultCache.RemoveCachedState(queryContext, container);
        }

        /// <summary>
        /// Remove the cached result for an object OR its parents if something changes.
        /// </summary>
        /// <param name="cmdContext">Query context</param>
        /// <param name="drUnknown">data reference</param>
        public static void RemoveCachedValidationResult(IQueryContext cmdContext, DataReference drUnknown)
        {
            // Type strings are compared literally; any type other than these three clears nothing.
            if (drUnknown.Type == "Material")
            {
                // The result of TryBind goes to both caches without a null check.
                var mat = cmdContext.Project.TryBind<IMaterial>(drUnknown);
                Validation.ResultCache.RemoveCachedValidationResult(cmdContext, mat);
                State.ResultCache.RemoveCachedState(mat);
            }
            else if (drUnknown.Type == "MaterialPropertyData")
            {
                // A table that fails to bind is passed to the cache as null, and its variables
                // are then not visited.
                var dataTable = cmdContext.Project.TryBind<IVariableTable>(drUnknown);
                Validation.ResultCache.RemoveCachedValidationResult(cmdContext, dataTable);
                State.ResultCache.RemoveCachedState(dataTable);
                if (dataTable == null)
                {
                    return;
                }

                // Each variable of the table is cleared too, in both caches.
                var enumerator = dataTable.Variables.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        var variable = (IDataVariable)enumerator.Current;
                        Validation.ResultCache.RemoveCachedValidationResult(cmdContext, variable);
                        State.ResultCache.RemoveCachedState(variable);
                    }
                }
                finally
                {
                    var disposable = enumerator as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            else if (drUnknown.Type == "MaterialVariable")
            {
                // Only the variable itself is cleared; its table and material keep their entries.
                var variable = cmdContext.Project.TryBind<IDataVariable>(drUnknown);
                Validation.ResultCache.RemoveCachedValidationResult(cmdContext, variable);
                State.ResultCache.RemoveCachedState(variable);
            }
        }

        /// <summary>
        /// Removes cached validation result for a specified material
        /// </summary>
        /// <param name="idUnknown">id of the object</param>
        ///  <param name="drUnknown">DataReference of the object</param>
        public static void RemoveCachedValidationResult(DataReference drUnknown, uint idUnknown)
        {
            // Clears the validation cache by type name and ID only; this overload leaves the state
            // cache untouched.
            Validation.ResultCache.RemoveCachedValidationResult(drUnknown.Type, idUnknown);
        }
    }
}
