/*
 * Inherited, repeatable class attribute that records one material property a class depends on, as
 * a MaterialPropertyKey built from a type name, a definition method, a behavior and qualifier
 * text.
 */
namespace Melmedex.EngineeringData.Commands.Attributes
{
    using System;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.UtilsHelper;

    [AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = true)]
    public class DependsOnPropertyAttribute : Attribute
    {
        public readonly MaterialPropertyKey Key;

        public DependsOnPropertyAttribute(string typeName)
            : this(typeName, string.Empty, string.Empty, string.Empty)
        {
        }

        public DependsOnPropertyAttribute(string typeName, string definitionMethod, string behavior, string qualifierColl)
        {
            // When no qualifier text is given, it is derived from the definition method and
            // behavior; a null result becomes an empty string, so the key gets empty text rather
            // than null.
            if (string.IsNullOrEmpty(qualifierColl))
            {
                var qualifiers = QualifierCollHelper.CreateQualifierColl(definitionMethod, behavior);
                qualifierColl = qualifiers == null ? string.Empty : qualifiers.ToString();
            }
            
            Key = new MaterialPropertyKey(typeName, definitionMethod, behavior, qualifierColl);
        }
    }
}
