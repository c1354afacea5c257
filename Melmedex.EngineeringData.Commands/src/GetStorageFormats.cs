/*
 * Lists the file format names that can read or write one kind of engineering data. Execute maps
 * ResourceType to a data type, collects reader descriptions when ForRead is true or installed
 * writers when it is false, and returns their Format strings through FormatColl. A ResourceType
 * outside the three handled values gives an empty list, not an error.
 */
using Melmedex.Core.Commands;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Query command to retrieve storage formats supported.
    /// </summary>
    [Query("GetStorageFormats")]
    [CreateAutomationWrappers]
    public class GetStorageFormats : IQuery
    {
        #region Parameters

        /// <summary>
        /// Type of resource: Material, Load or BeamSection.
        /// </summary>
        [Parameter(IsOptional = true, Default = "Material")]
        public string ResourceType = "Material";

        /// <summary>
        /// Flag indicates whether the list of formats is for read or for write.true indicates list of 
        /// supported readers. false indicates the list of supported writers.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool ForRead = true;
        #endregion

        #region Results

        /// <summary>
        /// The list of supported readers.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<List<string>> FormatColl;
        #endregion

        #region Command Execution

        /// <summary>
        /// Command entry.
        /// </summary>
        /// <param name="context">Query context.</param>
        public void Execute(IQueryContext context)
        {
            // Stays null when ResourceType matches no case. The switch compares strings exactly
            // and is case-sensitive, so "material" or "Loads" ends up here and yields an empty
            // result.
            List<ReaderWriterDescription> supportedResourceType = null;
            switch (ResourceType)
            {
                case "Material":
                    // For reading, each format-information entry from the data provider manager is
                    // wrapped in a ReaderWriterDescription, so both branches produce the same list
                    // type for the flattening step below.
                    if (ForRead)
                    {
                        supportedResourceType = new List<ReaderWriterDescription>();
                        var allFormats = DataProviderManager.GetFormatInformation(EngineeringDataType.Material);
                        foreach (var format in allFormats)
                        {
                            supportedResourceType.Add(new ReaderWriterDescription(format));
                        }
                    }
                    else
                        supportedResourceType = PersistenceUtil.GetInstalledWriters(EngineeringDataType.Material);
                    break;

                // Same read/write split as Material, applied to Load data.
                case "Load":
                    if (ForRead)
                    {
                        supportedResourceType = new List<ReaderWriterDescription>();
                        var allFormats = DataProviderManager.GetFormatInformation(EngineeringDataType.Load);
                        foreach (var format in allFormats)
                        {
                            supportedResourceType.Add(new ReaderWriterDescription(format));
                        }
                    }
                    else
                        supportedResourceType = PersistenceUtil.GetInstalledWriters(EngineeringDataType.Load);
                    break;
                // Same read/write split again, for BeamSection data.
                case "BeamSection":
                    if (ForRead)
                    {
                        supportedResourceType = new List<ReaderWriterDescription>();
                        var allFormats = DataProviderManager.GetFormatInformation(EngineeringDataType.BeamSection);
                        foreach (var format in allFormats)
                        {
                            supportedResourceType.Add(new ReaderWriterDescription(format));
                        }
                    }
                    else
                        supportedResourceType = PersistenceUtil.GetInstalledWriters(EngineeringDataType.BeamSection);
                    break;
            }

            List<string> joinedFormat = new List<string>();
            // Covers the unmatched-type case above, and also a null list returned by the writer
            // lookup, so the result is then an empty list.
            if (supportedResourceType != null)
            {
                foreach (var format in supportedResourceType)
                {
                    // Only the Format string of each description is kept. Order follows the source
                    // list, and duplicates are not removed.
                    joinedFormat.Add(format.Format);
                }
            }

            // The result is set only when the output slot exists. Otherwise the computed list is
            // dropped without error.
            if (FormatColl != null)
            {
                FormatColl.Set(joinedFormat);
            }
        }
        #endregion
    }
}
