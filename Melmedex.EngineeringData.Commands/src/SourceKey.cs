namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.Core.DataModel;
    using Melmedex.EngineeringData.Core;
    using System.Collections.Generic;
    using Melmedex.Core.Units;

    /// <summary>
    /// Source key for grids
    /// </summary>
    public class SourceKey
    {
        /// <summary>
        /// Data source reference
        /// </summary>
        public readonly DataReference SourceData;

        /// <summary>
        /// Dependent Variable reference
        /// </summary>
        public readonly DataReference DependentVariable;

        /// <summary>
        /// Dictionary of reference and quantity used to get their unique combinations
        /// </summary>
        public readonly Dictionary<DataReference, Quantity> UniqueSet;

        /// <summary>
        /// Dictionary of variable reference(key) and reference set as value
        /// </summary>
        public readonly Dictionary<DataReference, DataReferenceSet> DataSet;

        /// <summary>
        /// Flag to know whether data regeneration is needed
        /// </summary>
        public readonly bool RequiresRegenerationOfData;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SourceKey()
        {
            // Both dictionaries start empty rather than null, so Equals compares them by content
            // instead of treating a null one as different.
            UniqueSet = new Dictionary<DataReference, Quantity>();
            DataSet = new Dictionary<DataReference, DataReferenceSet>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceData">Source Data Reference</param>
        /// <param name="requiresRegenerationOfData">Flag to know if data regeneration is required</param>
        public SourceKey(DataReference sourceData, bool requiresRegenerationOfData)
        {
            UniqueSet = new Dictionary<DataReference, Quantity>();
            DataSet = new Dictionary<DataReference, DataReferenceSet>();
            SourceData = sourceData;
            RequiresRegenerationOfData = requiresRegenerationOfData;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceData">Source Data Reference</param>
        /// <param name="dependentVariable">Variable Reference</param>
        /// <param name="requiresRegenerationOfData">Flag to know if data regeneration is required</param>
        public SourceKey(DataReference sourceData, DataReference dependentVariable, bool requiresRegenerationOfData)
        {
            UniqueSet = new Dictionary<DataReference, Quantity>();
            DataSet = new Dictionary<DataReference, DataReferenceSet>();
            SourceData = sourceData;
            DependentVariable = dependentVariable;
            RequiresRegenerationOfData = requiresRegenerationOfData;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceData">Source Data Reference</param>
        /// <param name="requiresRegenerationOfData">Flag to know if data regeneration is required</param>
        /// <param name="uniqueSet">Reference and Quantity pair to get unique combinations</param>
        public SourceKey(DataReference sourceData, bool requiresRegenerationOfData, Dictionary<DataReference, Quantity> uniqueSet)
        {
            // The caller's dictionary is kept rather than copied, so changing it later changes
            // what this key equals.
            SourceData = sourceData;
            RequiresRegenerationOfData = requiresRegenerationOfData;
            UniqueSet = uniqueSet;
            DataSet = new Dictionary<DataReference, DataReferenceSet>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourceData">Source Data Reference</param>
        /// <param name="requiresRegenerationOfData">Flag to know if data regeneration is required</param>
        /// <param name="dataSet">Reference and Sets pair to get unique combinations for multi-set data</param>
        public SourceKey(DataReference sourceData, bool requiresRegenerationOfData, Dictionary<DataReference, DataReferenceSet> dataSet)
        {
            // The caller's dictionary is kept rather than copied, so changing it later changes
            // what this key equals.
            SourceData = sourceData;
            RequiresRegenerationOfData = requiresRegenerationOfData;
            DataSet = dataSet;
            UniqueSet = new Dictionary<DataReference, Quantity>();
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Every key hashes to the same bucket, so dictionary lookups fall back to Equals; any
            // hash written here must agree with Equals, which compares dictionary contents and
            // tolerates near-equal doubles, so it cannot be built from those values directly.
            return 1;
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }

            var key = obj as SourceKey;
            if (key == null)
            {
                return false;
            }

            // References are compared with the != operator, so two keys match only when that
            // operator treats their source references as equal.
            if (SourceData != key.SourceData)
            {
                return false;
            }

            if (DependentVariable != key.DependentVariable)
            {
                return false;
            }

            if (RequiresRegenerationOfData != key.RequiresRegenerationOfData)
            {
                return false;
            }

            // Both dictionaries present: counts must agree and every key must map to the same set.
            // Only one present: the keys differ. Both null: this step passes.
            if (DataSet != null && key.DataSet != null)
            {
                if (DataSet.Count != key.DataSet.Count)
                {
                    return false;
                }
                foreach (KeyValuePair<DataReference, DataReferenceSet> kvpSet in DataSet)
                {
                    DataReferenceSet otherSet;

                    // With equal counts, finding every key of this dictionary in the other means
                    // both hold the same keys, so no reverse pass is needed.
                    if (key.DataSet.TryGetValue(kvpSet.Key, out otherSet))
                    {
                        if (kvpSet.Value != otherSet)
                        {
                            return false;
                        }

                        continue;
                    }

                    return false;
                }

            }
            else if (DataSet != null || key.DataSet != null)
            {
                return false;
            }

            if (UniqueSet != null && key.UniqueSet != null)
            {
                if (UniqueSet.Count != key.UniqueSet.Count)
                {
                    return false;
                }

                foreach (var kvpUnique in UniqueSet)
                {
                    Quantity valueQuantity = null;

                    if (key.UniqueSet.TryGetValue(kvpUnique.Key, out valueQuantity))
                    {
                        // Two quantities match when both lack a unit and their values are
                        // near-equal, or both carry the same unit and near-equal values; the unit
                        // is only compared when one is present.
                        if (kvpUnique.Value.HasUnit == valueQuantity.HasUnit
                            && Util.DBL_Equal(kvpUnique.Value.Value, valueQuantity.Value)
                            && ((kvpUnique.Value.HasUnit && kvpUnique.Value.Unit == valueQuantity.Unit) || (!kvpUnique.Value.HasUnit)))
                        {
                            continue;
                        }

                        return false;
                    }

                    return false;
                }

            }
            else if (UniqueSet != null || key.UniqueSet != null)
            {
                return false;
            }

            return true;
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            // Only the source and dependent variable appear; keys that differ in their sets or the
            // regeneration flag can give the same text.
            string result = string.Empty;
            if (SourceData != null)
            {
                result += SourceData.DataIdentifier;
            }

            if (DependentVariable != null)
            {
                // The separator keeps a source identifier distinct from source plus variable, e.g.
                // "A" against "A####B".
                result += "####" + DependentVariable.DataIdentifier;
            }

            return result;
        }
    }
}
