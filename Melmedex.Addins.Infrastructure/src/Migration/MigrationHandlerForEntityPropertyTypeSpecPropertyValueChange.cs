/*
 * Rewrites one spec property value inside the type-spec text of stored objects of a given entity
 * type while an XML storage tree is visited. Visit returns true for the Containers node and for
 * containers whose container-type is a target. For an Object whose sub-name contains the entity
 * type, it cuts that property's part out of the type-spec string by text search. It then swaps the
 * old value for the new one, in whichever quoting form is found, and writes the string back.
 * Object nodes always return false, and all other nodes go to the base class.
 */
namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

	/// <summary>
	/// A migration handler to change the type spec property value of a property of a data spec in a data container entity type.
	/// </summary>
    public sealed class MigrationHandlerForEntityPropertyTypeSpecPropertyValueChange : MigrationHandlerBase
    {
        /// <summary>
        /// Container-type values to act on, copied into a new list so that later changes to the
        /// caller's sequence have no effect; List.Contains matches them exactly and
        /// case-sensitively.
        /// </summary>
        private readonly List<string> targetContainerTypes;
        private readonly string entityType;
        private readonly string entityPropertyName;
        private readonly string specPropertyName;
        private readonly string oldSpecPropertyValue;
        private readonly string newSpecPropertyValue;


        public MigrationHandlerForEntityPropertyTypeSpecPropertyValueChange(
            string name,
            PersistenceScope scope,
            IEnumerable<string> targetContainerTypes,
            string entityType,
            string entityPropertyName,
            string specPropertyName,
            string oldSpecPropertyValue,
            string newSpecPropertyValue)
            : base(name, scope)
        {
            this.targetContainerTypes = new List<string>(targetContainerTypes);
            this.entityType = entityType;
            this.entityPropertyName = entityPropertyName;
            this.specPropertyName = specPropertyName;
            this.oldSpecPropertyValue = oldSpecPropertyValue;
            this.newSpecPropertyValue = newSpecPropertyValue;
        }

        public override bool Visit(IStorageObjectWriter obj, XmlStorageVisitorContext context)
        {
            if (obj.Name == "Containers")
            {
                return true;
            }

            if (obj.Name == "Container")
            {
                // A container without a readable container-type, or whose type is not a target,
                // falls through to base.Visit at the end, because its name matches no other
                // branch.
                var result = obj.TryReadString("container-type");
                if (result.Success)
                {
                    var containerType = result.ResultObject;
                    if (this.targetContainerTypes.Contains(containerType))
                    {
                        return true;
                    }
                }
            }

            if (obj.Name == "Object")
            {
                // This is a substring test, so an entity type of Plan also matches a sub-name
                // holding PlanItem.
                if (obj.SubName.Contains(this.entityType))
                {
                    var result = obj.TryReadString("type-spec");
                    if (result.Success)
                    {
                        var typeSpecString = result.ResultObject;
                        // I pick out one property from the type spec info
                        int propertyStart =
                            typeSpecString.IndexOf(
                                string.Format(CultureInfo.InvariantCulture, "\"{0}\":", this.entityPropertyName),
                                StringComparison.Ordinal);

                        // Example: for entity property Mode the search text is "Mode": (the key in
                        // quotes, then a colon). -1 means the property is absent, and the object
                        // is left unchanged.
                        if (propertyStart != -1)
                        {
                            // also need the closing brackets for the expression
                            var propertyEnd = typeSpecString.IndexOf('}', propertyStart);
                            // The slice runs from the key through the first '}' after it, both
                            // included. For "Mode": {"Exposure": "System"} it is that whole text,
                            // but a brace nested inside the property's spec ends the slice at the
                            // inner one.
                            var propertyInfo = typeSpecString.Substring(propertyStart, propertyEnd - propertyStart + 1);

                            // This is the quoted form: spec property Exposure with old value
                            // System gives "Exposure": "System". It is checked first, and the
                            // unquoted form below cannot match quoted text, because a quote
                            // follows the colon and space.
                            var oldSpecPropertyDefinition = string.Format(
                                CultureInfo.InvariantCulture,
                                "\"{0}\": \"{1}\"",
                                this.specPropertyName,
                                this.oldSpecPropertyValue);

                            // due to different script syntax handling from pythonnet
                            var oldSpecPropertyDefinitionFromPythonNet = string.Format(
                                CultureInfo.InvariantCulture,
                                "\"{0}\": {1}",
                                this.specPropertyName,
                                this.oldSpecPropertyValue);

                            // Stays null when neither form occurs in the slice, and then nothing
                            // is written back.
                            string updatedPropertyInfo = null;
                            if (propertyInfo.IndexOf(oldSpecPropertyDefinition, StringComparison.Ordinal)
                                != -1)
                            {
                                // Each replacement keeps the quoting style it matched, so a quoted
                                // old value becomes a quoted new value and an unquoted one stays
                                // unquoted.
                                updatedPropertyInfo = propertyInfo.Replace(
                                    oldSpecPropertyDefinition,
                                    string.Format(
                                        CultureInfo.InvariantCulture,
                                        "\"{0}\": \"{1}\"",
                                        this.specPropertyName,
                                        this.newSpecPropertyValue));
                            }
                            else if (propertyInfo.IndexOf(
                                         oldSpecPropertyDefinitionFromPythonNet,
                                         StringComparison.Ordinal) != -1)
                            {
                                updatedPropertyInfo = propertyInfo.Replace(
                                    oldSpecPropertyDefinitionFromPythonNet,
                                    string.Format(
                                        CultureInfo.InvariantCulture,
                                        "\"{0}\": {1}",
                                        this.specPropertyName,
                                        this.newSpecPropertyValue));
                            }

                            if (false == string.IsNullOrEmpty(updatedPropertyInfo))
                            {
                                // String.Replace changes every occurrence of the exact slice text
                                // in the whole type-spec, not only the one found at propertyStart.
                                var updatedTypeSpecString =
                                    typeSpecString.Replace(propertyInfo, updatedPropertyInfo);
                                obj.WriteString("type-spec", updatedTypeSpecString);
                            }
                        }
                    }
                }

                // Object nodes return false whether or not anything was rewritten.
                return false;
            }

            return base.Visit(obj, context);
        }
    }
}
