/*
 * Appends field-variable qualifiers to selected material property entries of Engineering Data
 * containers in stored projects. ProjectHandler splits a container's AdaptedEntityMap on "$$". It
 * passes the pieces, three property names and a fixed five-qualifier collection to
 * ProjectMigrationUtils. The map the helper returns is written back in place of the old value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Commands;
using Melmedex.EngineeringData.Core;
using Melmedex.Utilities;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    internal class AppendFieldVariableQualifiersTo181NewlySupportedMaterialProperties
    {
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler() : base(Owned.By<Addin>(@"AppendFieldVariableQualifiersTo181NewlySupportedMaterialProperties"))
            {
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                this.PersistenceScope = PersistenceScope.Project;
                this.Description = "Migration called to append the field variable qualifiers Temperature, Field Units, Default Data, Upper Limit and Lower Limit to material variable";
            }

            /// <summary>
            /// The Containers node returns true, each Container returns false whether or not it was
            /// rewritten, and other nodes defer to the base Visit. Only a Container of the
            /// Engineering Data type that has a map is changed.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                /// Do not format the file being visited, before making updates.
                /// Doing so will erase the original attribute ordering info.
                /// The migration is applied to Density, Specific Heat and Thermal Conductivity.
                if (storage.Name == @"Containers")
                {
                    return true;
                }
                if (storage.Name == @"Container")
                {
                    if (storage.Name == @"Container")
                    {
                        MethodResult<string> containerType = storage.TryReadString(@"container-type");
                        const string EDA_PROJECT_CONTAINER_TYPE = @"Melmedex.EngineeringData.Commands.Addin:Engineering Data";
                        if (containerType.Success && containerType.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                        {
                            MethodResult<string> mapping = storage.TryReadString(@"AdaptedEntityMap");
                            if (mapping.Success)
                            {
                                const string CHARS_SEP = @"$$";
                                string[] entities = mapping.ResultObject.Split(new[] { CHARS_SEP }, StringSplitOptions.RemoveEmptyEntries);
                                StringBuilder newAdaptedEntityMapStr = new StringBuilder();
                                // The name list and the qualifier collection are rebuilt for every
                                // matching Container and are then passed to the helper together.
                                List<string> materialPropsList = new List<string>();
                                materialPropsList.Add(DENSITY_STR);
                                materialPropsList.Add(SPECIFIC_HEAT_STR);
                                materialPropsList.Add(THERMAL_CONDUCTIVITY_STR);
                                QualifierCollClass fieldVarQualColl = new QualifierCollClass()
                                {
                                    new QualifierClass()
                                    { Name = "Field Variable", Qualification = "Temperature"},
                                    new QualifierClass()
                                    { Name = "Default Data", Qualification = "22"},
                                    new QualifierClass()
                                    { Name = "Field Units", Qualification = "C"},
                                    new QualifierClass()
                                    { Name = "Upper Limit", Qualification = "Program Controlled"},
                                    new QualifierClass()
                                    { Name = "Lower Limit", Qualification = "Program Controlled"}
                                };
                                // The helper receives the split entities and hands back, through
                                // its out parameter, the builder that replaces the one created
                                // above. The write below drops the last CHARS_SEP.Length
                                // characters, two, from that builder's text.
                                ProjectMigrationUtils.AppendFieldVariableQualifiersToMaterialPropertyList(materialPropsList, entities, fieldVarQualColl, out newAdaptedEntityMapStr);
                                // The old value is deleted before the new string is written under
                                // the same name.
                                storage.DeleteValue(@"AdaptedEntityMap");
                                // An empty map is written back empty.
                                storage.WriteString(@"AdaptedEntityMap", newAdaptedEntityMapStr.ToString(0, Math.Max(0, newAdaptedEntityMapStr.Length - CHARS_SEP.Length)));
                            }
                        }
                    }
                    return false;
                }
                return base.Visit(storage, context);
            }
        }

        /// <summary>
        /// The constructor builds its target versions from these strings, and the three names below
        /// fill the property list.
        /// </summary>
        private const string TARGET_ED_VERSION = "18.1.0.89";
        private const string TARGET_FW_VERSION = "18.1.402.0";
        private const string DENSITY_STR = "Density";
        private const string SPECIFIC_HEAT_STR = "Specific Heat";
        private const string THERMAL_CONDUCTIVITY_STR = "Thermal Conductivity";

        /// <summary>
        /// Each call returns a new handler instance.
        /// </summary>
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }
    }
}
