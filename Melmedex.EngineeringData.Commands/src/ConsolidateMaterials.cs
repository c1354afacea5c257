using Melmedex.Core.Commands;

using System;
using System.Collections.Generic;
using System.Text;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Material;
using System.Text.RegularExpressions;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;


namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Consolidate the materials listed in the consolidation map.
    /// For each key in the map, the associated materials are consolidated into key.
    ///   
    /// - Choose a display name that is the unique common prefix of all the materials.
    ///     E.g.    if names are: Steel, SteelRolled, SteelForged. Chose Steel.
    ///     The name is prefixed with: (Consolidated).
    ///     
    /// - Add a message to the description about the consolidated materials:
    ///     E.g.    "Consolidated from materials: xxx, yyy, ..."
    ///     
    /// - Move the transfer IDs of the consolidated materials into the DataTransferIDList
    /// 
    /// - Move the lookup ID list into the "base" material
    /// 
    /// - Delete the consolidated materials.
    /// </summary>
    [Command("ConsolidateMaterails")]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ConsolidateMaterials")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "ConsolidateMaterials")] // Don't show for favorites
    public partial class ConsolidateMaterials : ICommand
    {
        [Parameter]
        public Dictionary<DataReference, List<DataReference>> ConsolidateionMap;

        private const string ConsolidateDescription = "Consolidated from materials:";

        public void Execute(IFullContext context)
        {
            // Nothing is done until the add-in has initialized.
            if (!Addin.hasInitialized)
            {
                return;
            }

            if (ConsolidateionMap == null)
            {
                throw new ArgumentNullException();                
            }

            foreach (KeyValuePair<DataReference, List<DataReference>> kvp in ConsolidateionMap)
            {
                // Keys whose container or base material can't be resolved are skipped, and their
                // duplicates are left untouched.
                EDContainer edContainer = Util.GetEDContainer(context.Project, kvp.Key.Container, false);
                if (edContainer == null)
                    continue;

                // Get the “main” material that will be the base that the others will be merged into
                MaterialClass baseMaterial = context.Project.TryBind<MaterialClass>(kvp.Key);
                if (baseMaterial == null)
                    continue;                                                

                // Container base part of a name - consolidated name based on materials if it matches. otherwise generic name
                string consolidatedName = baseMaterial.DisplayName;
                // The description list starts with the base material's own name, followed by each
                // duplicate that bound.
                StringBuilder consolidatedDescription = new StringBuilder(baseMaterial.DisplayName);

                // Get a suffix of a design point
                string suffix = @"\(Setup\d*.*\)$";
                // The design-point suffix is read from the base name before merging, because the
                // common prefix usually cuts it off. It is put back after the prefix is built,
                // e.g. "Steel (Setup1)" and "SteelRolled (Setup1)" give "(Consolidated) Steel
                // (Setup1)".
                Match m = Regex.Match(consolidatedName, suffix);


                // Get the materials to consolidate
                foreach (DataReference otherRef in kvp.Value)
                {

                    MaterialClass otherMaterial = context.Project.TryBind<MaterialClass>(otherRef);
                    if (otherMaterial == null)
                        continue;

                    consolidatedDescription.Append(", ");
                    consolidatedDescription.Append(otherMaterial.DisplayName);
                    // Each merge can only shorten the running prefix, so the result is the prefix
                    // common to the base and every duplicate that bound.
                    consolidatedName = MergeName(consolidatedName, otherMaterial.DisplayName);

                    // Move the transfer IDs of the consolidated materials into the DataTransferIDList
                    if (!string.IsNullOrEmpty(otherMaterial.DataTransferID))
                    {
                        // The duplicate's own ID and its earlier IDs are all copied before it is
                        // deleted, so lookups by any of them still reach the base material.
                        baseMaterial.AddPreviousTransferId(otherMaterial.DataTransferID);
                    }

                    for (int i = 0; i < otherMaterial.GetPreviousTransferIDsCount(); ++i)
                    {
                        baseMaterial.AddPreviousTransferId(otherMaterial.GetPreviousTransferID(i));
                    }

                    // Move the lookup ID list into the "base" material
                    if (otherMaterial.LookUpData != null && baseMaterial.LookUpData != null)
                    {
                        // Lookup data is merged only when both sides have a set, so a duplicate's
                        // data is dropped when the base has none.
                        baseMaterial.LookUpData.UnionWith(otherMaterial.LookUpData);
                    }                                       

                    // delete the duplicate.
                    using (LockHelper.SuspendLocks(context)) // if we already have ED project lock, makes sure that we don't do recursive lock
                    {
                        // Deleting happens right after this duplicate's data is copied. Moving it
                        // before the copying would lose the data.
                        DeleteMaterial.InvokeAndWait(context, otherRef);
                    }
                }

                // if none of the names are alike use "playing it safe" names
                if (String.IsNullOrEmpty(consolidatedName))
                {
                    consolidatedName = baseMaterial.DisplayName;
                    // With no common prefix the full base name is used, and it already holds any
                    // suffix, so the match is cleared to keep the suffix from being added twice.
                    m = Match.Empty;                    
                }

                using (LockHelper.ContainerWriteLock(context, kvp.Key.Container))
                {
                    IMaterialColl materialCo = edContainer.Library.GetMaterials();

                    // Drop any part of the suffix the common prefix kept, as it is added back below.
                    if (m.Success && consolidatedName.Length > m.Index)
                        consolidatedName = consolidatedName.Substring(0, m.Index).TrimEnd();

                    // Make the name unique in case of a name clash.
                    consolidatedName = ("(Consolidated) " + consolidatedName).TrimEnd('_');
                    if (m != Match.Empty)
                        consolidatedName = consolidatedName + " " + m;

                    // GetUniqueName changes the name when another material already uses it.
                    consolidatedName = materialCo.GetUniqueName(consolidatedName);

                    baseMaterial.DisplayName = consolidatedName;
                    if (baseMaterial.Description.Contains(ConsolidateDescription))
                    {
                        // The new list is inserted right after the existing marker, so earlier
                        // consolidation lists stay after it in the same description.
                        baseMaterial.Description = baseMaterial.Description.Replace(ConsolidateDescription, ConsolidateDescription + " " + consolidatedDescription + ", ");
                    }
                    else
                    {
                        baseMaterial.Description = ConsolidateDescription + " " + consolidatedDescription;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the longest common leading part of the two names, e.g. "Steel" and "SteelForged"
        /// give "Steel". The result is empty when the first characters differ or either name is
        /// empty.
        /// </summary>
        private string MergeName(string baseName, string otherName)
        {
            StringBuilder ret = new StringBuilder();

            for (int i = 0; i < baseName.Length && i < otherName.Length; ++i)
            {
                if (baseName[i] == otherName[i])
                {
                    ret.Append(baseName[i]);
                }
                else
                {
                    return ret.ToString();
                }
            }

            return ret.ToString();
        }
    }
}
