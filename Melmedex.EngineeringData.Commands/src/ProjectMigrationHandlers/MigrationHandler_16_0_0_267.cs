namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;

    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.EngineeringData.Utilities;

    /// <summary>
    /// This is the MigrationHandler_16_0_0_267 class. It is called during the migration process to take care
    /// of changes made within EngineeringData.  This migration is related to renaming the pair's prior to and
    /// then adding the elasticity behavior to and making Definition Method consistent.  This migration
    /// handles the updates of the material data for projects < 16.0.0.267.
    /// </summary>
    public class MigrationHandler_16_0_0_267 : MigrationHandlerBase
    {
        #region << Private Members >>
        /// <summary>
        /// Public default datum value; this class does not use it.
        /// </summary>
        public const double DATUM_DEFAULT_VALUE = 7.888609052210118e-31;

        /// <summary>
        /// The EngineeringData Project Container Type.
        /// </summary>
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
       
        /// <summary>
        /// The Adapted Entity Map.
        /// </summary>
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
       

        /// <summary>
        /// Field Qualifiers.
        /// </summary>
        private const string ADDITIONAL_FIELD_QUALIFIERS = "%$%$Field Variable Temperature%:%:Yes%:%:No%,%,Yes%$%$Field Variable _FVShearAngle%:%:No%:%:No%,%,Yes%$%$Field Variable _FVDegradationFactor%:%:No%:%:No%,%,Yes" + "[/qual]";
        /// <summary>
        /// The plain Temperature variable tag that is swapped for the qualified form in updated
        /// entries.
        /// </summary>
        private const string TEMPERTURE_VARIABLE = "[var]Temperature" + "[/var]";
        private const string TEMPERTURE_VARIABLE_QUALIFIED = "[var]Temperature[qual]Field Variable%:%:Temperature" + "[/qual][/var]";

        /// <summary>
        /// Regular Expressions to handle replacement of migrated data.
        /// </summary>
        private const string ELASTIC_REG_EX = "\\" + "[prp\\]Elasticity" + "\\[/prp\\]" + "\\" + "[tbl\\]Elasticity" + "\\" + "[qual\\]" + ".*Behavior%:%:(Isotropic|Orthotropic).*" + "\\" + "[/qual\\]";
        #endregion << Private Members >>

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MigrationHandler_16_0_0_267() : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_16_0_0_267")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("16.0.0.267");
            this.TargetFrameworkVersion = new Version("16.0.212.0");
            this.PersistenceScope = PersistenceScope.Project;

            Description = "Handles the changes to Isotropic Elasticity, Coefficient of Thermal Expansion, adding Behavior, and making Definition Method consistent.";
        }

        #endregion

        /// <summary>
        /// This allows us to visit, editing the XML as necessary during the migration of the project.
        /// </summary>
        /// <param name="storage">Storage.</param>
        /// <param name="context">Context.</param>
        /// <returns>True to drill into the containers, false for a container, otherwise the base result.</returns>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            if (storage.Name == "Containers")
            {
                // Drill deeper
                return true;
            }

            if (storage.Name != "Container")
            {
                // drill into the container      
                return base.Visit(storage, context);
            }

            // if its not an EDC project, skip it.
            var typeMR = storage.TryReadString("container-type");
            // A container with no readable type is left unchanged and is not descended into.
            if (!typeMR.Success)
            {
                return false;
            }
            if (typeMR.ResultObject != EDA_PROJECT_CONTAINER_TYPE)
            {
                return false;
            }

            StringBuilder strBuilder = new StringBuilder();

            //replace the page for Isotropic Elastic, Coefficient of Thermal Expansion, adding Behavior, and making Definition Method consistent.
            MatchEvaluator elasticUpdateEval = match => match.ToString().Remove(match.Length - "[/qual]".Length)
                                            + ADDITIONAL_FIELD_QUALIFIERS;

            var adaptedEntitiesMR = storage.TryReadString(ADAPTED_ENTITY_MAP);
            if (!adaptedEntitiesMR.Success)
            {
                return false;
            }

            // The map is a list of entries separated by "$$". Empty entries are dropped, so runs
            // of separators collapse when the map is written back.
            var aemDRs = adaptedEntitiesMR.ResultObject.Split(new[] { "$$" }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var aemDR in aemDRs)
            {
                var updTableDR = Regex.Replace(aemDR, ELASTIC_REG_EX, elasticUpdateEval);
                // If the regex matched nothing the entry is kept exactly as it was, and only
                // changed Elasticity entries get the temperature qualifier.
                if (updTableDR == aemDR)
                {
                    strBuilder.Append(aemDR);
                }
                else if (updTableDR.Contains(TEMPERTURE_VARIABLE))
                {
                    strBuilder.Append(updTableDR.Replace(TEMPERTURE_VARIABLE, TEMPERTURE_VARIABLE_QUALIFIED));
                }
                else
                {
                    strBuilder.Append(updTableDR);
                }

                strBuilder.Append("$$");
            }

            // The old value is deleted before the rebuilt map is written under the same key.
            storage.DeleteValue(ADAPTED_ENTITY_MAP);
            // Removes the trailing "$$" left after the last entry; an empty map is written as an
            // empty string.
            storage.WriteString(ADAPTED_ENTITY_MAP, strBuilder.Length > 0 ? strBuilder.ToString(0, strBuilder.Length - "$$".Length) : string.Empty);

            return false;
        }
    }
}
