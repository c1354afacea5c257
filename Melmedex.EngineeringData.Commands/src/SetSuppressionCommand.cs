/*
 * Suppresses or unsuppresses a material, a material property or one of a property's data tables,
 * with the target chosen by the reference's type name and all work done under a write lock on the
 * target's container. Execute takes the lock and hands off to DoSuppression, which sets the flag
 * on the bound object. For properties and tables, DoSuppression then spreads the change to a
 * property's tables, to sibling tables of the same property, up to the owning property, and across
 * mutually exclusive properties of the owning material. Parameters of anything suppressed are
 * deleted by type through DeleteParameters, while unsuppressing deletes nothing.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.UtilsHelper;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [Command("SetSuppression", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.None)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "SetSuppression")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "SetSuppression")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "SetSuppression")]
    public partial class SetSuppression : ICommand, IUndoRedo
    {
        /// <summary>
        /// Reference to the object to change; its Type string picks the branch in DoSuppression and
        /// its Container is the one locked.
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// True to suppress, false to unsuppress.
        /// </summary>
        [Parameter]
        public bool Suppressed;

        public void Execute(IFullContext context)
        {
            // The container write lock is held for all the nested binding, flag changes and
            // parameter deletion, and is released when the using block ends, even on an exception.
            using (LockHelper.ContainerWriteLock(context, Entity.Container))
            {
                DoSuppression(context, Entity, Suppressed);
            }
        }

        /// <summary>
        /// Works only on its arguments, not on the command's fields. A type name with no case
        /// changes nothing, and the closing DeleteParameters call also does nothing for it because
        /// it has no matching case either.
        /// </summary>
        internal static void DoSuppression(IFullContext context, DataReference entity, bool toSuppressed)
        {
            switch (entity.Type)
            {
                case "Material":
                {
                    MaterialDataObject materialDataObject = context.Project.Bind<MaterialDataObject>(entity);
                    // A reference that fails to bind leaves the material untouched, but the
                    // parameter deletion after the switch still runs on the reference.
                    if (materialDataObject != null)
                    {
                        materialDataObject.Suppressed = toSuppressed;
                    }

                    break;
                }

                case "MaterialProperty":
                {
                    MaterialPropertyDataObject mpdo = context.Project.Bind<MaterialPropertyDataObject>(entity);
                    if (mpdo != null)
                    {
                        // Each of the property's tables takes the same flag before the property
                        // itself, so after this branch the property and all its tables agree.
                        foreach (IMaterialPropertyData mpdPm in mpdo.AdaptedObject.MaterialPropertyDatas)
                        {
                            mpdPm.Suppressed = toSuppressed;
                        }

                        mpdo.Suppressed = toSuppressed;

                        // Only unsuppressing runs the mutual-exclusion pass, which hands the
                        // owning material's properties to Util.SuppressMutuallyExclusive.
                        if (!toSuppressed)
                        {
                            SetSuppressionOnMutuallyExclusive(context, entity);
                        }
                    }

                    break;
                }

                case "MaterialPropertyData":
                {
                    MaterialPropertyDataDataObject mpddo = context.Project.Bind<MaterialPropertyDataDataObject>(entity);
                    if (mpddo != null)
                    {
                        mpddo.Suppressed = toSuppressed;

                        IVariableTable vt = mpddo.AdaptedObject;
                        // The owning property is looked up by the table's ID within the same
                        // container; mp drives the sibling loop, and mpDataReference is reused for
                        // the property-level update further down.
                        DataReference mpDataReference = Util.GetOwnerProperty(context, entity.Container, vt.ID);
                        IMaterialProperty mp = context.Project.Bind<IMaterialProperty>(mpDataReference); 
                        // When a table is turned back on, its qualifier collection is made the
                        // property's active one; the cast expects the bound property to be a
                        // MaterialPropertyClass.
                        if(!toSuppressed) (mp as MaterialPropertyClass).SetActiveQualifierColl(vt.QualifierColl);

                        {
                            //Check all mpd objs for mpo object that don't have the same DM/B combination as the "toSuppressed" and make it be suppressed
                            //Delete parameters as well

                            //if mand occurrences of ==0 && mpdcount>1 then all the variable tables are temperature dependent and you don't want to suppress anything unless the user specifically says to.
                            
                            if (toSuppressed && vt.MinOccurrences == 0 && mp.MaterialPropertyDatas.Count > 1)
                            {
                                // This break leaves the whole switch, so sibling tables and the
                                // owning property keep their flags and only this table is
                                // suppressed, with its parameters deleted after the switch.
                                // Example: suppressing one of three tables whose MinOccurrences is
                                // 0 stops here.
                                break;
                            }
                            // result stays true only if every sibling ends the loop with the same
                            // Suppressed value as requested; it decides below whether the owning
                            // property follows.
                            bool result = true;
                            
                            // This table is read under the qualifier name "Active Table", while
                            // siblings are read under "Table".
                            Melviren.TabularData.IQualifier tableQualifier = vt.GetQualifierByName("Active Table");
                            foreach (IVariableTable mpTempvt in mp.MaterialPropertyDatas) {
                                if (vt != mpTempvt)
                                {
                                    DataReference mpTempDataRef = DataModel.Addin.GetPropertyDataDataReference(mpTempvt);
                                    // Siblings sharing this table's definition-method and behavior
                                    // pair go through the qualifier checks; siblings with a
                                    // different pair are changed only when unsuppressing.
                                    if (mpTempvt.DefinitionMethod == vt.DefinitionMethod && mpTempvt.Behavior == vt.Behavior)
                                    {
                                        Melviren.TabularData.IQualifier tempMpTableQualifier =  mpTempvt.GetQualifierByName("Table");
                                        if (tableQualifier != null && tempMpTableQualifier != null)
                                        {
                                            // With both qualifiers present, a sibling is
                                            // suppressed only when this table is being turned on,
                                            // the two qualifications differ, and the sibling's
                                            // qualification is one of this table's options;
                                            // otherwise its flag is left as is and only counted.
                                            if ((tableQualifier.Qualification != tempMpTableQualifier.Qualification) && toSuppressed == false && tableQualifier.QualificationOptions.Contains(tempMpTableQualifier.Qualification))
                                            {
                                                mpTempvt.Suppressed = true;
                                            }
                                           result &= mpTempvt.Suppressed == toSuppressed;
                                            continue;
                                        }
                                        // Exactly one of the two qualifiers is present, so the
                                        // sibling is left unchanged and only counted.
                                        if (!(tableQualifier != null == (tempMpTableQualifier != null)))
                                        {
                                            result &= mpTempvt.Suppressed == toSuppressed;
                                            continue;
                                        }
                                        // Neither table has a qualifier. A sibling with a
                                        // definition method or behavior takes the same flag and
                                        // loses its parameters when suppressing. When this table
                                        // is named Response Function, the flag is copied without
                                        // deletion. Both cases then fall through to the count at
                                        // the end of the loop.
                                        if (!string.IsNullOrEmpty(mpTempvt.DefinitionMethod) || !string.IsNullOrEmpty(mpTempvt.Behavior))
                                        {
                                            mpTempvt.Suppressed = toSuppressed;
                                            DeleteParameters(context, mpTempDataRef, toSuppressed);
                                        }
                                        else if (vt.Name.Equals("Response Function"))
                                        {
                                            mpTempvt.Suppressed = toSuppressed;
                                        }
                                        else
                                        {
                                            DebugAssertHelper.Assert(false, "Check the conditions to understand why this code is being executed.");
                                        }
                                    }
                                    else if (!toSuppressed)
                                    {
                                        if (mpTempvt.DefinitionMethod != vt.DefinitionMethod || mpTempvt.Behavior != vt.Behavior)
                                        {
                                            bool suppress = true;                                           
                                            string message = string.Empty;

                                            // The sibling escapes suppression only if its
                                            // definition-method and behavior pair is among the
                                            // mutual exceptions DependencyManager returns for this
                                            // table.
                                            foreach (MaterialPropertyKey key in DependencyManager.GetMutualExceptions((IMaterialPropertyData)vt, message))
                                            {
                                                if (key.DefinitionMethod == mpTempvt.DefinitionMethod && key.Behavior == mpTempvt.Behavior)
                                                {
                                                    suppress = false;
                                                    break;
                                                }
                                            }
                                            if (suppress)
                                            {
                                                mpTempvt.Suppressed = true;
                                                DeleteParameters(context, mpTempDataRef, true);
                                            }
                                        }
                                    }
                                    result &= mpTempvt.Suppressed == toSuppressed;
                                }
                            }
                            // If the table is qualified, the mpo Suppression value needs to be changed too.
                            bool qualified = !toSuppressed || result;
                            // When unsuppressing, the owning property is always turned on; when
                            // suppressing, only if result is true. Example: suppressing a table
                            // whose two siblings end up one suppressed and one not gives result
                            // false, so the property stays unsuppressed.
                            if (qualified)
                            {
                                MaterialPropertyDataObject mpdo =  context.Project.Bind<MaterialPropertyDataObject>(mpDataReference);
                                if (mpdo != null)
                                {
                                    mpdo.Suppressed = toSuppressed;
                                    if (!toSuppressed)
                                    {
                                        SetSuppressionOnMutuallyExclusive(context, mpDataReference);
                                    }
                                    // Deletes the property's parameters only when suppressing.
                                    DeleteParameters(context, mpDataReference, toSuppressed);
                                }
                            }
                        }
                        
                    }

                    break;
                }
                case "CurveFit":
                {
                    // Curve fits are only bound here; no flag is set, and the closing
                    // DeleteParameters call has no CurveFit case.
                    context.Project.TryBind<CurveFitDataObject>(entity);
                    break;
                }
            }

            //Delete property Parameters
            DeleteParameters(context, entity, toSuppressed);
        }

        /// <summary>
        /// Removes parameters for the three suppressible types through the matching Delete helper.
        /// With suppressed false it does nothing, so unsuppressing does not recreate them.
        /// </summary>
        private static void DeleteParameters(IProtectedContext context, DataReference entity, bool suppressed)
        {
            if (suppressed)
            {
                switch (entity.Type)
                {
                    case "Material":
                    {
                        DeleteMaterial.DeleteMaterialParameters(context, entity);
                        break;
                    }

                    case "MaterialProperty":
                    {
                        DeleteMaterialProperty.DeleteMaterialPropertyParameters(context, entity);
                        break;
                    }

                    case "MaterialPropertyData":
                    {
                        DeleteMaterialPropertyData.DeletePropertyDataParameters(context, entity);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Walks up from a property to its owning material and passes the material's property list
        /// and this property to Util.SuppressMutuallyExclusive. If the material reference does not
        /// bind, nothing changes.
        /// </summary>
        private static void SetSuppressionOnMutuallyExclusive(IFullContext context, DataReference entity)
        {
            IMaterialProperty mp = context.Project.Bind<IMaterialProperty>(entity);
            DataReference materialRef = Util.GetOwnerMaterial(context, entity.Container, mp.ID);
            IMaterial material = context.Project.TryBind<IMaterial>(materialRef);
            if (material != null)
            {
                Util.SuppressMutuallyExclusive(context, material.MaterialProperties, mp);
            }
        }

        /// <summary>
        /// Reapplies the change by running Execute again with the same Entity and Suppressed
        /// values, lock included.
        /// </summary>
        public void Redo(IFullContext context)
        {
            Execute(context);
        }

        public void Undo(IFullContext context)
        {
        }
    }
}
