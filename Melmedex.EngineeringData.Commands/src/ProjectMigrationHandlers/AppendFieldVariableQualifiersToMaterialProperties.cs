using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// Handlers to do project migration where we are appending the field variables qualifiers TEMPERATURE , FIELD UNITS , DEFAULT DATA , UPPER LIMIT  and LOWER LIMIT 
    /// to the material variables when the project is opened for the first time.
    /// </summary>
    class AppendFieldVariableQualifiersToMaterialProperties
    {
        private const string TARGET_ED_VERSION = "18.1.0.114";
        private const string TARGET_FW_VERSION = "18.1.418.0";
        private const string DENSITY_STR = "Density";
        private const string SPEC_HEAT_STR = "Specific Heat";
        private const string THERMAL_CONDUCTIVITY_STR = "Thermal Conductivity";
        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        #region ProjectHandler
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler() :
            base(Melmedex.Utilities.Owned.By<Addin>("AppendFieldVariableQualifiersToMaterialProperties"))
            {
                // Note: we're using the model version number as a proxy
                // for product version here.
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);

                // must do the following, which states we want files written with
                // new file format revision xml elements.
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);

                // Model scope limits this handler to model-level persisted data.
                this.PersistenceScope = Melmedex.Core.Persistence.PersistenceScope.Model;

                this.Description = "Migration called to append the field variable qualifiers Temperature, Field Units, Default Data, Upper Limit and Lower Limit to material variable";
            }

            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // Returning true for the "Containers" parent lets the visitor walk down into each
                // child "Container".
                if (storage.Name == "Containers")
                    return true;

                if (storage.Name != "Container")
                    return base.Visit(storage, context);
                else
                {
                    // get the container type
                    if (storage.Name != "Container")
                        return false;

                    MethodResult<string> containerTypeResult = storage.TryReadString("container-type");
                    if (!containerTypeResult.Success)
                    {
                        // A container without a readable type is left untouched, and its children
                        // are not visited.
                        return false;
                    }
                    else if (containerTypeResult.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                    {
                        // Only Engineering Data containers carry the material property map; every
                        // other container type is skipped without descending into it.
                        return false;
                    }

                    MethodResult<string> result = storage.TryReadString("AdaptedEntityMap");
                    if (!result.Success)
                    {
                        // With no "AdaptedEntityMap" value there is nothing to rewrite, so the
                        // container is left as stored.
                        return false;
                    }
                    // Empty segments are dropped, so doubled or trailing "$$" separators in the
                    // stored map produce no blank property entries.
                    string[] property_list = result.ResultObject.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

                    System.Text.StringBuilder strbuild = new System.Text.StringBuilder();

                    // Only these three properties receive the qualifiers, each keyed on the
                    // "Temperature" field variable.
                    ProjectMigrationUtils.AppendFieldVariableQualifiersToMaterialPropertyList(new List<string>() {  DENSITY_STR, SPEC_HEAT_STR, THERMAL_CONDUCTIVITY_STR }, property_list, out strbuild, "Temperature");

                    // A rebuilt map too short to hold the trailing separator leaves the stored map as it is.
                    if (strbuild.Length < "$$".Length)
                        return false;

                    // delete the element and write it again
                    storage.DeleteValue("AdaptedEntityMap");

                    // The rebuilt map is expected to end with a trailing "$$" separator, so that
                    // length is trimmed off; a builder shorter than the separator never reaches here.
                    storage.WriteString("AdaptedEntityMap", strbuild.ToString(0, strbuild.Length - "$$".Length));
                    
                    // do not put anything in here as we are only manipulating individual fields.
                    // prevent container from acting on nested children
                    return false;
                }
            }
        }
        #endregion
    }
}
