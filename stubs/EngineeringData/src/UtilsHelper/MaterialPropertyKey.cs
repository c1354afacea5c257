// Engineering Data stand-in: the key of a property table (type name, definition, behavior, qualifiers) and helpers.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;

namespace Melmedex.EngineeringData.UtilsHelper
{
    public class MaterialPropertyKey
    {
        public MaterialPropertyKey(string typeName, string definitionMethod, string behavior, string qualifiers)
        {
            TypeName = typeName ?? string.Empty; DefinitionMethod = definitionMethod ?? string.Empty; Behavior = behavior ?? string.Empty;
            QualifierColl = qualifiers ?? string.Empty;
        }

        public MaterialPropertyKey(string typeName, string definitionMethod, string behavior, IQualifierColl qualifiers)
            : this(typeName, definitionMethod, behavior, qualifiers?.ToString()) { }

        public MaterialPropertyKey(IVariableTable table) : this(table.TypeName, table.DefinitionMethod, table.Behavior, table.QualifierColl) { }
        public MaterialPropertyKey(IMaterialProperty property) : this(property.TypeName, property.DefinitionMethod, property.Behavior, property.QualifierColl) { }

        public string TypeName { get; }
        public string DefinitionMethod { get; }
        public string Behavior { get; }
        /// <summary>The qualifiers in their encoded form (see QualifierCollHelper.CreateQualifierColl).</summary>
        public string QualifierColl { get; }
        public List<string> FieldVariableColl { get; } = new List<string>();

        public bool EqualsWithoutQualificationOption(MaterialPropertyKey other)
            => other != null && other.TypeName == TypeName && other.DefinitionMethod == DefinitionMethod && other.Behavior == Behavior
               && ((QualifierCollClass)QualifierCollHelper.CreateQualifierColl(QualifierColl)).EqualsWithoutOptions(QualifierCollHelper.CreateQualifierColl(other.QualifierColl));

        public override bool Equals(object obj) => obj is MaterialPropertyKey k && EqualsWithoutQualificationOption(k);
        public override int GetHashCode() => (TypeName + "|" + DefinitionMethod + "|" + Behavior).GetHashCode();
        public override string ToString() => TypeName;
    }

    /// <summary>Compares keys by type name, definition and behavior only.</summary>
    public class MaterialPropertyKeyComparerNoQualifiers : IEqualityComparer<MaterialPropertyKey>
    {
        public bool Equals(MaterialPropertyKey a, MaterialPropertyKey b) => a?.TypeName == b?.TypeName && a?.DefinitionMethod == b?.DefinitionMethod && a?.Behavior == b?.Behavior;
        public int GetHashCode(MaterialPropertyKey k) => k.GetHashCode();
    }

    /// <summary>Compares keys by type name, definition, behavior and qualifier values.</summary>
    public class MaterialPropertyKeyComparer : IEqualityComparer<MaterialPropertyKey>
    {
        public bool Equals(MaterialPropertyKey a, MaterialPropertyKey b) => a == null ? b == null : a.EqualsWithoutQualificationOption(b);
        public int GetHashCode(MaterialPropertyKey k) => k.GetHashCode();
    }

    public static class UtilHelper
    {
        /// <summary>Copies the source material into the target, keeping the source's transfer id.</summary>
        public static void CloneMaterialWithDataTransferID(IMaterial target, IMaterial source)
        {
            target.Clone(source);
            target.DataTransferID = source.DataTransferID;
        }

        /// <summary>Copies the source material into the target and records the source's transfer ids as previous ids.</summary>
        public static void CloneMaterialWithPreviousTransferID(IMaterial target, IMaterial source)
        {
            target.Clone(source);
            if (target is MaterialClass t)
            {
                t.AddPreviousTransferId(source.DataTransferID);
                if (source is MaterialClass s) for (int i = 0; i < s.GetPreviousTransferIDsCount(); i++) t.AddPreviousTransferId(s.GetPreviousTransferID(i));
            }
        }
    }
}
