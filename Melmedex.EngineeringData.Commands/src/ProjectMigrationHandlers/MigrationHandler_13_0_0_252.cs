namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.Utilities;

    /// <summary>
    /// Migration for fixing the incorrect gamma character for adiabatic exponent.
    /// </summary>
    public class MigrationHandler_13_0_0_252 : MigrationHandlerBase
    {
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string EDA_PROJECT_CONTAINER_NAME = "Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";

        /// <summary>
        /// Initializes a new instance of the <see cref="MigrationHandler_13_0_0_252"/> class.
        /// </summary>
        public MigrationHandler_13_0_0_252() :
            base("Melmedex.EngineeringData.Commands.Addin:Qualifier_13_0_0_252")
        {
            // Only projects saved below this model version are rewritten by this handler.
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("13.0.0.252");
            this.TargetFrameworkVersion = new System.Version("13.0.0.117493");
            this.PersistenceScope = PersistenceScope.Document;
            this.Description = "Engineering Data migration called to change Gamma character used to define material variable.";
        }

        /// <summary>
        /// Visitor overload.
        /// </summary>
        /// <param name="writerObject">The active object.</param>
        /// <param name="context">The xml visitor context.</param>
        /// <returns>True to visit the children of the containers node, false for a container, otherwise the base result.</returns>
        public override bool Visit(IStorageObjectWriter writerObject, XmlStorageVisitorContext context)
        {
            // Returning true for the "Containers" node makes the visitor descend into each
            // "Container" child, where the rewrite happens.
            if (writerObject.Name == "Containers")
            {
                return true;
            }
            else if (writerObject.Name == "Container")
            {
                var containerTypeResult = writerObject.TryReadString("container-type");
                if (containerTypeResult.Success && containerTypeResult.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                {
                    // A container without an entity map is left untouched, but the method still
                    // returns false so its children are skipped.
                    MethodResult<string> result = writerObject.TryReadString(ADAPTED_ENTITY_MAP);
                    if (result.Success)
                    {
                        string fullMapping = result.ResultObject;
                        string OldSymbol1 = "Adiabatic Exponent ɣ";
                        // This prefix has a trailing space, so it also matches the
                        // already-corrected "Adiabatic Exponent γ"; that is why it is only tried
                        // when neither the old "ɣ" spelling nor the corrected one is present.
                        string OldSymbol2 = "Adiabatic Exponent ";

                        // Only one of the two adiabatic replacements runs per map, so a map
                        // holding both spellings gets only the "ɣ" form corrected.
                        if (fullMapping.Contains(OldSymbol1))
                        {
                            fullMapping = fullMapping.Replace(OldSymbol1, "Adiabatic Exponent γ");
                        }
                        else if (fullMapping.Contains(OldSymbol2) && !fullMapping.Contains("Adiabatic Exponent γ"))
                        {
                            fullMapping = fullMapping.Replace(OldSymbol2, "Adiabatic Exponent γ");
                        }

                        string OldSymbolMc = "Material Constant ɣ";               
                        if (fullMapping.Contains(OldSymbolMc))
                        {
                            fullMapping = fullMapping.Replace(OldSymbolMc, "Material Constant γ");
                        }

                        string OldSymbolS = "Stochastic Variance ";
                        // The "Stochastic Variance " prefix would also match an already-correct
                        // entry, so the replacement is skipped entirely once any corrected entry
                        // exists.
                        if (!fullMapping.Contains("Stochastic Variance γ"))
                        {
                            if (fullMapping.Contains(OldSymbolS))
                            {
                                fullMapping = fullMapping.Replace(OldSymbolS, "Stochastic Variance γ");
                            }
                        }

                        // The old value is deleted before writing, and the map is rewritten even
                        // when no replacement changed it.
                        writerObject.DeleteValue(ADAPTED_ENTITY_MAP);
                        writerObject.WriteString(ADAPTED_ENTITY_MAP, fullMapping.ToString());
                    }
                }
                return false; //no need to visit the children of this container.   
            }

            return base.Visit(writerObject, context);
        }
    }
}
