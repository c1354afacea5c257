/*
 * Inherited, repeatable class attribute describing a graph-data import by type name, definition
 * method, behavior and qualifier text, optionally forwarding to another generator type. Every
 * constructor goes through the three-argument one, which builds QualifierColl from the definition
 * method and behavior.
 */
namespace Melmedex.EngineeringData.Commands.Attributes
{
    using System;
    using Melmedex.EngineeringData.Core;

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class ImportGraphDataAttribute : Attribute
    {
        public readonly string TypeName;
        public readonly string DefinitionMethod;
        public readonly string Behavior;
        public readonly string QualifierColl;
        public readonly Type ForwardToGeneratorType;
        public readonly bool UseForward;

        public ImportGraphDataAttribute(string typeName)
            : this(typeName, string.Empty, string.Empty)
        {
        }

        public ImportGraphDataAttribute(string typeName, string definitionMethod, string behavior)
        {
            TypeName = typeName;
            DefinitionMethod = definitionMethod;
            Behavior = behavior;

            var qualifiers = QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior);
            QualifierColl = qualifiers == null ? string.Empty : qualifiers.ToString();
        }

        /// <summary>
        /// Merges caller qualifiers into the derived ones: it parses the derived QualifierColl,
        /// appends a copy of each qualifier in qualifierColl with its name, qualification and
        /// options, and stores the combined text.
        /// </summary>
        public ImportGraphDataAttribute(string typeName, string definitionMethod, string behavior, string qualifierColl)
            : this(typeName, definitionMethod, behavior)
        {
            // QualifierColl here is the field the chained constructor just set, not the parameter.
            var qualifiers = QualifierCollHelper.CreateQualifierColl(QualifierColl);

            if (!string.IsNullOrEmpty(qualifierColl))
            {
                foreach (Melviren.TabularData.IQualifier source in QualifierCollHelper.CreateQualifierColl(qualifierColl))
                {
                    var target = qualifiers.AddNew() as QualifierClass;
                    target.Name = source.Name;
                    target.Qualification = source.Qualification;

                    foreach (string option in source.QualificationOptions)
                    {
                        target.QualificationOptions.Add(option);
                    }
                }
            }

            QualifierColl = qualifiers.ToString();
        }

        /// <summary>
        /// UseForward is true only for attributes built with this constructor, even when
        /// forwardToGeneratorType is null.
        /// </summary>
        public ImportGraphDataAttribute(string typeName, string definitionMethod, string behavior, Type forwardToGeneratorType)
            : this(typeName, definitionMethod, behavior)
        {
            ForwardToGeneratorType = forwardToGeneratorType;
            UseForward = true;
        }
    }
}
